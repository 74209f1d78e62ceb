using System;

namespace Captura
{
    /// <summary>
    /// An image handed out by a capture backend; disposing it releases the image.
    /// </summary>
    public interface IBitmapImage : IDisposable
    {
    }
}
