/*
 * The settings dialog of menu 141: one check box per account setting. Render shows the settings'
 * current values; OK writes the ticks back into the same AppSettings object and closes with IsOK,
 * Cancel leaves it as it was.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public class FrmWaSetting : UIEditForm
    {
        private readonly AppSettings Cfg;
        private readonly Dictionary<string, CheckBox> CheckBoxes = new Dictionary<string, CheckBox>();

        /// <summary>
        /// The settings in the order shown, each with its check box text.
        /// </summary>
        private static readonly (string Name, string Text)[] Flags =
        {
            (nameof(AppSettings.IsLoadImage), "Load images in the browser"),
            (nameof(AppSettings.IsSendMediaAsDocument), "Send media as document"),
            (nameof(AppSettings.IsSendImageAsSticker), "Send images as sticker"),
            (nameof(AppSettings.IsSendVideoAsSticker), "Send videos as sticker"),
            (nameof(AppSettings.IsSendVideoAsGif), "Send videos as GIF"),
            (nameof(AppSettings.IsSendAudioAsVoice), "Send audio as voice note"),
        };

        public FrmWaSetting(AppSettings cfg, FrmWhatsApp frmPlugin)
        {
            Cfg = cfg;
            Text = BaseConfig<CT>.Current.Settings + " - " + frmPlugin.ToolName;
            Icon = App.FrmMain?.Icon;
            Style = UIStyle.LayuiGreen;
            ClientSize = new Size(420, 90 + Flags.Length * 32);
            ButtonOkClick += (s, e) =>
            {
                foreach (var flag in Flags)
                    typeof(AppSettings).GetProperty(flag.Name).SetValue(Cfg, CheckBoxes[flag.Name].Checked);
                DialogResult = DialogResult.OK;
                Close();
            };
        }

        /// <summary>
        /// Adds the check boxes, ticked as the settings are now.
        /// </summary>
        public void Render()
        {
            int top = 20;
            foreach (var flag in Flags)
            {
                var box = new CheckBox
                {
                    Name = "Chk" + flag.Name,
                    Text = flag.Text,
                    Checked = (bool)typeof(AppSettings).GetProperty(flag.Name).GetValue(Cfg),
                    Location = new Point(24, top),
                    AutoSize = true,
                };
                CheckBoxes[flag.Name] = box;
                Controls.Add(box);
                top += 32;
            }
        }
    }
}
