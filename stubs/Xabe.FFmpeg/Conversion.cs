/*
 * Stand-in for Xabe.FFmpeg, whose licence rules the real package out; the later issue makes Start
 * build the ffmpeg command line from what was stored here and run Debian's ffmpeg.
 * Holds the conversion builder: IConversion (streams, extra parameters before or after the inputs,
 * the output file, Start), its one implementation, ParameterPosition and IConversionResult.
 */
using System;
using System.Collections.Generic;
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

        public Task<IConversionResult> Start()
        {
            throw new NotImplementedException("Xabe.FFmpeg stand-in: Start is not implemented yet.");
        }
    }
}
