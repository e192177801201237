/*
 * A message with buttons: its body (a text, or a media whose type is not chat), the buttons, a
 * title and a footer.
 */
using System.Collections.Generic;

namespace Obsalin
{
    public class Buttons : Base
    {
        public dynamic body { get; set; }
        public List<ButtonSpec> buttons { get; set; }
        public string title { get; set; }
        public string footer { get; set; }
        public string type { get; set; }

        public Buttons(FrmWhatsApp frmPlugin, dynamic body, List<ButtonSpec> buttons, string title, string footer) : base(frmPlugin)
        {
            this.body = body;
            this.buttons = buttons;
            this.title = title;
            this.footer = footer;
            type = body is string ? "chat" : "media";
        }
    }
}
