/*
 * Runs the audio framing classes on zero-filled buffers and prints each result.
 */
using System;
using Captura.Audio;

// Frames PCM writes of uneven sizes into fixed frames, then maps video frames onto PCM bytes.
var format = new WaveFormat(44100, 16, 2);
var buffer = new PcmAudioFrameBuffer(format, 1024);
// 16-bit stereo gives 2 * 16 / 8 = 4-byte blocks, so 44100 Hz is 176400 bytes per second.
Console.WriteLine($"Format: 44100 Hz, 16 bit, 2 channels: block {format.BlockAlign} bytes, {format.AverageBytesPerSecond} bytes/s");
Console.WriteLine($"Frame: 1024 samples = {buffer.FrameByteCount} bytes");

var frameCount = 0;
// The counter is shared, so frame numbers keep rising across all writes and the flush.
Action<byte[], int, int> writeFrame = (data, offset, count) =>
    Console.WriteLine($"  frame {++frameCount}: {count} bytes");

foreach (var size in new[] { 3000, 6000, 1000 })
{
    Console.WriteLine($"Write {size} bytes");
    buffer.Write(new byte[size], 0, size, writeFrame);
    Console.WriteLine($"  pending {buffer.PendingByteCount} bytes");
}

Console.WriteLine("Flush");
buffer.Flush(writeFrame);

var timeline = new AudioSampleTimeline(30, format);
// 1, 30 and 31 frames at 30 fps span one frame, one second and just over a second.
foreach (var videoFrames in new long[] { 1, 30, 31 })
    Console.WriteLine($"{videoFrames} video frames at 30 fps = {timeline.GetTargetByteCount(videoFrames)} PCM bytes");
Console.WriteLine($"10 ms = {timeline.GetAlignedByteCount(TimeSpan.FromMilliseconds(10))} PCM bytes");
