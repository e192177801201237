/*
 * Stand-in for Xabe.FFmpeg, whose licence rules the real package out; GetMediaInfo fills these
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

    internal sealed class MediaInfo : IMediaInfo
    {
        internal readonly List<IVideoStream> Videos = new List<IVideoStream>();
        internal readonly List<IAudioStream> Audios = new List<IAudioStream>();

        public IEnumerable<IVideoStream> VideoStreams => Videos;

        public IEnumerable<IAudioStream> AudioStreams => Audios;
    }

    /// <summary>
    /// Stream number Index of the file Path, with the codec (its ffmpeg name) to encode it with,
    /// if one was set.
    /// </summary>
    internal sealed class MediaStream : IVideoStream, IAudioStream
    {
        internal string Path;
        internal int Index;
        internal string Codec;

        public IVideoStream SetCodec(VideoCodec codec)
        {
            Codec = codec.ToString();
            return this;
        }

        public IAudioStream SetCodec(AudioCodec codec)
        {
            Codec = codec.ToString();
            return this;
        }
    }
}
