/*
 * Contract for a webcam source: preview start and stop, preview window resizing, frame size, and
 * grabbing single frames on demand.
 */
using System;
using System.Drawing;

namespace Captura.Webcam
{
    public interface IWebcamCaptureBackend : IDisposable
    {
        Size Size { get; }

        void StartPreview();

        void StopPreview();

        void OnPreviewWindowResize(int X, int Y, int Width, int Height);

        IBitmapImage GetFrame(IBitmapLoader BitmapLoader);
    }
}
