namespace Captura.Webcam
{
    /// <summary>
    /// A camera device; the capture backend opens it by its Index.
    /// </summary>
    public class Filter
    {
        public Filter(int Index)
        {
            this.Index = Index;
        }

        public int Index { get; }
    }
}
