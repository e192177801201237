/*
 * Sending after READY on the WhatsApp Web stand-in: the test menu, campaign and CRM messages taken
 * from App.MsgQueues through the outbox or at once with their campaign reports, the saved outbox of a
 * closed window, and a send that fails before the script with its record on the web queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Obsalin.Tests
{
    /// <summary>
    /// Each test starts from ClientCallTests.Ready() and calls frm.Stop() in finally, so the window
    /// and its browser are shut down even when an assertion fails.
    /// </summary>
    public class SendTests
    {
        private const string Budi = "6281234567890@c.us", Siti = "6281298765432@c.us";

        /// <summary>Counts the messages I have sent to the chat on the page.</summary>
        internal static int Mark(FrmWhatsApp frm, string chatId) => Sent(frm, chatId, 0).Count;

        /// <summary>
        /// The messages I sent to the chat after the mark, each as its type (" gif" added for a GIF)
        /// and its caption, card name, place or text.
        /// </summary>
        internal static List<string> Sent(FrmWhatsApp frm, string chatId, int mark) =>
            ClientCallTests.Page(frm, "window.Store.Msg.getModelsArray()" +
                $".filter(m => m.id.fromMe && m.id.remote === '{chatId}').slice({mark})" +
                ".map(m => m.type + (m.isGif ? ' gif' : '') + ': ' + (m.caption || m.vcardFormattedName || m.loc || m.body || ''))")
            .ToObject<List<string>>();

        /// <summary>
        /// Pumps for up to 60 s until at least count messages follow the mark; an exception from
        /// Sent counts as not yet, so the wait goes on.
        /// </summary>
        internal static List<string> WaitSent(FrmWhatsApp frm, string chatId, int mark, int count)
        {
            // A reload of the page may be under way.
            Dialogs.Pump(() => { try { return Sent(frm, chatId, mark).Count >= count; } catch (Exception) { return false; } }, 60000);
            // Reads the list again after the wait, so callers assert on the whole list as it
            // stands.
            return Sent(frm, chatId, mark);
        }

        /// <summary>Sets the account's media settings; no sticker ones.</summary>
        private static void Flags(FrmWhatsApp frm, bool document = false, bool voice = false, bool gif = false)
        {
            // Every call sets all five flags, so a value left by an earlier call on the same Cfg
            // never carries over; the sticker flags are always cleared, so images and videos never
            // go as stickers here.
            frm.Cfg.IsSendMediaAsDocument = document;
            frm.Cfg.IsSendAudioAsVoice = voice;
            frm.Cfg.IsSendVideoAsGif = gif;
            frm.Cfg.IsSendImageAsSticker = frm.Cfg.IsSendVideoAsSticker = false;
        }

        /// <summary>The campaign reports the stand-in server has recorded; none before it saves.</summary>
        private static List<JToken> Reports()
        {
            // The server writes its state to this JSON file; callers take the count first and skip
            // that many, so reports from earlier tests are ignored.
            string path = Path.Combine(Dialogs.Root(), "stubs/server/state/crm.json");
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path))["reports"].ToList() : new List<JToken>();
        }

        /// <summary>
        /// Every message gets campaign 77, result 5 and ProcessBy 1; each file name becomes both
        /// Filename and OriginalName in the JSON Attachment array, so with no files that array is
        /// empty.
        /// </summary>
        internal static RabbitMsg Queued(string source, string toId, string body, params string[] files) => new RabbitMsg
        {
            Source = source,
            ToId = toId,
            Data = new Campaign { Id = 77, ChannelId = 1, BodyText = body, Attachment = JArray.FromObject(files.Select(f => new { Filename = f, OriginalName = f })).ToString() },
            Detail = new CampaignResult { Id = 5, Body = body, ProcessBy = 1, BodyType = (int)TipeBody.TEXT },
            Contact = new CampaignContact(),
        };

        /// <summary>
        /// Clicks each Tests page in turn, checks what each kind of media becomes under the
        /// document, voice and GIF flags, then checks that Buttons and Lists only warn and that
        /// Others logs its lookups.
        /// </summary>
        [Fact]
        public void TestMenuSendsEachKindWithTheSettingsFlagsButtonsAndListsWarnOnBusinessAndOthersLooksUp()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                Flags(frm, document: true, voice: true, gif: true);
                int mark = Mark(frm, Budi), count = 0;
                // Each pair is a page index and the number of messages that page sends: 122 and
                // 126 send two, the rest one, giving running counts 1, 3, 4, 5, 6, 8, 9 and 10.
                // Waiting after each click keeps the order of the sent list the same as the order
                // of the clicks.
                foreach (var entry in new[] { (121, 1), (122, 2), (123, 1), (124, 1), (125, 1), (126, 2), (127, 1), (128, 1) })
                {
                    BrowserTests.Click(frm, entry.Item1);
                    WaitSent(frm, Budi, mark, count += entry.Item2);
                }
                List<string> sent = Sent(frm, Budi, mark);
                // Only the start of the first text is fixed; the nine messages after it are
                // compared whole, and each caption repeats the flags it was sent with.
                Assert.StartsWith("chat: Obsalin. Send direct message at ", sent[0]);
                Assert.Equal(new[]
                {
                    "document: Jpg - sendMediaAsSticker=False, sendMediaAsDocument=True",
                    "document: Png - sendMediaAsSticker=False, sendMediaAsDocument=True",
                    "document: Pdf - sendMediaAsDocument=True",
                    "ptt: Mp3 - sendAudioAsVoice=True, sendMediaAsDocument=False",
                    "video gif: Mp4 - sendMediaAsSticker=False, sendVideoAsGif=True, sendMediaAsDocument=False",
                    "sticker: ", "sticker: ", "location: BRARELIX", "vcard: Obsalin Center",
                }, sent.Skip(1));
                // The third image's address is on the internet, out of this machine's reach.
                Dialogs.Pump(() => frm.DataLog.ToList().Any(l => l.Category == "Error" && l.Message.StartsWith("Test step 1222 : ")));

                // Every dialog is answered OK; Buttons and Lists each raise one Warning.
                using (var dialogs = new Dialogs(f => f.DialogResult = DialogResult.OK))
                {
                    frm.Test("Send Buttons");
                    frm.Test("Send Lists");
                    Dialogs.Pump(() => dialogs.Titles.Count == 2);
                    Assert.Equal(new[] { "Warning", "Warning" }, dialogs.Titles);
                }
                // The count is unchanged after the warnings, so neither Buttons nor Lists sent
                // anything.
                Assert.Equal(count, Mark(frm, Budi) - mark);

                // The unknown number is the one Queued later uses for the failing campaign, so
                // lookups and sends agree that it is not a registered user.
                frm.Test("Others");
                Dialogs.Pump(() => BrowserTests.Logged(frm, "getWWebVersion -> "));
                foreach (string line in new[] { $"getChatById '{Budi}' -> Budi Santoso", "getContactById '6289999999999@c.us' -> Not Found", "isRegisteredUser '6289999999999@c.us' -> False" })
                    Assert.True(BrowserTests.Logged(frm, line), line);
            }
            finally { frm.Stop(); }
        }

        /// <summary>
        /// Checks that a campaign from the queue passes through the outbox to the send timer, and
        /// that every text and file gets a report.
        /// </summary>
        [Fact]
        public void CampaignGoesThroughTheOutboxAndTheTimerWithOptionsByMimeType()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                // With voice off, only the document and GIF flags decide the outcome: the jpg goes
                // as a document and the mp4 as a GIF video.
                Flags(frm, document: true, gif: true);
                // Both baselines are taken before anything is queued, so only this test's messages
                // and reports are counted.
                int mark = Mark(frm, Siti), reported = Reports().Count;
                App.MsgQueues.Add(Queued("Campaign", "6281298765432", "Promo akhir tahun", "katalog.jpg", "promo.mp4"));
                // The image follows the document flag; the GIF flag takes the video from it.
                Assert.Equal(new[] { "chat: Promo akhir tahun", "document: ", "video gif: " }, WaitSent(frm, Siti, mark, 3));
                // The outbox is empty once all three messages are sent, so every item was handed
                // on to the timer.
                Assert.Empty(frm.Outbox.Items);

                // New ids (78, 6) make this campaign's report different from the first one's.
                RabbitMsg unregistered = Queued("Campaign", "6289999999999", "Promo akhir tahun");
                (unregistered.Data.Id, unregistered.Detail.Id) = (78, 6);
                App.MsgQueues.Add(unregistered);
                // Four reports are expected: the text and the two files of campaign 77, and one
                // failure for 78. The wait is up to 60 s.
                Dialogs.Pump(() => Reports().Count >= reported + 4, 60000);
                // Each text and file of the campaign is reported, and the unknown chat as failed.
                Assert.Equal(new[] { "77 5 1 Sent ", "77 5 1 Sent ", "77 5 1 Sent ", "78 6 1 Failed Sending message is failed" },
                    Reports().Skip(reported).Select(r => $"{r["CampaignId"]} {r["CampaignResultId"]} {r["SenderAccountId"]} {r["Status"]} {r["Message"]}"));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void CrmMessageSendsItsTextThenEachFileAndALoneFileCarriesTheText()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                // With every flag off, each file goes as its own type: image and video.
                Flags(frm);
                int mark = Mark(frm, Budi);
                App.MsgQueues.Add(Queued("OutboxCRM", "6281234567890", "Ini katalog kami", "katalog.jpg", "promo.mp4"));
                Assert.Equal(new[] { "chat: Ini katalog kami", "image: ", "video: " }, WaitSent(frm, Budi, mark, 3));
                // Skipping the text (mark + 1) leaves the two file messages, whose filenames match
                // the attachment names.
                Assert.Equal(new[] { "katalog.jpg", "promo.mp4" }, ClientCallTests.Page(frm, "window.Store.Msg.getModelsArray()" +
                    $".filter(m => m.id.fromMe && m.id.remote === '{Budi}').slice({mark + 1}).map(m => m.filename)").ToObject<string[]>());

                // A lone file carries the body as its caption instead of sending a separate text,
                // so one message follows the three earlier ones.
                App.MsgQueues.Add(Queued("OutboxCRMMedia", "6281234567890", "Lihat katalog", "katalog.jpg"));
                Assert.Equal(new[] { "image: Lihat katalog" }, WaitSent(frm, Budi, mark + 3, 1));
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void UnsentOutboxIsSavedOnStopAndOfferedAgainOnReady()
        {
            var frm = ClientCallTests.Ready();
            // A file the worker has handed to the send timer, and an item not handed over yet.
            // The file belongs to a campaign, the item to no campaign.
            frm.LstSendMessage.Enqueue(new WaSendMedia(Budi, App.PathAssets + "Test\\test.pdf", "Brosur", null) { CampaignId = 4201, CampaignResultId = 11, ProcessBy = 1 });
            // This outbox item has no campaign, so sending it later adds no report.
            frm.Outbox.AddMessage(new List<IdNama> { new IdNama(Budi, "Budi") }, new List<string> { "Pesan tertunda" }, new List<ObsalinFile>(), false, false);
            // Stopping saves both pending items; the wait for the browser to exit comes before the
            // session file is read.
            frm.Stop();
            Dialogs.Pump(() => !BrowserTests.BrowserRuns(App.PathSessions));
            string path = App.PathSessions + "WA-1.obsalin";
            // The saved text is absent from the raw file and present after Cmd.Decrypt, so the
            // outbox is stored encrypted.
            Assert.DoesNotContain("Pesan tertunda", File.ReadAllText(path));
            Assert.Contains("Pesan tertunda", Cmd.Decrypt(File.ReadAllText(path), "SESSION_DECRYPTION_KEY_PLACEHOLDER"));

            // The first offer is answered No and the second Yes; Dequeue would throw on a third
            // dialog.
            var answers = new Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Yes });
            using (var dialogs = new Dialogs(f => f.DialogResult = answers.Dequeue()))
            {
                var again = BrowserTests.Open(new Account { Id = "1", Code = "WA", Name = "Team #1" });
                try
                {
                    BrowserTests.WaitReady(again);
                    // The first READY makes one offer, and after the No the outbox stays empty.
                    Assert.Equal(new[] { "ObsaLin Desktop" }, dialogs.Titles);
                    Assert.Empty(again.Outbox.Items);
                    int mark = Mark(again, Budi), reported = Reports().Count;

                    // Page 143 brings a new READY. Its offer, answered Yes, sends the saved file
                    // and then the text.
                    BrowserTests.Click(again, 143);
                    Assert.Equal(new[] { "document: Brosur", "chat: Pesan tertunda" }, WaitSent(again, Budi, mark, 2));
                    Assert.Equal(2, dialogs.Titles.Count);
                    // Only the campaign file is reported, with its saved ids 4201 and 11.
                    Assert.Equal(new[] { "4201 11 1 Sent" }, Reports().Skip(reported).Select(r => $"{r["CampaignId"]} {r["CampaignResultId"]} {r["SenderAccountId"]} {r["Status"]}"));

                    // The accepted items were handed over, so the next READY offers nothing.
                    int readies = again.DataLog.ToList().Count(l => l.Message == CT.Current.StartListenBroadcast);
                    BrowserTests.Click(again, 143);
                    // Waits up to 90 s for the next READY; the dialog count staying at 2 shows
                    // that nothing was offered.
                    Dialogs.Pump(() => again.DataLog.ToList().Count(l => l.Message == CT.Current.StartListenBroadcast) > readies, 90000);
                    Assert.Equal(2, dialogs.Titles.Count);
                }
                finally { again.Stop(); }
            }

            // A saved outbox that cannot be read is logged, and the queue runs all the same.
            Dialogs.Pump(() => !BrowserTests.BrowserRuns(App.PathSessions));
            // The session file now holds text that cannot be decrypted; the third window must
            // still start and send.
            File.WriteAllText(path, "rusak");
            var third = BrowserTests.Open(new Account { Id = "1", Code = "WA", Name = "Team #1" });
            try
            {
                Dialogs.Pump(() => BrowserTests.Logged(third, "Emit ready : "), 60000);
                int mark = Mark(third, Budi);
                App.MsgQueues.Add(Queued("OutboxCRM", "6281234567890", "Pesan setelah berkas rusak"));
                Assert.Equal(new[] { "chat: Pesan setelah berkas rusak" }, WaitSent(third, Budi, mark, 1));
            }
            finally { third.Stop(); }
        }

        [Fact]
        public void SendThatFailsBeforeTheScriptIsLoggedAndPublishedAsFailed()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                // The web queue is purged first, so Published finds this test's message and no
                // older one.
                RabbitTests.PurgeWebQueue();
                // A null message fails inside sendMessage at step 4; the awaited result is null
                // and the error is logged.
                Assert.Null(Dialogs.Await(frm.sendMessage(Budi, null)));
                Assert.Contains(frm.DataLog.ToList(), l => l.Category == "Error" && l.Message.StartsWith($"sendMessage '{Budi}' step 4 : "));
                RabbitMsg failed = RabbitTests.Published(m => m.Source == "Failed");
                // The published record uses the bare number without "@c.us", Cmd "Account" and
                // ProcessBy 1, and its Subject carries the logged error text.
                Assert.Equal(("Account", "6281234567890", 1L), (failed.Cmd, failed.ToId, failed.Detail.ProcessBy));
                Assert.StartsWith($"sendMessage '{Budi}' step 4 : ", failed.Detail.Subject);
            }
            finally { frm.Stop(); }
        }
    }
}
