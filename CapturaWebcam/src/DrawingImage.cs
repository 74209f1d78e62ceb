using System.Drawing;

namespace Captura.Windows.Gdi
{
    /// <summary>
    /// An IBitmapImage over a System.Drawing image; disposing it disposes the image.
    /// </summary>
    public class DrawingImage : IBitmapImage
    {
        readonly Image _image;

        public DrawingImage(Image Image)
        {
            _image = Image;
        }

        public void Dispose()
        {
            _image.Dispose();
        }
    }
}
