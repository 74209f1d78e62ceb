namespace Captura.Audio
{
    /// <summary>
    /// Identifies which part of the audio capture stopped responding.
    /// </summary>
    public enum AudioCaptureSource
    {
        /// <summary>
        /// GetMessage branches on these members; a new member falls to the mixer message until it
        /// gets its own case.
        /// </summary>
        Microphone = 0,
        SystemAudio = 1,
        AudioMixer = 2
    }
}
