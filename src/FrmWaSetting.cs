/*
 * The settings dialog of menu 141: one check box per account setting.
 */
using System;
using Sunny.UI;

namespace Obsalin
{
    public class FrmWaSetting : UIEditForm
    {
        public FrmWaSetting(AppSettings cfg, FrmWhatsApp frmPlugin)
        {
            throw new NotImplementedException();
        }

        public void Render()
        {
            throw new NotImplementedException();
        }
    }
}
