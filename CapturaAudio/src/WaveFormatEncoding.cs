/*
 * Numeric audio format tags, stored as 16-bit unsigned values.
 */
namespace Captura.Audio
{
    public enum WaveFormatEncoding : ushort
    {
        Unknown = 0,
        Pcm = 1,
        Float = 3,
        Mp3 = 85,
        Extensible = 65534
    }
}
