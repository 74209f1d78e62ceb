using System;
using System.Collections.Generic;

namespace Captura.Audio
{
    /// <summary>
    /// Provides access to audio devices and creates mixed or single-source capture providers.
    /// </summary>
    public interface IAudioSource : IDisposable
    {
        /// <summary>
        /// Gets the source name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the available microphone devices.
        /// </summary>
        IEnumerable<IAudioItem> Microphones { get; }

        /// <summary>
        /// Gets the default microphone device, or null when no microphone is available.
        /// </summary>
        IAudioItem DefaultMicrophone { get; }

        /// <summary>
        /// Gets the available speaker devices.
        /// </summary>
        IEnumerable<IAudioItem> Speakers { get; }

        /// <summary>
        /// Gets the default speaker device, or null when no speaker is available.
        /// </summary>
        IAudioItem DefaultSpeaker { get; }

        /// <summary>
        /// Creates an audio provider from a pair of microphone and speaker compatible devices.
        /// </summary>
        /// <param name="Microphone">The microphone capture device.</param>
        /// <param name="Speaker">The speaker capture device.</param>
        /// <returns>The created audio provider.</returns>
        IAudioProvider GetAudioProvider(IAudioItem Microphone, IAudioItem Speaker);

        /// <summary>
        /// Occurs when the available devices change.
        /// </summary>
        event Action DevicesUpdated;
    }
}
