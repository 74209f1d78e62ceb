namespace Captura.Audio
{
    /// <summary>
    /// Describes the layout of PCM samples: block size and byte rate follow from the sample rate,
    /// bits per sample and channel count.
    /// </summary>
    public sealed class WaveFormat
    {
        public WaveFormat(int SampleRate, int BitsPerSample, int Channels, WaveFormatEncoding Encoding = WaveFormatEncoding.Pcm)
        {
            this.Encoding = Encoding;
            // One block holds one sample for every channel.
            BlockAlign = Channels * BitsPerSample / 8;
            AverageBytesPerSecond = SampleRate * BlockAlign;
        }

        public WaveFormatEncoding Encoding { get; }

        public int BlockAlign { get; }

        public int AverageBytesPerSecond { get; }
    }
}
