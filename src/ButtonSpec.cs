/*
 * One button of a buttons message: its id and its text.
 */
namespace Obsalin
{
    public class ButtonSpec
    {
        public string id { get; set; }
        public string body { get; set; }
    }
}
