/*
 * Checks that PcmAudioFrameBuffer cuts PCM bytes into frames of block size times samples per frame
 * and passes each to a callback. Whole frames go straight from the caller's array, a partial tail
 * is held until the next Write, and Flush pads that tail with zeros. Bad arguments must throw
 * before anything is held or emitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Captura.Audio;
using Xunit;

namespace CapturaAudio.Tests
{
    public class PcmAudioFrameBufferTests
    {
        // 16-bit stereo: 4-byte blocks, 2 samples per frame: 8-byte frames.
        static readonly WaveFormat Format = new WaveFormat(44100, 16, 2);

        /// <summary>
        /// Count consecutive byte values starting at First, so each emitted frame shows which input
        /// bytes it came from; Bytes(8, 5) is 5 to 12.
        /// </summary>
        static byte[] Bytes(int Count, int First) => Enumerable.Range(First, Count).Select(i => (byte)i).ToArray();

        /// <summary>
        /// Records a copy of each emitted frame and, if asked, the array it was read from, so a
        /// test can tell the caller's array from the buffer's own.
        /// </summary>
        static Action<byte[], int, int> Collect(List<byte[]> Frames, List<byte[]> Sources = null) => (data, offset, count) =>
        {
            Sources?.Add(data);
            Frames.Add(data.Skip(offset).Take(count).ToArray());
        };

        [Fact]
        public void WholeFramesPassStraightFromTheCallersArray()
        {
            var buffer = new PcmAudioFrameBuffer(Format, 2);
            var frames = new List<byte[]>();
            var sources = new List<byte[]>();
            var data = Bytes(20, 1);

            // Offset 4 and count 16 cover the values 5 to 20: exactly two frames, with nothing
            // left over.
            buffer.Write(data, 4, 16, Collect(frames, sources));

            Assert.Equal(8, buffer.FrameByteCount);
            Assert.Equal(new[] { Bytes(8, 5), Bytes(8, 13) }, frames);
            Assert.All(sources, s => Assert.Same(data, s));
            Assert.Equal(0, buffer.PendingByteCount);
        }

        [Fact]
        public void PartialTailIsKeptAndEmittedOnTheNextWrite()
        {
            var buffer = new PcmAudioFrameBuffer(Format, 2);
            var frames = new List<byte[]>();

            buffer.Write(Bytes(12, 1), 0, 12, Collect(frames));
            Assert.Single(frames);
            Assert.Equal(4, buffer.PendingByteCount);

            // The 4 held bytes (9 to 12) and 4 new ones (13 to 16) complete one frame, and the
            // remaining 8 (17 to 24) make another.
            buffer.Write(Bytes(12, 13), 0, 12, Collect(frames));

            Assert.Equal(new[] { Bytes(8, 1), Bytes(8, 9), Bytes(8, 17) }, frames);
            Assert.Equal(0, buffer.PendingByteCount);
        }

        [Fact]
        public void FlushPadsWithSilenceAndEmitsNothingWhenEmpty()
        {
            var buffer = new PcmAudioFrameBuffer(Format, 2);
            var frames = new List<byte[]>();
            // Two half frames fill the internal buffer with non-zero bytes first.
            buffer.Write(Bytes(4, 1), 0, 4, Collect(frames));
            buffer.Write(Bytes(4, 5), 0, 4, Collect(frames));
            buffer.Write(Bytes(4, 50), 0, 4, Collect(frames));

            // Only 50 to 53 are pending, so Flush must zero the other four bytes rather than reuse
            // 5 to 8 still in the internal buffer; the second Flush has nothing to emit.
            buffer.Flush(Collect(frames));
            buffer.Flush(Collect(frames));

            Assert.Equal(new[] { Bytes(8, 1), new byte[] { 50, 51, 52, 53, 0, 0, 0, 0 } }, frames);
            Assert.Equal(0, buffer.PendingByteCount);
        }

        [Fact]
        public void ConstructorRejectsBadArguments()
        {
            Assert.Throws<ArgumentNullException>("WaveFormat", () => new PcmAudioFrameBuffer(null, 2));
            Assert.Throws<ArgumentException>("WaveFormat", () => new PcmAudioFrameBuffer(new WaveFormat(44100, 0, 2), 2));
            Assert.Throws<ArgumentOutOfRangeException>("SamplesPerFrame", () => new PcmAudioFrameBuffer(Format, 0));
            // int.MaxValue samples times a 4-byte block overflows int when the frame size is
            // worked out.
            Assert.Throws<OverflowException>(() => new PcmAudioFrameBuffer(Format, int.MaxValue));
        }

        [Fact]
        public void WriteRejectsBadArgumentsAndKeepsNothing()
        {
            var buffer = new PcmAudioFrameBuffer(Format, 2);
            var frames = new List<byte[]>();
            var data = new byte[8];

            Assert.Throws<ArgumentNullException>("Data", () => buffer.Write(null, 0, 0, Collect(frames)));
            Assert.Throws<ArgumentNullException>("WriteFrame", () => buffer.Write(data, 0, 8, null));
            Assert.Throws<ArgumentNullException>("WriteFrame", () => buffer.Flush(null));
            Assert.Throws<ArgumentOutOfRangeException>("Offset", () => buffer.Write(data, -1, 4, Collect(frames)));
            // A negative count and a range past the array's end are both reported under Offset; a
            // count of 6 that fits but is not a whole number of 4-byte blocks is an
            // ArgumentException on Count.
            Assert.Throws<ArgumentOutOfRangeException>("Offset", () => buffer.Write(data, 0, -4, Collect(frames)));
            Assert.Throws<ArgumentOutOfRangeException>("Offset", () => buffer.Write(data, 8, 4, Collect(frames)));
            Assert.Throws<ArgumentException>("Count", () => buffer.Write(data, 0, 6, Collect(frames)));

            Assert.Empty(frames);
            Assert.Equal(0, buffer.PendingByteCount);
        }
    }
}
