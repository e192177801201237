/*
 * The start: loads the settings and shows the main window, which opens the account windows.
 * WhatsappQueue is the RabbitMQ consumer of this tool's campaign and CRM messages.
 */
using System;
using System.Windows.Forms;

namespace Obsalin
{
    public static class Program
    {
        public static QueueConsumer WhatsappQueue = new QueueConsumer();

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (sender, e) => App.Debug(e.Exception.Message, "Error");
            App.Load();
            Application.Run(new FrmMain());
            WhatsappQueue.Stop();
        }
    }
}
