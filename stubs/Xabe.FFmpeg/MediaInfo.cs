/*
 * Stand-in for Xabe.FFmpeg, whose licence rules the real package out; the later issue fills these
 * from ffprobe's output.
 * Holds what probing a file gives: IMediaInfo with its video and audio streams, the stream
 * interfaces (a stream can be given the codec to encode it with) and the codec names used.
 */
using System.Collections.Generic;

namespace Xabe.FFmpeg
{
    public interface IMediaInfo
    {
        IEnumerable<IVideoStream> VideoStreams { get; }

        IEnumerable<IAudioStream> AudioStreams { get; }
    }

    /// <summary>
    /// One stream of a probed file, to add to a conversion.
    /// </summary>
    public interface IStream
    {
    }

    public interface IVideoStream : IStream
    {
        /// <summary>
        /// Encodes this stream with codec; returns the same stream.
        /// </summary>
        IVideoStream SetCodec(VideoCodec codec);
    }

    public interface IAudioStream : IStream
    {
        /// <summary>
        /// Encodes this stream with codec; returns the same stream.
        /// </summary>
        IAudioStream SetCodec(AudioCodec codec);
    }

    /// <summary>
    /// Video codecs by their ffmpeg names.
    /// </summary>
    public enum VideoCodec
    {
        hevc,
    }

    /// <summary>
    /// Audio codecs by their ffmpeg names.
    /// </summary>
    public enum AudioCodec
    {
        aac,
    }
}
