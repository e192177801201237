/*
 * A list message: its body, the text of the button that opens it, its sections, a title and a
 * footer.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class ListWa : Base
    {
        public string body { get; set; }
        public string buttonText { get; set; }
        public List<ListWaSection> sections { get; set; }
        public string title { get; set; }
        public string footer { get; set; }

        public ListWa(FrmWhatsApp frmPlugin, string body, string buttonText, List<ListWaSection> sections, string title, string footer) : base(frmPlugin)
        {
            this.body = body;
            this.buttonText = buttonText;
            this.sections = sections;
            this.title = title;
            this.footer = footer;
        }
    }
}
