/*
 * Holds a chat label filled from a dynamic payload and asks the plugin form for the chats tagged
 * with its id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Obsalin
{
    public class Label : Base
    {
        public string id { get; set; }
        public string name { get; set; }
        public string hexColor { get; set; }

        public Label()
        {
        }

        public Label(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            // A null payload leaves id, name and hexColor null.
            if (data != null)
            {
                id = data.id;
                name = data.name;
                hexColor = data.hexColor;
            }
        }

        public async Task<List<Chat>> getChats()
        {
            return await FrmPlugin.getChatsByLabelId(id);
        }
    }
}
