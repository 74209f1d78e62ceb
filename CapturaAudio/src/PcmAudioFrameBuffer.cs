/*
 * Regroups block-aligned PCM bytes into chunks of exactly FrameByteCount bytes and hands each
 * chunk to a caller-supplied callback. Write passes whole chunks straight from the input when
 * nothing is pending, and stages partial data in one reused array. Flush zero-pads and emits any
 * remainder, so it belongs after the last Write.
 */
using System;

namespace Captura.Audio
{
    /// <summary>
    /// Aggregates contiguous PCM bytes into a fixed number of sample blocks per audio event.
    /// </summary>
    public sealed class PcmAudioFrameBuffer
    {
        readonly byte[] _pending;
        readonly int _blockAlign;
        int _pendingByteCount;

        public PcmAudioFrameBuffer(WaveFormat WaveFormat, int SamplesPerFrame)
        {
            if (WaveFormat == null)
                throw new ArgumentNullException(nameof(WaveFormat));
            if (WaveFormat.BlockAlign <= 0)
                throw new ArgumentException("PCM 格式必须提供有效的块对齐。", nameof(WaveFormat));
            if (SamplesPerFrame <= 0)
                throw new ArgumentOutOfRangeException(nameof(SamplesPerFrame));

            _blockAlign = WaveFormat.BlockAlign;
            // Example: 1024 samples at BlockAlign 4 give 4096 bytes; checked throws
            // OverflowException instead of wrapping to a wrong size.
            FrameByteCount = checked(SamplesPerFrame * _blockAlign);
            _pending = new byte[FrameByteCount];
        }

        public int FrameByteCount { get; }

        public int PendingByteCount => _pendingByteCount;

        public void Write(byte[] Data, int Offset, int Count, Action<byte[], int, int> WriteFrame)
        {
            if (Data == null)
                throw new ArgumentNullException(nameof(Data));
            if (WriteFrame == null)
                throw new ArgumentNullException(nameof(WriteFrame));
            if (Offset < 0 || Count < 0 || Offset > Data.Length - Count)
                throw new ArgumentOutOfRangeException(nameof(Offset));
            if (Count % _blockAlign != 0)
                throw new ArgumentException("PCM 数据长度必须按采样块对齐。", nameof(Count));

            while (Count > 0)
            {
                // With nothing pending, a full frame is passed directly from Data without copying.
                if (_pendingByteCount == 0 && Count >= FrameByteCount)
                {
                    WriteFrame(Data, Offset, FrameByteCount);
                    Offset += FrameByteCount;
                    Count -= FrameByteCount;
                    continue;
                }

                // Example: with FrameByteCount 4096, 1000 bytes pending and Count 5000, 3096 bytes
                // are copied and the frame is emitted. The last 1904 bytes are then staged,
                // because they are less than a frame.
                var copyCount = Math.Min(FrameByteCount - _pendingByteCount, Count);
                Buffer.BlockCopy(Data, Offset, _pending, _pendingByteCount, copyCount);
                _pendingByteCount += copyCount;
                Offset += copyCount;
                Count -= copyCount;

                if (_pendingByteCount == FrameByteCount)
                {
                    // The callback receives the reused staging array, so it must consume or copy
                    // the bytes before returning.
                    WriteFrame(_pending, 0, FrameByteCount);
                    _pendingByteCount = 0;
                }
            }
        }

        public void Flush(Action<byte[], int, int> WriteFrame)
        {
            if (WriteFrame == null)
                throw new ArgumentNullException(nameof(WriteFrame));
            if (_pendingByteCount == 0)
                return;

            // Clears stale bytes left from earlier frames, so the padding is zeros rather than old
            // audio.
            Array.Clear(_pending, _pendingByteCount, FrameByteCount - _pendingByteCount);
            WriteFrame(_pending, 0, FrameByteCount);
            _pendingByteCount = 0;
        }
    }
}
