using System;

namespace Captura.Audio
{
    /// <summary>
    /// Provides PCM audio samples.
    /// </summary>
    public interface IAudioProvider : IDisposable
    {
        /// <summary>
        /// Gets the format of the captured PCM samples.
        /// </summary>
        WaveFormat WaveFormat { get; }

        /// <summary>
        /// Raised when capture stops after a device becomes unavailable.
        /// </summary>
        event Action<AudioCaptureException> CaptureFailed;

        /// <summary>
        /// Starts capturing audio samples.
        /// </summary>
        void Start();

        /// <summary>
        /// Pauses capture.
        /// </summary>
        void Pause();

        /// <summary>
        /// Stops capturing audio samples.
        /// </summary>
        void Stop();

        /// <summary>
        /// Returns the number of bytes placed in Buffer starting at Offset.
        /// </summary>
        int Read(byte[] Buffer, int Offset, int Length);
    }
}
