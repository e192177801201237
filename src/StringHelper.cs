/*
 * Small string helpers.
 */
namespace Obsalin
{
    public static class StringHelper
    {
        /// <summary>
        /// The first length characters of text, or all of it when it is shorter.
        /// </summary>
        public static string Left(string text, int length)
        {
            if (text == null) return null;
            return text.Length <= length ? text : text.Substring(0, length);
        }
    }
}
