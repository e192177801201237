/*
 * A plain result: an error flag and text, or an output text.
 */
namespace Obsalin
{
    public class Rs
    {
        public bool IsError { get; set; }
        public string ErrMsg { get; set; } = "";
        public string Output { get; set; } = "";

        /// <summary>
        /// Marks the result as failed with the message.
        /// </summary>
        public void Error(string message)
        {
            IsError = true;
            ErrMsg = message;
        }
    }
}
