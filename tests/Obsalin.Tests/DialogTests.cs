/*
 * The chats and contacts dialogs on the seeded stand-in account, through their own handlers and
 * menus: the chats' list, search and each ChatAction on a chat and on ticked chats; the contacts'
 * search and filters, a message composed in FrmSendMsg for two contacts, the empty selection
 * warning, and the export with the trial's limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MiniExcelLibs;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// The dialogs' fields and handlers are private instance members, reached by name through
        /// these flags.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt name fails with a
        /// NullReferenceException, not an assert.
        /// </summary>
        internal static T Field<T>(Form dialog, string name) => (T)dialog.GetType().GetField(name, Private).GetValue(dialog);

        /// <summary>Runs the dialog's event handler as its control would.</summary>
        internal static void Handler(Form dialog, string name, EventArgs e = null) =>
            dialog.GetType().GetMethod(name, Private).Invoke(dialog, new object[] { dialog, e ?? EventArgs.Empty });

        private static DataGridView Grid(Form dialog) => Field<DataGridView>(dialog, "Grid1");

        /// <summary>The listed rows once the dialog shows its list.</summary>
        private static List<T> Rows<T>(Form dialog) => !Grid(dialog).Visible ? new List<T>() : Grid(dialog).Rows.Cast<DataGridViewRow>().Select(r => (T)r.DataBoundItem).ToList();

        /// <summary>
        /// Returns the cId values in grid order, so a caller's expected array also checks the
        /// order.
        /// </summary>
        private static List<string> Search(Form dialog, string text)
        {
            Field<TextBox>(dialog, "TxtCari").Text = text;
            Field<Button>(dialog, "CmdCari").PerformClick();
            Dialogs.Pump(() => Grid(dialog).Visible);
            return Grid(dialog).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["cId"].Value).ToList();
        }

        /// <summary>
        /// Only sets X to true on rows whose cId is listed and never clears it, so earlier ticks
        /// stay in place.
        /// </summary>
        internal static void Tick(Form dialog, params string[] ids)
        {
            foreach (DataGridViewRow row in Grid(dialog).Rows)
                if (ids.Contains((string)row.Cells["cId"].Value)) row.Cells["X"].Value = true;
        }

        [Fact]
        public void ChatsAreListedSearchedAndEachActionRunsOnTheClickedChatAndOnTwoTickedChats()
        {
            var frm = ClientCallTests.Ready();
            var dialog = new FrmWaChat(frm);
            try
            {
                dialog.Show();
                // The seeded account lists six chats, and the first search is awaited only once
                // they are shown.
                Dialogs.Pump(() => Rows<DataChat>(dialog).Count == 6);
                Assert.Equal(new[] { "6281298765432" }, Search(dialog, "siti"));
                // "@g.us" finds both group chats, so the search also matches against the chat id
                // text.
                Assert.Equal(new[] { "120363000000000001@g.us", "120363000000000002@g.us" }, Search(dialog, "@g.us"));
                // An empty search brings back the full list before any action runs.
                Search(dialog, "");

                // Holds the insert log count from before the current action, so the AddToList
                // check needs a new insert line.
                int saved = 0;
                // Each action is paired with a test of its effect on the chat. The pairs run in
                // order, so every undo follows its do: Pin then Unpin leaves the chat unpinned.
                // DeleteChat has no test because its check is that the chat leaves the list.
                var checks = new (ChatAction action, Func<DataChat, string, bool> done)[]
                {
                    (ChatAction.Pin, (c, id) => c.pinned), (ChatAction.Unpin, (c, id) => !c.pinned),
                    (ChatAction.Mute, (c, id) => c.isMuted), (ChatAction.Unmute, (c, id) => !c.isMuted),
                    (ChatAction.Archive, (c, id) => c.archived), (ChatAction.Unarchive, (c, id) => !c.archived),
                    (ChatAction.Unread, (c, id) => c.unreadCount > 0), (ChatAction.Read, (c, id) => c.unreadCount == 0),
                    (ChatAction.ClearMessage, (c, id) => (int)ClientCallTests.Page(frm, $"window.Store.Msg.getModelsArray().filter(m => m.id.remote === '{id}@c.us').length") == 0),
                    (ChatAction.AddToList, (c, id) => frm.DataLog.ToList().Count(l => l.Message.StartsWith(CT.Current.SaveToMyObsaLin + " : " + CT.Current.Insert)) > saved),
                    (ChatAction.DeleteChat, null),
                };
                // One handler serves every dialog. The list dialog gets its first entry, and each
                // dialog, list or confirmation, is closed with OK.
                using (new Dialogs(f => { if (f.Text == CT.Current.AddToList) f.Controls.OfType<ComboBox>().Single().SelectedIndex = 0; f.DialogResult = DialogResult.OK; }))
                    foreach (string[] ids in new[] { new[] { "6281298765432" }, new[] { "6281311112222", "6281377778888" } })
                        foreach (var check in checks)
                        {
                            saved = frm.DataLog.ToList().Count(l => l.Message.StartsWith(CT.Current.SaveToMyObsaLin + " : " + CT.Current.Insert));
                            if (ids.Length == 1)
                            {
                                // The list is read again after every action, so the row is found
                                // by cId each time instead of keeping an index.
                                int row = Grid(dialog).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["cId"].Value == ids[0]).Index;
                                // The cAct cell click comes first, as a user's would, then the
                                // MnChat item for the action.
                                Handler(dialog, "Grid1_CellClick", new DataGridViewCellEventArgs(Grid(dialog).Columns["cAct"].Index, row));
                                // Item names join a prefix and the enum name: ChatAction.Pin gives
                                // "CmdChatPin" here and "CmdActPin" in MnActions.
                                Field<ContextMenuStrip>(dialog, "MnChat").Items["CmdChat" + check.action].PerformClick();
                            }
                            else
                            {
                                // Tick never clears, so the two chats stay ticked through every
                                // action up to the final DeleteChat.
                                Tick(dialog, ids);
                                Field<ContextMenuStrip>(dialog, "MnActions").Items["CmdAct" + check.action].PerformClick();
                            }
                            // The list is read again after each action; a deleted chat is no longer listed.
                            Dialogs.Pump(() => Rows<DataChat>(dialog).Count > 0 && ids.All(id =>
                            {
                                // SingleOrDefault gives null once the chat is deleted, and throws
                                // if an id is listed twice.
                                DataChat chat = Rows<DataChat>(dialog).SingleOrDefault(c => c.id == id);
                                return check.action == ChatAction.DeleteChat ? chat == null : chat != null && check.done(chat, id);
                            }));
                        }
                // Every pin was undone and the acted-on chats were deleted. The one pinned chat
                // left was never acted on, so its pin comes from the seeded data.
                Assert.Equal(new[] { "6281234567890" }, Rows<DataChat>(dialog).Where(c => c.pinned).Select(c => c.id));
            }
            finally
            {
                dialog.Close();
                frm.Stop();
            }
        }

        [Fact]
        public void ContactsAreSearchedByIdAndUpperCasedNameAndFilteredByTheTickedFilters()
        {
            var frm = ClientCallTests.Ready();
            var dialog = new FrmWaContact(frm);
            try
            {
                dialog.Show();
                Dialogs.Pump(() => Rows<DataContact>(dialog).Count > 0);
                // A mixed-case term finds a contact by name, so case plays no part in matching
                // names.
                Assert.Equal(new[] { "6281399990000" }, Search(dialog, "jOKo"));
                // A number prefix finds four contacts by id, in grid order.
                Assert.Equal(new[] { "6281311112222", "6281355556666", "6281377778888", "6281399990000" }, Search(dialog, "62813"));

                // Each Flt handler toggles its filter, and all ticked filters must hold. Business
                // alone keeps one of the four. Business plus Blocked keeps none. Blocked alone
                // keeps one contact, shown with an empty search. Blocked off and MyContact on
                // lists four saved contacts.
                Handler(dialog, "FltBusiness_Click");
                Assert.Equal(new[] { "6281311112222" }, Search(dialog, "62813"));
                Handler(dialog, "FltBlocked_Click");
                Assert.Empty(Search(dialog, "62813"));
                Handler(dialog, "FltBusiness_Click");
                Assert.Equal(new[] { "6281355556666" }, Search(dialog, ""));
                Handler(dialog, "FltBlocked_Click");
                Handler(dialog, "FltMyContact_Click");
                Assert.Equal(new[] { "6281234567890", "6281298765432", "6281399990000", "6281200000000" }, Search(dialog, ""));
            }
            finally
            {
                dialog.Close();
                frm.Stop();
            }
        }

        [Fact]
        public void AMessageComposedForTwoTickedContactsReachesBothChatsWithTheirNames()
        {
            const string Budi = "6281234567890@c.us", Siti = "6281298765432@c.us";
            var frm = ClientCallTests.Ready();
            var dialog = new FrmWaContact(frm);
            try
            {
                dialog.Show();
                Dialogs.Pump(() => Rows<DataContact>(dialog).Count > 0);
                // The marks are taken before anything is sent and are later passed to WaitSent as
                // each chat's starting point.
                int budi = SendTests.Mark(frm, Budi), siti = SendTests.Mark(frm, Siti);
                using (var dialogs = new Dialogs(f =>
                {
                    // The compose dialog gets a template with a {name} placeholder and a blank
                    // line. Every dialog, the warning included, is closed with OK.
                    if (f is FrmSendMsg) f.Controls.Find("TxtMessage", true)[0].Text = "Halo {name},\r\n\r\nada promo hari ini";
                    f.DialogResult = DialogResult.OK;
                }))
                {
                    // Nothing ticked: the code warns and opens no compose dialog.
                    Handler(dialog, "CmdActSendMessage_Click");
                    // With nothing ticked, the warning is the only dialog, and it carries the
                    // app's title.
                    Dialogs.Pump(() => dialogs.Titles.Count == 1);
                    Assert.Equal("ObsaLin Desktop", dialogs.Titles[0]);

                    Tick(dialog, "6281234567890", "6281298765432");
                    Handler(dialog, "CmdActSendMessage_Click");
                    // The compose title names the first ticked contact with its number and counts
                    // the rest. Two ticked contacts give a count of 1.
                    Assert.Equal(CT.Current.SendMsgTo + " Budi Santoso (6281234567890) " + CT.Current.And + " 1 " + CT.Current.Another + " " + CT.Current.Contacts, dialogs.Titles[1]);
                }
                // Each chat receives two messages: the first line with that contact's name in
                // place of {name}, and the last line. The blank line between them is not sent.
                Assert.Equal(new[] { "chat: Halo Budi Santoso,", "chat: ada promo hari ini" }, SendTests.WaitSent(frm, Budi, budi, 2));
                Assert.Equal(new[] { "chat: Halo Siti Rahma,", "chat: ada promo hari ini" }, SendTests.WaitSent(frm, Siti, siti, 2));
            }
            finally
            {
                dialog.Close();
                frm.Stop();
            }
        }

        [Fact]
        public void ContactsExportToAnXlsxUpToTheTrialsHundredRowsAndPastItGetTheTrialAnswer()
        {
            var frm = ClientCallTests.Ready();
            var dialog = new FrmWaContact(frm);
            try
            {
                dialog.Show();
                Dialogs.Pump(() => Rows<DataContact>(dialog).Count > 0);
                // The files already present are noted, so the export is found as the one extra
                // .xlsx.
                var before = Directory.GetFiles(App.PathTemp, "*.xlsx");
                Handler(dialog, "CmdActExport_Click");
                Dialogs.Pump(() => Directory.GetFiles(App.PathTemp, "*.xlsx").Length > before.Length);
                string file = Directory.GetFiles(App.PathTemp, "*.xlsx").Except(before).Single();
                // The first row is read as headers, so the count covers data rows only and must
                // equal the grid's rows.
                var rows = MiniExcel.Query(file, useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
                Assert.Equal(Rows<DataContact>(dialog).Count, rows.Count);
                Assert.Contains(rows, r => (string)r["name"] == "Budi Santoso" && (string)r["id"] == "6281234567890");

                // Adds 101 contacts to the page's store. Whatever the earlier count, the list then
                // holds more than the trial's 100 rows.
                ClientCallTests.Page(frm, "[...Array(101).keys()].forEach(i => window.Store.Contact.add({ id: { server: 'c.us', user: '62877' + i, _serialized: '62877' + i + '@c.us' }, name: 'Pelanggan ' + i, isMyContact: true }))");
                Handler(dialog, "CmdActReload_Click");
                // The wait ends when the count after " : " in the title is the old total plus 101,
                // so the reload has the new contacts.
                Dialogs.Pump(() => Rows<DataContact>(dialog).Count > 0 && dialog.Text.EndsWith(" : " + (rows.Count + 101)));
                // The single dialog shown is answered No. The test checks only that it appears.
                using (var dialogs = new Dialogs(f => f.DialogResult = DialogResult.No))
                {
                    Handler(dialog, "CmdActExport_Click");
                    Dialogs.Pump(() => dialogs.Titles.Count == 1);
                }
                // Still one extra file, so the refused export wrote nothing.
                Assert.Equal(before.Length + 1, Directory.GetFiles(App.PathTemp, "*.xlsx").Length);
            }
            finally
            {
                dialog.Close();
                frm.Stop();
            }
        }
    }
}
