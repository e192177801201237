/*
 * A value and its text, as offered in a selection list.
 */
namespace Obsalin
{
    public class ComboboxItem
    {
        public object Value { get; set; }
        public string Text { get; set; }

        public ComboboxItem(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
