/*
 * Shows the number validator's results: name, number and whether it is on WhatsApp.
 */
using System;
using Sunny.UI;

namespace Obsalin
{
    public class FrmWaValidatorResult : UIEditForm
    {
        public FrmWaValidatorResult(FrmWhatsApp frmPlugin, FrmWaValidator frmValidator)
        {
            throw new NotImplementedException();
        }
    }
}
