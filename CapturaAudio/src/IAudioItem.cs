namespace Captura.Audio
{
    /// <summary>
    /// An audio device offered by an IAudioSource and handed back to it by GetAudioProvider.
    /// </summary>
    public interface IAudioItem
    {
    }
}
