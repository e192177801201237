/*
 * Copies a payment's fields from loosely typed message data into typed properties through runtime
 * binding, passing the form to the base class; the parameterless constructor leaves every field at
 * its default.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Media;
using Obsalin;
using Xabe.FFmpeg;
using Newtonsoft.Json.Linq;
using Mapster;
using System.Drawing.Imaging;


namespace Obsalin
{
    public class Payment : Base
    {
        public string id { get; set; }
        public string paymentCurrency { get; set; }
        public double paymentAmount1000 { get; set; }
        public string paymentMessageReceiverJid { get; set; }
        public double paymentTransactionTimestamp { get; set; }
        public int paymentStatus { get; set; }
        public double paymentTxnStatus { get; set; }
        public string paymentNote { get; set; }

        public Payment() { }

        public Payment(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            id = data.id;
            paymentCurrency = data.paymentCurrency;
            // The amount is stored exactly as received, with no scaling applied here; a value that
            // cannot convert to double throws at runtime.
            paymentAmount1000 = data.paymentAmount1000;
            paymentMessageReceiverJid = data.paymentMessageReceiverJid;
            paymentTransactionTimestamp = data.paymentTransactionTimestamp;
            paymentStatus = data.paymentStatus;
            paymentTxnStatus = data.paymentTxnStatus;
            // A missing note object yields an empty string; otherwise the note's body text is
            // taken.
            paymentNote = data.paymentNoteMsg == null ? "" : data.paymentNoteMsg.body;
        }
    }
}
