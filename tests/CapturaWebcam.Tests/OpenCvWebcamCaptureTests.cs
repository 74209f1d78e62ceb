/*
 * Checks how OpenCvWebcamCapture behaves when device 0 cannot be opened. Starting the preview
 * throws with the cannot-open message, and repeated frame requests return null. In both cases the
 * reported size stays at 640 by 480.
 */
using System;
using System.Drawing;
using Captura.Webcam;
using Xunit;

namespace CapturaWebcam.Tests
{
    // No camera exists on the test machine, and MSMF and DirectShow are Windows capture APIs.
    public class OpenCvWebcamCaptureTests
    {
        const string CannotOpen = "摄像头无法打开，可能被其它程序占用或驱动不支持。";

        [Fact]
        public void StartPreviewEndsInTheCannotOpenError()
        {
            using IWebcamCaptureBackend capture = new OpenCvWebcamCapture(new Filter(0));

            // StartPreview is passed as a method group, so Assert.Throws invokes it and captures
            // the exception.
            var error = Assert.Throws<InvalidOperationException>(capture.StartPreview);

            Assert.Equal(CannotOpen, error.Message);
            Assert.Equal(new Size(640, 480), capture.Size);
        }

        [Fact]
        public void GetFrameGivesNoFrameWhenTheCameraCannotOpenAndKeepsTheSize()
        {
            using var capture = new OpenCvWebcamCapture(new Filter(0));

            Assert.Null(capture.GetFrame(null));
            Assert.Null(capture.GetFrame(null));

            Assert.Equal(new Size(640, 480), capture.Size);
        }
    }
}
