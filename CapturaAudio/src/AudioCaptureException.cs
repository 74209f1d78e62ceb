/*
 * Builds an exception for a failed audio device, picking its message from the capture source and
 * keeping that source in CaptureSource for handlers.
 */
using System;

namespace Captura.Audio
{
    /// <summary>
    /// Raised while recording when an audio device can no longer supply samples.
    /// </summary>
    public sealed class AudioCaptureException : Exception
    {
        public AudioCaptureException(AudioCaptureSource Source, Exception InnerException)
            : base(GetMessage(Source), InnerException) { CaptureSource = Source; }

        static string GetMessage(AudioCaptureSource Source)
        {
            switch (Source)
            {
                case AudioCaptureSource.Microphone:
                    return "麦克风设备在录制过程中停止响应。";
                case AudioCaptureSource.SystemAudio:
                    return "系统声音设备在录制过程中停止响应。";
                // AudioMixer and any undefined enum value fall through to the mixer message.
                default:
                    return "音频混合在录制过程中停止响应。";
            }
        }

        public AudioCaptureSource CaptureSource { get; }
    }
}
