using System;

namespace Captura.Audio
{
    /// <summary>
    /// Maps a count of recorded video frames onto a whole number of PCM sample blocks.
    /// </summary>
    public sealed class AudioSampleTimeline
    {
        readonly int _frameRate;
        readonly WaveFormat _waveFormat;

        public AudioSampleTimeline(int FrameRate, WaveFormat WaveFormat)
        {
            // Rejected because the frame rate is the divisor in GetTargetByteCount.
            if (FrameRate <= 0)
                throw new ArgumentOutOfRangeException(nameof(FrameRate));

            _waveFormat = WaveFormat ?? throw new ArgumentNullException(nameof(WaveFormat));
            // Both values feed the arithmetic below; zero block alignment would divide by zero.
            if (_waveFormat.AverageBytesPerSecond <= 0 || _waveFormat.BlockAlign <= 0)
                throw new ArgumentException("音频格式必须提供有效的字节率和块对齐。", nameof(WaveFormat));

            _frameRate = FrameRate;
        }

        /// <summary>
        /// Returns the PCM byte count which represents this many video frames.
        /// </summary>
        public long GetTargetByteCount(long VideoFrameCount)
        {
            if (VideoFrameCount < 0)
                throw new ArgumentOutOfRangeException(nameof(VideoFrameCount));

            // Multiplying before dividing keeps the fraction of a second; checked makes a product
            // past long range throw instead of wrapping. At 30 fps and 176400 bytes/s, 31 frames
            // give 182280 bytes.
            var byteCount = checked(VideoFrameCount * _waveFormat.AverageBytesPerSecond) / _frameRate;
            // Trimming to a whole sample block rounds down, so the result never splits a sample
            // across channels.
            return byteCount - byteCount % _waveFormat.BlockAlign;
        }

        /// <summary>
        /// Returns a non-negative PCM byte count no longer than the supplied duration,
        /// aligned to a complete sample block.
        /// </summary>
        public int GetAlignedByteCount(TimeSpan Duration)
        {
            if (Duration < TimeSpan.Zero)
                throw new ArgumentOutOfRangeException(nameof(Duration));

            // The cast truncates toward zero, so the count never exceeds the duration.
            var byteCount = (long)(Duration.TotalSeconds * _waveFormat.AverageBytesPerSecond);
            // A block-aligned count over int range throws rather than wrapping.
            return checked((int)(byteCount - byteCount % _waveFormat.BlockAlign));
        }
    }
}
