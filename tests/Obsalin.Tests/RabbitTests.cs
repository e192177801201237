/*
 * RabbitMQ, against the broker the test command starts: campaign and CRM messages published to the
 * consumer's queue and sent, the records the program publishes to the web queue for received, sent
 * and failed messages, the unread count, the inbox with a bot, the bot's sign-in, a broker that is
 * down, and the revoke and remove events of AxCallback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using RabbitMQ.Client;
using Xunit;

namespace Obsalin.Tests
{
    /// <summary>
    /// These tests need a running RabbitMQ broker; each test that starts Program.WhatsappQueue
    /// stops it in a finally block.
    /// </summary>
    public class RabbitTests
    {
        /// <summary>
        /// Serialized chat ids, unlike the bare numbers used as ToId and SenderId in the published
        /// records.
        /// </summary>
        private const string Budi = "6281234567890@c.us", Siti = "6281298765432@c.us";

        /// <summary>
        /// Joins App.Queue_Web and the configured domain with "-".
        /// </summary>
        private static string WebQueue => App.Queue_Web + "-" + App.Cfg.Rabbit_Domain;

        /// <summary>
        /// Opens a fresh connection and channel for each call and disposes both afterwards; the
        /// queue is declared first, so it exists before any purge or get, and the declare arguments
        /// (durable, not exclusive, no auto-delete, the TTL) must match any existing declaration,
        /// or RabbitMQ rejects it.
        /// </summary>
        private static T Broker<T>(Func<IModel, T> work)
        {
            using (var connection = QueueConsumer.Factory().CreateConnection())
            using (var channel = connection.CreateModel())
            {
                channel.QueueDeclare(WebQueue, true, false, false, new Dictionary<string, object> { { "x-message-ttl", App.RabbitExpired } });
                return work(channel);
            }
        }

        /// <summary>
        /// Clears records from earlier tests, so Published finds only this test's records.
        /// </summary>
        internal static void PurgeWebQueue() => Broker(channel => channel.QueuePurge(WebQueue));

        /// <summary>Reads the web queue until a record the program published matches.</summary>
        internal static RabbitMsg Published(Func<RabbitMsg, bool> match)
        {
            RabbitMsg found = null;
            // Each pump round opens a new connection and reads again until a match appears or Pump
            // times out.
            Dialogs.Pump(() => Broker(channel =>
            {
                // BasicGet with autoAck removes each message as it is read; the loop ends at the
                // first match or an empty queue, and records that do not match are dropped.
                for (BasicGetResult got; found == null && (got = channel.BasicGet(WebQueue, true)) != null;)
                {
                    var msg = JsonConvert.DeserializeObject<RabbitMsg>(Encoding.UTF8.GetString(got.Body.ToArray()));
                    if (match(msg)) found = msg;
                }
                return found != null;
            }));
            return found;
        }

        /// <summary>Publishes to the queue Program.WhatsappQueue consumes, as the CRM does.</summary>
        private static void Publish(RabbitMsg msg) => Broker(channel =>
        {
            // The default exchange "" routes a message straight to the queue named by the routing
            // key.
            channel.BasicPublish("", Program.WhatsappQueue.QueueName, null, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(msg)));
            return true;
        });

        /// <summary>The configured account with its bot active; a password replaces its own.</summary>
        private static FrmWhatsApp BotWindow(string password)
        {
            App.Load();
            Account account = App.Accounts[0];
            // A copy of the first configured account with BotActive set; a null password keeps the
            // account's own.
            var bot = new Account { Id = account.Id, Code = account.Code, Name = account.Name, Channel = account.Channel, BotActive = true, BotName = account.BotName, BotEngine = account.BotEngine, BotEndpoint = account.BotEndpoint, BotChannel = account.BotChannel, BotUsername = account.BotUsername, BotPassword = password ?? account.BotPassword, BotOptions = account.BotOptions };
            return ClientCallTests.Ready(a => new FrmWhatsApp(bot, new FrmMain()));
        }

        /// <summary>
        /// -q keeps rabbitmqctl quiet, and the call waits until the command has finished.
        /// </summary>
        private static void Rabbitmqctl(string command) => Process.Start("rabbitmqctl", "-q " + command).WaitForExit();

        [Fact]
        public void QueuedCampaignIsSentThroughTheOutboxAndPublishedWithItsIdsAndAQueuedCatalogIsSaved()
        {
            var frm = ClientCallTests.Ready();
            Program.WhatsappQueue.Start();
            try
            {
                PurgeWebQueue();
                int mark = SendTests.Mark(frm, Siti);
                RabbitMsg msg = SendTests.Queued("Campaign", "6281298765432", "Promo lewat broker");
                // The note is expected back unchanged in the published record's Detail.Note.
                msg.Detail.Note = "12";
                Publish(msg);
                Assert.Equal(new[] { "chat: Promo lewat broker" }, SendTests.WaitSent(frm, Siti, mark, 1));

                // Sent records are published with Cmd "Account" and matched by their body.
                RabbitMsg sent = Published(m => m.Cmd == "Account" && m.Data.Body == "Promo lewat broker");
                Assert.Equal(("Sent", "6281298765432", 77L, "12", 1L), (sent.Source, sent.ToId, sent.Data.Id, sent.Detail.Note, sent.Detail.ProcessBy));
                Assert.Equal("Siti Rahma", sent.Contact.Name);

                // The account's platform is smba.
                Publish(SendTests.Queued("Catalog", "6281200000001", ""));
                Dialogs.Pump(() => BrowserTests.Logged(frm, CT.Current.SaveToTelleRex + " : Success insert product Teh Melati 100g"));
            }
            finally
            {
                Program.WhatsappQueue.Stop();
                frm.Stop();
            }
        }

        [Fact]
        public void CrmMessageFromTheQueueSendsItsFileWithTheTextAndIsPublishedAsTheCrmsWithItsIds()
        {
            var frm = ClientCallTests.Ready();
            Program.WhatsappQueue.Start();
            try
            {
                PurgeWebQueue();
                int mark = SendTests.Mark(frm, Budi);
                RabbitMsg msg = SendTests.Queued("OutboxCRM", "6281234567890", "Ini katalog kami", "katalog.jpg");
                msg.Detail.Note = "7";
                Publish(msg);
                // A lone file carries the text as its caption.
                Assert.Equal(new[] { "image: Ini katalog kami" }, SendTests.WaitSent(frm, Budi, mark, 1));

                RabbitMsg sent = Published(m => m.Cmd == "Account" && m.Detail.Subject == "image");
                Assert.Equal(("OutboxCRM", "6281234567890", 77L, "7"), (sent.Source, sent.ToId, sent.Data.Id, sent.Detail.Note));
                // Nothing is left in ListPsnRbt after the send.
                Assert.Empty(frm.ListPsnRbt);
            }
            finally
            {
                Program.WhatsappQueue.Stop();
                frm.Stop();
            }
        }

        [Fact]
        public void ReceivedMessagesAreLoggedCountedPublishedAndWithTheBotShownInTheInbox()
        {
            var frm = BotWindow(null);
            try
            {
                PurgeWebQueue();
                // BotWindow returns only after READY, so the bot's ready line is already logged.
                Assert.True(BrowserTests.Logged(frm, "Obsalin Bot (Obsalin) is ready on WhatsApp."));
                // The queued work waits until both messages' lookups and upload are done.
                var gate = new TaskCompletionSource<bool>();
                // Until gate completes, work queued through ObsalinThreads waits, and the records
                // are held back.
                App.FrmAutomation.ObsalinThreads.Add(() => gate.Task);
                string name = "rekap-" + Guid.NewGuid().ToString("N") + ".txt";
                // A template notification is counted but neither published nor shown in the inbox.
                Assert.True(BrowserTests.Post("wa/incoming", new { from = Siti, type = "notification_template", body = "Template" }));
                Assert.True(BrowserTests.Post("wa/incoming", new { from = Siti, body = "Mau pesan 2" }));
                Assert.True(BrowserTests.Post("wa/incoming", new { from = "120363000000000001@g.us", author = "6281399990000@c.us", type = "document", mimetype = "text/plain", data = "UmVrYXAK", filename = name }));
                Dialogs.Pump(() => Directory.GetFiles(Path.Combine(Dialogs.Root(), "stubs/server/state/upload"), "*-" + name).Length == 1, 60000);
                // One more second of pumping before the gate opens, so any further work can queue
                // too.
                var settle = DateTime.Now.AddSeconds(1);
                Dialogs.Pump(() => DateTime.Now > settle);
                gate.SetResult(true);

                // Either body matches, so a published template would be found here and fail the
                // next assertion.
                RabbitMsg received = Published(m => m.Cmd == "Contact" && (m.Data.Body == "Mau pesan 2" || m.Data.Body == "Template"));
                Assert.Equal(("Mau pesan 2", "Received", "6281298765432", "Siti", "6281200000001"), (received.Data.Body, received.Source, received.SenderId, received.SenderName, received.ToId));
                // A text message carries no name and an empty attachment list.
                Assert.Equal((null, "[]"), (received.Data.Name, received.Data.Attachment));
                RabbitMsg file = Published(m => m.Cmd == "Contact" && m.Detail.Subject == "document");
                Assert.Equal(("6281399990000", "Tim Penjualan"), (file.SenderId, file.Data.Name));
                // A group message's Desc starts with the group marker and the group's details as
                // JSON.
                Assert.StartsWith("grup[-|<=GrupWA=>|-]{\"Author\":\"6281399990000@c.us\",\"Desc\":\"Koordinasi", file.Data.Desc);
                var upload = JsonConvert.DeserializeObject<List<UploadFile>>(file.Data.Attachment).Single();
                Assert.Equal(name, upload.OriginalName);
                Assert.Equal("Rekap\n", File.ReadAllText(Path.Combine(Dialogs.Root(), "stubs/server/state/upload", upload.Filename)));

                Assert.True(BrowserTests.Logged(frm, "message_create -- Received from 6281298765432 - Mau pesan 2"));
                // The unread count is 3: all three posted messages are counted, the template
                // included.
                Assert.Equal("3", App.FrmAutomation.LstAccounts.Items[frm.Account.Id].ToolTipText);
                // The inbox takes solo chats only.
                Dialogs.Pump(() => frm.Inbox.Grid.Rows.Count > 0);
                // Only Siti's chat shows; the group message from the same batch does not appear.
                Assert.Equal(new[] { Siti + "|Mau pesan 2|chat" }, frm.Inbox.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "|" + r.Cells[2].Value + "|" + r.Cells[3].Value));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void ARevokedMessageIsRecoveredFromItsLastChangeAndRevokeAndRemoveAreLogged()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                Message sent = Dialogs.Await(frm.sendMessage(Budi, "Harga salah"));
                // The message is starred before it is deleted for everyone, and RevokedMessage
                // still holds its body and id afterwards.
                Dialogs.Await(sent.star());
                Dialogs.Await(sent.delete(true));
                Dialogs.Pump(() => BrowserTests.Logged(frm, "message_revoke_everyone -- Remove message to 6281234567890"));
                Assert.Equal(("Harga salah", sent.id._serialized), (frm.RevokedMessage.body, frm.RevokedMessage.id._serialized));

                Message other = Dialogs.Await(frm.sendMessage(Budi, "Salah kirim"));
                // delete(false) removes the message only for this account, which is logged as a
                // revoke_me.
                Dialogs.Await(other.delete(false));
                Dialogs.Pump(() => BrowserTests.Logged(frm, "message_revoke_me -- Remove message to 6281234567890"));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void AWrongBotPasswordIsLoggedAndReadyStillComes()
        {
            var frm = BotWindow("salah");
            try
            {
                // READY is reached even though the bot sign-in failed.
                Assert.True(frm.IsWaReady);
                Assert.True(BrowserTests.Logged(frm, "Bot Obsalin Bot : wrong user name or password."));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void ABrokerThatIsDownIsLoggedAndTheWindowGoesOn()
        {
            var frm = ClientCallTests.Ready();
            // The console writer is kept, so it can be restored in finally before the broker
            // starts again.
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // stop_app stops RabbitMQ inside its node, and connections fail until start_app runs.
            Rabbitmqctl("stop_app");
            try
            {
                Console.SetOut(output);
                Program.WhatsappQueue.Start();
                // Start does not throw; the connection error is written to the console instead.
                Assert.Contains("WhatsappQueue : None of the specified endpoints were reachable", output.ToString());

                Assert.True(BrowserTests.Post("wa/incoming", new { from = Budi, body = "Halo" }));
                // An incoming message is still handled; only its publish step fails and is logged.
                Dialogs.Pump(() => BrowserTests.Logged(frm, "RabbitContact step 1 : None of the specified endpoints were reachable"));
                int mark = SendTests.Mark(frm, Budi);
                // Sending from menu 121 still reaches the chat while the broker is down.
                BrowserTests.Click(frm, 121);
                SendTests.WaitSent(frm, Budi, mark, 1);
            }
            finally
            {
                Console.SetOut(console);
                Rabbitmqctl("start_app");
                Program.WhatsappQueue.Stop();
                frm.Stop();
            }
        }
    }
}
