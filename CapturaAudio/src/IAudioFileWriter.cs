using System;

namespace Captura.Audio
{
    /// <summary>
    /// Output destination for raw PCM audio.
    /// </summary>
    public interface IAudioFileWriter : IDisposable
    {
        /// <summary>
        /// Offset and Count select a slice of Data.
        /// </summary>
        void Write(byte[] Data, int Offset, int Count);

        /// <summary>
        /// Writes all buffered PCM data.
        /// </summary>
        void Flush();
    }
}
