namespace Captura
{
    /// <summary>
    /// Passed by callers to IWebcamCaptureBackend.GetFrame.
    /// </summary>
    public interface IBitmapLoader
    {
    }
}
