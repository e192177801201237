/*
 * Stand-in for Xabe.FFmpeg, whose licence rules the real package out; the later issue makes it
 * build the command line and run Debian's ffmpeg and ffprobe.
 * Holds the static FFmpeg entry point: where the executables are (SetExecutablesPath), probing a
 * file (GetMediaInfo) and the factory of conversions (Conversions.New).
 */
using System;
using System.Threading.Tasks;

namespace Xabe.FFmpeg
{
    public static class FFmpeg
    {
        /// <summary>
        /// Folder of the executables; null or empty means they are found on PATH.
        /// </summary>
        public static string ExecutablesPath { get; private set; }

        internal static string FFmpegExecutableName { get; private set; } = "ffmpeg";

        internal static string FFprobeExecutableName { get; private set; } = "ffprobe";

        /// <summary>
        /// Runs ffmpeg and ffprobe from directory under the given names.
        /// </summary>
        public static void SetExecutablesPath(string directory, string ffmpegExecutableName = "ffmpeg", string ffprobeExecutableName = "ffprobe")
        {
            ExecutablesPath = directory;
            FFmpegExecutableName = string.IsNullOrEmpty(ffmpegExecutableName) ? "ffmpeg" : ffmpegExecutableName;
            FFprobeExecutableName = string.IsNullOrEmpty(ffprobeExecutableName) ? "ffprobe" : ffprobeExecutableName;
        }

        /// <summary>
        /// Probes fileName with ffprobe and lists its streams.
        /// </summary>
        public static Task<IMediaInfo> GetMediaInfo(string fileName)
        {
            throw new NotImplementedException("Xabe.FFmpeg stand-in: GetMediaInfo is not implemented yet.");
        }

        /// <summary>
        /// Factory of new conversions.
        /// </summary>
        public static Conversions Conversions { get; } = new Conversions();
    }

    public sealed class Conversions
    {
        internal Conversions()
        {
        }

        /// <summary>
        /// An empty conversion to fill with streams, parameters and the output file.
        /// </summary>
        public IConversion New()
        {
            return new Conversion();
        }
    }
}
