/*
 * Checks that AudioCaptureException picks its message from the capture source, with the mixer
 * message for any value that has no case of its own, and keeps both the source and the given
 * cause.
 */
using System;
using Captura.Audio;
using Xunit;

namespace CapturaAudio.Tests
{
    public class AudioCaptureExceptionTests
    {
        [Theory]
        [InlineData(AudioCaptureSource.Microphone, "麦克风设备在录制过程中停止响应。")]
        [InlineData(AudioCaptureSource.SystemAudio, "系统声音设备在录制过程中停止响应。")]
        // Any value without its own case gets the mixer message.
        [InlineData((AudioCaptureSource)99, "音频混合在录制过程中停止响应。")]
        public void MessageFollowsTheSourceAndKeepsTheCause(AudioCaptureSource Source, string Message)
        {
            var cause = new InvalidOperationException();

            var exception = new AudioCaptureException(Source, cause);

            Assert.Equal(Message, exception.Message);
            Assert.Equal(Source, exception.CaptureSource);
            // Assert.Same rather than Equal, so the cause must be the very instance passed in.
            Assert.Same(cause, exception.InnerException);
        }
    }
}
