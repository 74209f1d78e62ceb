/*
 * Grabs webcam frames through an OpenCV VideoCapture that is opened lazily by StartPreview or
 * GetFrame, trying the MSMF API first and falling back to DirectShow. Each frame is encoded to
 * BMP, loaded as a GDI bitmap and wrapped in a DrawingImage. GetFrame and Dispose share one lock,
 * so a frame read never overlaps a teardown. An OpenCV error or a failed open discards the capture
 * and returns null, so the next call opens the camera again. Preview stopping and window resizing
 * do nothing.
 */
using System;
using System.Drawing;
using Captura.Windows.Gdi;
using OpenCvSharp;
using Size = System.Drawing.Size;

namespace Captura.Webcam
{
    public class OpenCvWebcamCapture : IWebcamCaptureBackend
    {
        private readonly Filter _filter;
        private VideoCapture _capture;
        /// <summary>
        /// Reported until the camera gives a positive frame size or a frame is read.
        /// </summary>
        private Size _size = new Size(640, 480);
        private readonly object _syncLock = new object();

        public OpenCvWebcamCapture(Filter Filter)
        {
            _filter = Filter;
        }

        public Size Size => _size;

        public void StartPreview()
        {
            EnsureCapture();
        }

        public void StopPreview()
        {
        }

        public void OnPreviewWindowResize(int X, int Y, int Width, int Height)
        {
        }

        public IBitmapImage GetFrame(IBitmapLoader BitmapLoader)
        {
            lock (_syncLock)
            {
                try
                {
                    EnsureCapture();

                    using (var frame = new Mat())
                    {
                        // A failed or empty read returns null but keeps the capture open.
                        if (!_capture.Read(frame) || frame.Empty())
                            return null;

                        // The size follows the frames actually delivered, which may differ from
                        // what the device reported on open.
                        _size = new Size(frame.Width, frame.Height);
                        Cv2.ImEncode(".bmp", frame, out var bytes);

                        using (var stream = new System.IO.MemoryStream(bytes))
                        using (var bitmap = new Bitmap(stream))
                        {
                            // A Bitmap built from a stream needs that stream for its whole life,
                            // so it is copied before the stream is disposed.
                            return new DrawingImage(new Bitmap(bitmap));
                        }
                    }
                }
                catch (OpenCvSharp.OpenCVException)
                {
                    ResetCapture();
                    return null;
                }
                catch (InvalidOperationException)
                {
                    // The camera is busy or unplugged: no frame now, the next call tries again.
                    ResetCapture();
                    return null;
                }
            }
        }

        private void EnsureCapture()
        {
            // An existing capture that is still open is reused.
            if (_capture != null && _capture.IsOpened())
                return;

            _capture?.Dispose();
            _capture = new VideoCapture(_filter.Index, VideoCaptureAPIs.MSMF);
            if (!_capture.IsOpened())
            {
                _capture.Dispose();
                _capture = new VideoCapture(_filter.Index, VideoCaptureAPIs.DSHOW);
            }

            if (!_capture.IsOpened())
                throw new InvalidOperationException("摄像头无法打开，可能被其它程序占用或驱动不支持。");

            var width = _capture.FrameWidth;
            var height = _capture.FrameHeight;
            // A zero or negative size keeps the previous value, for example 640x480.
            if (width > 0 && height > 0)
                _size = new Size(width, height);
        }

        public void Dispose()
        {
            lock (_syncLock)
            {
                ResetCapture();
            }
        }

        private void ResetCapture()
        {
            // The device is released before the wrapper is disposed, and the field is cleared so
            // EnsureCapture opens a new one.
            _capture?.Release();
            _capture?.Dispose();
            _capture = null;
        }
    }
}
