/*
 * The group members dialog (FrmWaMember) and the number validator (FrmWaValidator, menu 145) with
 * its result dialog, after READY on the WhatsApp Web stand-in's seeded account, each job through
 * the dialogs' own handlers: the members with their contacts, search and filters, ticking and
 * sending, opening a chat, adding to a list, export; typed, listed and imported numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    /// <summary>
    /// Each test drives the dialogs through their private handlers and fields with the DialogTests
    /// helpers, so no clicks or key presses are simulated, and the WhatsApp window is always
    /// stopped in a finally block even when an assertion throws.
    /// </summary>
    public class MemberValidatorTests
    {
        private const string Me = "6281200000001", Budi = "6281234567890", Siti = "6281298765432", Toko = "6281311112222";
        private const string Spam = "6281355556666", Andi = "6281377778888", Joko = "6281399990000";
        private const string Team = "120363000000000001@g.us", Unregistered = "6289999999999";
        /// <summary>
        /// Non-public instance flags, used by Message to read a private field of the message box
        /// form.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static List<GroupParticipant> People(params string[] numbers) =>
            numbers.Select(n => new GroupParticipant { id = new IdWa { server = "c.us", user = n, _serialized = n + "@c.us" } }).ToList();

        /// <summary>Shows the members dialog and waits until TimerExtract has filled the contacts.</summary>
        private static FrmWaMember Members(FrmWhatsApp frm, List<GroupParticipant> participants)
        {
            // Shown modelessly, so the test thread keeps control and can pump the message loop
            // while the dialog works.
            var dlg = new FrmWaMember(frm, participants);
            dlg.Show();
            // All three conditions must hold, so the grid is read only after extraction has
            // stopped and the progress bar is hidden; after 60 seconds Pump throws
            // TimeoutException.
            Dialogs.Pump(() => DialogTests.Field<List<DataGroupMember>>(dlg, "members") != null && !DialogTests.Field<Timer>(dlg, "TimerExtract").Enabled
                && !DialogTests.Field<UIProcessBar>(dlg, "Progress2").Visible, 60000);
            return dlg;
        }

        /// <summary>
        /// Runs job in a READY window on the members dialog of the people, or else of the group Tim
        /// Penjualan.
        /// </summary>
        private static void InMembers(Action<FrmWhatsApp, FrmWaMember> job, List<GroupParticipant> people = null)
        {
            // If job throws, Close is skipped, but frm.Stop still runs in the finally block.
            var frm = ClientCallTests.Ready();
            try
            {
                // With no people given, the participants are read from the Team group, awaited
                // while the message loop runs.
                var dlg = Members(frm, people ?? Dialogs.Await(frm.getGroupChatById(Team)).getParticipants());
                job(frm, dlg);
                dlg.Close();
            }
            finally { frm.Stop(); }
        }

        /// <summary>
        /// The rows as the grid shows them now, in display order, so every filter or search result
        /// can be read back.
        /// </summary>
        private static List<DataGridViewRow> Rows(Form dlg) => DialogTests.Field<UIDataGridView>(dlg, "Grid1").Rows.Cast<DataGridViewRow>().ToList();

        /// <summary>
        /// Order matters: the assertions compare whole sequences, not sets.
        /// </summary>
        private static List<string> Shown(FrmWaMember dlg) => Rows(dlg).Select(r => (string)r.Cells["cId"].Value).ToList();

        /// <summary>
        /// The text alone does not filter; CmdCari_Click applies it, so the text is set first and
        /// then the handler runs.
        /// </summary>
        private static void Search(FrmWaMember dlg, string text)
        {
            DialogTests.Field<UITextBox>(dlg, "TxtCari").Text = text;
            DialogTests.Handler(dlg, "CmdCari_Click");
        }

        /// <summary>
        /// Skipping the first mark entries, where mark is the DataLog count taken before an action,
        /// means only lines logged after that action can match.
        /// </summary>
        private static bool LoggedSince(FrmWhatsApp frm, int mark, string text) => frm.DataLog.ToList().Skip(mark).Any(l => l.Message.Contains(text));

        /// <summary>The text of a message box (Mono's MessageBox form).</summary>
        private static string Message(Form box) => (string)box.GetType().GetField("msgbox_text", Private).GetValue(box);

        /// <summary>
        /// A depth-first walk that yields each control before its own children and includes every
        /// descendant of parent, but not parent itself.
        /// </summary>
        private static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        [Fact]
        public void MembersShowTheirContactsAndTheAdminFiltersKeepTheAdmins()
        {
            InMembers((frm, dlg) =>
            {
                // The Team group's members, in the order the grid lists them; the second row is
                // the one checked below.
                Assert.Equal(new[] { Me, Budi, Siti }, Shown(dlg));
                var budi = Rows(dlg)[1];
                Assert.Equal("Budi Santoso", budi.Cells["cName"].Value);
                Assert.True((bool)budi.Cells["cIsMyContact"].Value);
                Assert.True((bool)budi.Cells["cIsAdmin"].Value);

                // Each filter handler narrows the rows further: two admins remain, then one super
                // admin, and the dialog title carries the shown count.
                DialogTests.Handler(dlg, "FltAdmin_Click");
                Assert.Equal(new[] { Me, Budi }, Shown(dlg));
                DialogTests.Handler(dlg, "FltSuperAdmin_Click");
                Assert.Equal(new[] { Me }, Shown(dlg));
                Assert.Equal(CT.Current.GroupMembers + " : 1", dlg.Text);
            });
        }

        [Fact]
        public void SearchMatchesTheIdOrTheUpperCasedNameAndFiltersKeepMembersWithEveryTickedFlag()
        {
            InMembers((frm, dlg) =>
            {
                // A lower-case query still finds a member by name; "1311" matches inside an id,
                // and "62813" matches the four ids that share that prefix.
                Search(dlg, "siti");
                Assert.Equal(new[] { Siti }, Shown(dlg));
                Search(dlg, "1311");
                Assert.Equal(new[] { Toko }, Shown(dlg));
                Search(dlg, "62813");
                Assert.Equal(new[] { Toko, Spam, Andi, Joko }, Shown(dlg));

                // Filters work together with the current search: of the four "62813" matches, only
                // Joko is a contact.
                DialogTests.Handler(dlg, "FltMyContact_Click");
                Assert.Equal(new[] { Joko }, Shown(dlg));
                Search(dlg, "");
                Assert.Equal(new[] { Budi, Siti, Joko }, Shown(dlg));
                // Adding Business while MyContact is still ticked leaves nothing, because a member
                // must have every ticked flag; clicking MyContact again unticks it and leaves
                // Toko.
                DialogTests.Handler(dlg, "FltBusiness_Click");
                Assert.Empty(Shown(dlg));
                DialogTests.Handler(dlg, "FltMyContact_Click");
                Assert.Equal(new[] { Toko }, Shown(dlg));
                DialogTests.Handler(dlg, "FltBusiness_Click");
                DialogTests.Handler(dlg, "FltBlocked_Click");
                Assert.Equal(new[] { Spam }, Shown(dlg));
            }, People(Budi, Siti, Toko, Spam, Andi, Joko));
        }

        [Fact]
        public void AMessageForTheTickedMembersReachesEachWithItsName()
        {
            InMembers((frm, dlg) =>
            {
                // SelectAll sets Chk on every entry of datas; DeselectAll then clears them, so the
                // send below runs with nothing ticked.
                DialogTests.Handler(dlg, "CmdActSelectAll_Click");
                Assert.All(DialogTests.Field<List<DataGroupMember>>(dlg, "datas"), d => Assert.True(d.Chk));
                DialogTests.Handler(dlg, "CmdActDeselectAll_Click");
                using (var dialogs = new Dialogs(f => f.DialogResult = DialogResult.OK))
                {
                    // With no member ticked, only one box titled "ObsaLin Desktop" opens, and no
                    // compose dialog appears.
                    DialogTests.Handler(dlg, "CmdActSendMessage_Click");
                    Assert.Equal(new[] { "ObsaLin Desktop" }, dialogs.Titles);
                }

                DialogTests.Tick(dlg, Budi, Siti);
                // Marks record each chat's sent count before sending, so WaitSent counts only the
                // new messages.
                int budi = SendTests.Mark(frm, Budi + "@c.us"), siti = SendTests.Mark(frm, Siti + "@c.us");
                using (new Dialogs(f =>
                {
                    // {name} is replaced per member by the contact's name, and the blank line
                    // splits the text into two messages, as the expected "Halo …" and "Salam"
                    // pairs show.
                    f.Controls.Find("TxtMessage", true)[0].Text = "Halo {name}\r\n\r\nSalam";
                    f.DialogResult = DialogResult.OK;
                }))
                    DialogTests.Handler(dlg, "CmdActSendMessage_Click");

                Assert.Equal(new[] { "chat: Halo Budi Santoso", "chat: Salam" }, SendTests.WaitSent(frm, Budi + "@c.us", budi, 2));
                Assert.Equal(new[] { "chat: Halo Siti Rahma", "chat: Salam" }, SendTests.WaitSent(frm, Siti + "@c.us", siti, 2));
            });
        }

        [Fact]
        public void DoubleClickingAMemberOpensItsChat()
        {
            InMembers((frm, dlg) =>
            {
                // Row index 2 is the third shown member, Siti; the test passes once the page's
                // current chat becomes Siti's chat id.
                DialogTests.Handler(dlg, "Grid1_CellDoubleClick", new DataGridViewCellEventArgs(3, 2));
                Dialogs.Pump(() => (string)ClientCallTests.Page(frm, "window.Store.Cmd.chat") == Siti + "@c.us");
            });
        }

        [Fact]
        public void AddToListCountsNewMembersAsInsertsAndTheSameAgainAsUpdates()
        {
            InMembers((frm, dlg) =>
            {
                using (var dialogs = new Dialogs(f => f.DialogResult = DialogResult.OK))
                {
                    // With nothing ticked, only the "ObsaLin Desktop" box appears.
                    DialogTests.Handler(dlg, "CmdAddToList_Click");
                    Assert.Equal(new[] { "ObsaLin Desktop" }, dialogs.Titles);
                }

                DialogTests.Tick(dlg, Budi, Siti);
                // Earlier runs may already have saved these two numbers to list "1", so known is
                // counted first and the expected totals follow from it: for example, known 0 gives
                // "Insert 2 data, Update 0 data", and known 2 gives "Insert 0 data, Update 2
                // data".
                int known = Dialogs.Await(new Api().GetListLink("1")).Data.Count(l => l.IdExt == Budi + "@c.us" || l.IdExt == Siti + "@c.us");
                // Takes the expected totals text, answers the dialogs, waits until that text is
                // logged after the mark, and returns the mark for further checks.
                Func<string, int> save = total =>
                {
                    int mark = frm.DataLog.Count;
                    using (new Dialogs(f =>
                    {
                        // Only the dialog titled AddToList has its single combo box set, to the
                        // first list; every other dialog is just confirmed.
                        if (f.Text == CT.Current.AddToList) f.Controls.OfType<ComboBox>().Single().SelectedIndex = 0;
                        f.DialogResult = DialogResult.OK;
                    }))
                    {
                        DialogTests.Handler(dlg, "CmdAddToList_Click");
                        Dialogs.Pump(() => LoggedSince(frm, mark, "Save to ObsaLin : " + total));
                    }
                    return mark;
                };
                save($"Insert {2 - known} data, Update {known} data");
                // Both numbers now exist in the list, so the second save must count two updates.
                int again = save("Insert 0 data, Update 2 data");
                Assert.True(LoggedSince(frm, again, "Save to ObsaLin : Insert 0 data, Update 1 data"));
                var links = Dialogs.Await(new Api().GetListLink("1")).Data;
                // The saved link takes its name from the member's contact.
                Assert.Equal("Budi Santoso", links.Single(l => l.IdExt == Budi + "@c.us").Name);
            });
        }

        [Fact]
        public void ExportWritesUpToAHundredRowsAndTheTrialAccountRefusesMore()
        {
            InMembers((frm, dlg) =>
            {
                Func<string[]> files = () => Directory.GetFiles(App.PathTemp, "DataGroupMemberExport-*.xlsx");
                // Old exports are deleted first, so exactly one matching file identifies this
                // export.
                foreach (string old in files()) File.Delete(old);
                DialogTests.Handler(dlg, "CmdActExport_Click");
                Dialogs.Pump(() => files().Length == 1);
                // Reads the sheet with its first row as headers, so each row becomes a dictionary
                // keyed by column name.
                var rows = MiniExcelLibs.MiniExcel.Query(files()[0], useHeaderRow: true).Cast<IDictionary<string, object>>().ToList();
                Assert.Equal(new[] { Me, Budi, Siti }, rows.Select(r => (string)r["id"]));
                Assert.Equal("Siti Rahma", rows[2]["name"]);

                File.Delete(files()[0]);
                // 101 members, numbered 6281000000000 through 6281000000100, which is one more
                // than the trial limit of 100 named in the message.
                var many = Members(frm, People(Enumerable.Range(0, 101).Select(i => (6281000000000L + i).ToString()).ToArray()));
                string answer = null;
                // The box is answered with No, and its text is kept for the assertion below.
                using (var dialogs = new Dialogs(f => { answer = Message(f); f.DialogResult = DialogResult.No; }))
                {
                    DialogTests.Handler(many, "CmdActExport_Click");
                    Dialogs.Pump(() => dialogs.Titles.Count > 0);
                    Assert.Equal(new[] { "ObsaLin Desktop" }, dialogs.Titles);
                }
                Assert.Equal("You have reached the limit. Your level is trial, the maximum export is 100 data.", answer);
                // After the refusal, no export file is written.
                Assert.Empty(files());
                // This second dialog is closed here; InMembers closes the first one.
                many.Close();
            });
        }

        /// <summary>Runs the validator of menu 145 as set by prepare and returns the result dialog's rows.</summary>
        private static List<string> Validate(FrmWhatsApp frm, Action<FrmWaValidator> prepare)
        {
            var rows = new List<string>();
            FrmWaValidator validator = null;
            using (new Dialogs(f =>
            {
                // The validator is expected to open before its result dialog, which uses
                // validator; prepare fills the inputs before OK is clicked.
                if (f is FrmWaValidator v)
                {
                    validator = v;
                    prepare(v);
                    ((Button)v.Controls.Find("btnOK", true)[0]).PerformClick();
                }
                else if (f is FrmWaValidatorResult)
                {
                    // Each result row becomes "Name Number Valid", for example "6281234567890
                    // 6281234567890 True".
                    rows.AddRange(Rows(f).Select(r => $"{r.Cells["Name"].Value} {r.Cells["Number"].Value} {r.Cells["Valid"].Value}"));
                    f.DialogResult = DialogResult.OK;
                    // Closing the validator as well means no modal dialog stays open after
                    // Validate returns.
                    validator.DialogResult = DialogResult.Cancel;
                }
            }))
                BrowserTests.Click(frm, 145);
            return rows;
        }

        [Fact]
        public void TypedNumbersAreCheckedOneByOneAndShownValidOrNot()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                var rows = Validate(frm, v =>
                {
                    // Index 1 is the choice under which the typed lines of inputNoHp are read, as
                    // the rows asserted below show.
                    DialogTests.Field<UIRadioButtonGroup>(v, "uiRadioButtonGroup1").SelectedIndex = 1;
                    DialogTests.Field<UIRichTextBox>(v, "inputNoHp").Text = $"{Budi}\n{Unregistered}\n{Joko}";
                });
                // Typed numbers have no name, so the number is shown in the name column too, and
                // each number's validity is given in input order.
                Assert.Equal(new[] { $"{Budi} {Budi} True", $"{Unregistered} {Unregistered} False", $"{Joko} {Joko} True" }, rows);
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void TheCheckedSavedListsNumbersAreCheckedByName()
        {
            var frm = ClientCallTests.Ready();
            try
            {
                // The expected rows are the links of lists "1" and "2" with ChId 1, in that order.
                var links = new[] { "1", "2" }.SelectMany(id => Dialogs.Await(new Api().GetListLink(id)).Data.Where(l => l.ChId == 1)).ToList();
                // A number counts as registered when the page's contact store holds its "@c.us"
                // id.
                Func<string, bool> registered = id => (bool)ClientCallTests.Page(frm, $"!!window.Store.Contact.get('{id.Replace("@c.us", "")}@c.us')");
                var rows = Validate(frm, v =>
                {
                    var lists = DialogTests.Field<UIComboTreeView>(v, "SaveToList");
                    // The list tree fills asynchronously, so the test waits for nodes before it
                    // ticks them.
                    Dialogs.Pump(() => lists.Nodes.Count > 0);
                    lists.Nodes["1"].Checked = lists.Nodes["2"].Checked = true;
                });
                Assert.Equal(links.Select(l => $"{l.Name} {l.IdExt} {registered(l.IdExt)}"), rows);
                // At least one saved number must come out invalid, so the result is not all True.
                Assert.Contains("Andi Wijaya 6283333333333 False", rows);
            }
            finally { frm.Stop(); }
        }

        [Fact]
        public void ImportedNumbersAreFixedToTheCountryCode()
        {
            // No READY session is needed here: import and fix work on the validator alone, so the
            // window is only constructed.
            App.Load();
            var frm = new FrmWhatsApp(new Account { Id = "1", Code = "WA", Name = "Test #1" }, new FrmMain());
            // A unique name, so parallel or repeated runs do not share the file.
            string file = Path.Combine(Path.GetTempPath(), "numbers-" + Guid.NewGuid().ToString("N") + ".txt");
            // Two numbers in different formats, with a blank line between them; after the fix,
            // "+62 812-3456-7890" becomes 6281234567890 and "0812 9876 5432" becomes
            // 6281298765432.
            File.WriteAllText(file, "+62 812-3456-7890\n\n0812 9876 5432\n");
            // Mono's file dialog falls back to the desktop folder and refuses to open a file while
            // that folder does not exist.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            var v = new FrmWaValidator(frm.Cfg, frm);
            try
            {
                using (new Dialogs(f =>
                {
                    // In the file dialog, the DropDown-style combo box is the file name box; the
                    // Open button's text may contain an "&" mnemonic.
                    All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                }))
                    DialogTests.Handler(v, "btnImport_Click");
                var input = DialogTests.Field<UIRichTextBox>(v, "inputNoHp");
                // The imported text keeps the blank line, so only non-empty lines are counted.
                Assert.Equal(2, input.Lines.Count(l => l != ""));
                DialogTests.Handler(v, "btnFixNumber_Click");
                // After the fix, the lines are exactly the two numbers, and the blank line is
                // gone.
                Assert.Equal(new[] { Budi, Siti }, input.Lines);
            }
            finally
            {
                // The validator was never shown, so it is disposed here.
                v.Dispose();
                File.Delete(file);
            }
        }
    }
}
