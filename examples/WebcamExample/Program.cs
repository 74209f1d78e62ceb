/*
 * Opens camera 0 through the OpenCV backend, starts its preview, reads one frame and prints the
 * capture size; an InvalidOperationException from these steps is caught and its message printed.
 */
using System;
using Captura.Webcam;

// Opens camera 0 through the OpenCV backend and reads one frame.
using IWebcamCaptureBackend capture = new OpenCvWebcamCapture(new Filter(0));
try
{
    capture.StartPreview();
    // A null frame is allowed here: using skips disposal of null, and the message below reports
    // that case.
    using var frame = capture.GetFrame(null);
    Console.WriteLine(frame == null
        ? $"Camera 0 opened but gave no frame; size {capture.Size.Width}x{capture.Size.Height}"
        : $"Camera 0 frame: {capture.Size.Width}x{capture.Size.Height}");
}
catch (InvalidOperationException e)
{
    Console.WriteLine($"Camera 0: {e.Message}");
}
