/*
 * Stand-in for Xabe.FFmpeg, whose licence rules the real package out; it builds the command line
 * and runs Debian's ffmpeg and ffprobe.
 * Holds the static FFmpeg entry point: where the executables are (SetExecutablesPath), probing a
 * file (GetMediaInfo), the factory of conversions (Conversions.New) and the running of either
 * executable.
 */
using System;
using System.Diagnostics;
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
        public static async Task<IMediaInfo> GetMediaInfo(string fileName)
        {
            string path = fileName.Replace('\\', '/');
            string output = await Run(FFprobeExecutableName, "-v error -show_entries stream=index,codec_type -of csv=p=0 " + Quote(path)).ConfigureAwait(false);
            var info = new MediaInfo();
            foreach (string line in output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // One line a stream: "0,video".
                string[] fields = line.Trim().Split(',');
                var stream = new MediaStream { Path = path, Index = int.Parse(fields[0]) };
                if (fields[1] == "video") info.Videos.Add(stream);
                else if (fields[1] == "audio") info.Audios.Add(stream);
            }
            return info;
        }

        /// <summary>
        /// Factory of new conversions.
        /// </summary>
        public static Conversions Conversions { get; } = new Conversions();

        /// <summary>
        /// A word of the command line, in double quotes so that it reaches the executable as
        /// written (the filter's single quotes included).
        /// </summary>
        internal static string Quote(string word)
        {
            return "\"" + word.Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// Runs the executable with the arguments and returns what it wrote to its output; an exit
        /// code other than 0 throws with what it wrote to its error output.
        /// </summary>
        internal static Task<string> Run(string executableName, string arguments)
        {
            return Task.Run(() =>
            {
                var info = new ProcessStartInfo(string.IsNullOrEmpty(ExecutablesPath) ? executableName : System.IO.Path.Combine(ExecutablesPath, executableName), arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                };
                using (var process = Process.Start(info))
                {
                    Task<string> error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                        throw new InvalidOperationException($"{executableName} {arguments} exited with {process.ExitCode}: {error.Result.Trim()}");
                    return output;
                }
            });
        }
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
