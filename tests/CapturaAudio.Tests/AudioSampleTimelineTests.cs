/*
 * Checks that AudioSampleTimeline turns video frame counts and durations into PCM byte counts
 * rounded down to whole blocks of the wave format, and that it rejects bad arguments and throws on
 * overflow instead of wrapping.
 */
using System;
using Captura.Audio;
using Xunit;

namespace CapturaAudio.Tests
{
    public class AudioSampleTimelineTests
    {
        [Fact]
        public void VideoFramesAndTimeMapToWholeBlocksOfPcmBytes()
        {
            // 88200 bytes/s in 4-byte blocks.
            var timeline = new AudioSampleTimeline(24, new WaveFormat(22050, 16, 2));

            // 88200 / 24 = 3675 bytes: 3 bytes past the last whole block.
            Assert.Equal(3672, timeline.GetTargetByteCount(1));
            // 10 ms = 882 bytes.
            Assert.Equal(880, timeline.GetAlignedByteCount(TimeSpan.FromMilliseconds(10)));
        }

        [Fact]
        public void ArgumentsAreChecked()
        {
            var format = new WaveFormat(44100, 16, 2);
            Assert.Throws<ArgumentOutOfRangeException>("FrameRate", () => new AudioSampleTimeline(0, format));
            Assert.Throws<ArgumentNullException>("WaveFormat", () => new AudioSampleTimeline(30, null));
            // A zero sample rate is rejected as a plain ArgumentException on WaveFormat, not as
            // out of range.
            Assert.Throws<ArgumentException>("WaveFormat", () => new AudioSampleTimeline(30, new WaveFormat(0, 16, 2)));

            var timeline = new AudioSampleTimeline(30, format);
            Assert.Throws<ArgumentOutOfRangeException>("VideoFrameCount", () => timeline.GetTargetByteCount(-1));
            Assert.Throws<ArgumentOutOfRangeException>("Duration", () => timeline.GetAlignedByteCount(TimeSpan.FromTicks(-1)));
        }

        [Fact]
        public void CountsPastTheirRangeThrowInsteadOfWrapping()
        {
            var timeline = new AudioSampleTimeline(30, new WaveFormat(44100, 16, 2));

            // At 5880 bytes a frame (176400 / 30), this many frames come to about 5.4e19 bytes,
            // which is past long range.
            Assert.Throws<OverflowException>(() => timeline.GetTargetByteCount(long.MaxValue / 1000));
            // 4 hours at 176400 bytes/s is past int range.
            Assert.Throws<OverflowException>(() => timeline.GetAlignedByteCount(TimeSpan.FromHours(4)));
        }
    }
}
