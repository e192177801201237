/*
 * Stand-in for Xabe.FFmpeg, whose licence rules the real package out; Start builds the ffmpeg
 * command line from what was stored here and runs Debian's ffmpeg.
 * Holds the conversion builder: IConversion (streams, extra parameters before or after the inputs,
 * the output file, Start), its one implementation, ParameterPosition and IConversionResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xabe.FFmpeg
{
    /// <summary>
    /// Where an extra parameter goes on the ffmpeg command line.
    /// </summary>
    public enum ParameterPosition
    {
        /// <summary>After the inputs, before the output file.</summary>
        PostInput,
    }

    public interface IConversion
    {
        /// <summary>
        /// Adds the streams to convert; null ones (a file without such a stream) are skipped.
        /// </summary>
        IConversion AddStream(params IStream[] streams);

        /// <summary>
        /// Adds parameter text, as written, to the command line at position.
        /// </summary>
        IConversion AddParameter(string parameter, ParameterPosition parameterPosition);

        IConversion SetOutput(string outputPath);

        /// <summary>
        /// Runs ffmpeg and completes when it has finished.
        /// </summary>
        Task<IConversionResult> Start();
    }

    /// <summary>
    /// The outcome of a finished conversion.
    /// </summary>
    public interface IConversionResult
    {
    }

    internal sealed class ConversionResult : IConversionResult
    {
    }

    internal sealed class Conversion : IConversion
    {
        internal readonly List<IStream> Streams = new List<IStream>();
        internal readonly List<KeyValuePair<string, ParameterPosition>> Parameters = new List<KeyValuePair<string, ParameterPosition>>();
        internal string OutputPath;

        public IConversion AddStream(params IStream[] streams)
        {
            if (streams != null)
            {
                foreach (var stream in streams)
                {
                    if (stream != null) Streams.Add(stream);
                }
            }
            return this;
        }

        public IConversion AddParameter(string parameter, ParameterPosition parameterPosition)
        {
            Parameters.Add(new KeyValuePair<string, ParameterPosition>(parameter, parameterPosition));
            return this;
        }

        public IConversion SetOutput(string outputPath)
        {
            OutputPath = outputPath;
            return this;
        }

        /// <summary>
        /// ffmpeg -y -hide_banner -loglevel error, each input file once (-i), each stream mapped
        /// (-map input:index) with its codec (-c:n), the PostInput parameters word by word, the
        /// output file.
        /// </summary>
        public async Task<IConversionResult> Start()
        {
            List<string> inputs = Streams.Cast<MediaStream>().Select(s => s.Path).Distinct().ToList();
            var words = new List<string> { "-y", "-hide_banner", "-loglevel", "error" };
            foreach (string input in inputs)
                words.AddRange(new[] { "-i", input });
            for (int n = 0; n < Streams.Count; n++)
            {
                var stream = (MediaStream)Streams[n];
                words.AddRange(new[] { "-map", $"{inputs.IndexOf(stream.Path)}:{stream.Index}" });
                if (stream.Codec != null) words.AddRange(new[] { $"-c:{n}", stream.Codec });
            }
            foreach (var parameter in Parameters.Where(p => p.Value == ParameterPosition.PostInput))
                words.AddRange(parameter.Key.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            words.Add(OutputPath.Replace('\\', '/'));
            await FFmpeg.Run(FFmpeg.FFmpegExecutableName, string.Join(" ", words.Select(FFmpeg.Quote))).ConfigureAwait(false);
            return new ConversionResult();
        }
    }
}
