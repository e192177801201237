/*
 * The CRM server's jobs through the account window, against the stand-in server that the test
 * command starts: plugin settings, script assets, list choice, saves and the subscription check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
    public class CrmTests
    {
        /// <summary>
        /// Calls App.Load before building each window, and the server-down test calls it again for
        /// the same purpose. The account Id keys the settings saved on the server: with Code "WA"
        /// and id 42, the key is "WA-42", the entry the first test waits for.
        /// </summary>
        private static FrmWhatsApp NewWindow(string id)
        {
            App.Load();
            return new FrmWhatsApp(new Account { Id = id, Code = "WA", Name = "Test #" + id }, new FrmMain());
        }

        /// <summary>
        /// The tick count of the current time gives each run a fresh account or external id.
        /// Records saved by an earlier run are then not met again, so the first test can assert
        /// that its setting starts off.
        /// </summary>
        private static string Unique() => DateTime.Now.Ticks.ToString();

        /// <summary>
        /// Matches a substring in any log entry's Message, so order and repeats do not matter.
        /// </summary>
        private static bool Logged(FrmWhatsApp frm, string text) => frm.DataLog.Any(l => l.Message.Contains(text));

        /// <summary>
        /// Find searches child controls recursively. On a wrong name, [0] on the empty result
        /// throws IndexOutOfRangeException instead of failing an assert.
        /// </summary>
        private static void Press(Form form, string button) => ((Button)form.Controls.Find(button, true)[0]).PerformClick();

        /// <summary>Picks the entry at index in the list dialog (none with -1) and presses OK.</summary>
        private static void Pick(Form form, int index)
        {
            // Single() needs exactly one ComboBox in the dialog. Setting DialogResult on a modal
            // form closes it with that result without clicking any button.
            form.Controls.OfType<ComboBox>().Single().SelectedIndex = index;
            form.DialogResult = DialogResult.OK;
        }

        [Fact]
        public void SettingsAreSavedOnTheServerAndTakenAtTheNextStart()
        {
            string id = Unique();
            var frm = NewWindow(id);
            // A fresh id has nothing saved yet, so a true value after the restart can only come
            // from this save.
            Assert.False(frm.Cfg.IsSendAudioAsVoice);
            using (new Dialogs(f =>
            {
                ((CheckBox)f.Controls.Find("ChkIsSendAudioAsVoice", true)[0]).Checked = true;
                Press(f, "btnOK");
            }))
            {
                frm.OpenSetting();
                // Pluginsettings gains the "WA-" plus id entry only once the save reaches the
                // server, which ends the wait.
                Dialogs.Pump(() => App.Pluginsettings.Any(p => p.Kd == "WA-" + id));
            }

            // A second window for the same id stands for the next start, so its Cfg must be built
            // from the saved settings.
            var restarted = NewWindow(id);
            Assert.True(restarted.Cfg.IsSendAudioAsVoice);
            var reopened = new FrmWaSetting(restarted.Cfg, restarted);
            reopened.Render();
            Assert.True(((CheckBox)reopened.Controls.Find("ChkIsSendAudioAsVoice", true)[0]).Checked);
            // The test never touches ChkIsLoadImage, so its checked state has to survive the save
            // and the reload along with the changed box.
            Assert.True(((CheckBox)reopened.Controls.Find("ChkIsLoadImage", true)[0]).Checked);
        }

        [Fact]
        public void GetJsFillsTheScriptsFromTheServerOncePerRun()
        {
            var frm = NewWindow("1");
            // Clearing LstCache forces a fetch; the second half shows that GetJs reuses the cached
            // asset entry.
            App.LstCache.Clear();
            frm.GetJs();
            // JsQrCode starts as an empty string, so a non-empty value marks the fetch as done.
            Dialogs.Pump(() => frm.JsQrCode != "");
            string file = Path.Combine(Dialogs.Root(), "stubs", "server", "assets", "WhatsApp", "JsQrCode.js");
            Assert.Equal(File.ReadAllText(file), frm.JsQrCode);

            // The second GetJs is not pumped, so its scripts are already set when the call
            // returns. Assert.Same then proves it read the cached entry rather than fetching and
            // replacing it.
            object cached = App.LstCache["AssetWhatsApp"];
            var second = NewWindow("1");
            second.GetJs();
            Assert.Equal(frm.JsQrCode, second.JsQrCode);
            Assert.Same(cached, App.LstCache["AssetWhatsApp"]);
        }

        [Fact]
        public void GetJsWithTheServerDownLogsTheFailureAndWarns()
        {
            var frm = NewWindow("1");
            App.LstCache.Clear();
            // Points BaseUrl at an address the test expects to fail the asset request.
            App.Cfg.BaseUrl = "http://127.0.0.1:9/";
            try
            {
                // Every dialog shown is closed with OK and its title recorded, so exactly one
                // warning is expected.
                using (var dialogs = new Dialogs(f => f.DialogResult = DialogResult.OK))
                {
                    frm.GetJs();
                    Dialogs.Pump(() => dialogs.Titles.Count > 0);
                    Assert.Equal(new[] { "Warning" }, dialogs.Titles);
                    Assert.True(Logged(frm, "GetJs step 3 : Load assets script from TelleRex server is failed."));
                    Assert.Equal("", frm.JsQrCode);

                    // The failure is not kept: with the server back the next call loads the scripts.
                    App.Load();
                    frm.GetJs();
                    // The wait ends on loaded scripts or on a second dialog. Assert.Single then
                    // rules out a second warning, so the retry succeeded.
                    Dialogs.Pump(() => frm.JsQrCode != "" || dialogs.Titles.Count > 1);
                    Assert.Single(dialogs.Titles);
                }
            }
            finally
            {
                // Runs even when an assert throws, so the cleared cache and reloaded App keep the
                // changed BaseUrl out of later tests.
                App.LstCache.Clear();
                App.Load();
            }
        }

        [Fact]
        public void GetLocalFileKeepsEachDownloadInItsOwnFileAndReusesIt()
        {
            var frm = NewWindow("1");
            string url = App.Cfg.BaseUrl + "file/katalog.jpg";
            // The three URLs name the same server file: as given, through localhost, and with a
            // query string. Each gets its own local file. The query is kept out of the extension,
            // so the third still ends in ".jpg" and holds the same bytes.
            string first = frm.GetLocalFile(url), second = frm.GetLocalFile(url.Replace("127.0.0.1", "localhost")), third = frm.GetLocalFile(url + "?ukuran=2");
            Assert.Equal(3, new[] { first, second, third }.Distinct().Count());
            Assert.Equal(".jpg", Path.GetExtension(third));
            Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(third));
            // Asking for the first URL again returns the first path, so a download is reused per
            // full URL.
            Assert.Equal(first, frm.GetLocalFile(url));
        }

        [Fact]
        public void GetObsalinListIdReturnsTheChosenListAndWarnsWithoutAChoice()
        {
            var frm = NewWindow("1");
            // Index 1 picks the second list, whose id comes back as "2".
            using (new Dialogs(f => Pick(f, 1)))
                Assert.Equal("2", Dialogs.Await(frm.GetObsalinListId()));

            // Index -1 leaves the list unchosen. The call then warns, closed here with OK, and
            // returns an empty string.
            using (var dialogs = new Dialogs(f => { if (f.Text == CT.Current.AddToList) Pick(f, -1); else f.DialogResult = DialogResult.OK; }))
            {
                Assert.Equal("", Dialogs.Await(frm.GetObsalinListId()));
                Assert.Equal(new[] { CT.Current.AddToList, "Warning" }, dialogs.Titles);
            }
        }

        [Fact]
        public void SaveUserToMyObsaLinInsertsThenUpdatesAndLogsTheTotals()
        {
            var frm = NewWindow("1");
            string ext = Unique();
            // Both entries share one external id. The first is inserted, the second finds it and
            // updates the name, which gives the two log totals and the final name.
            var people = new List<IdNama> { new IdNama { Id = ext, Nama = "Rina" }, new IdNama { Id = ext, Nama = "Rina Putri" } };
            using (var dialogs = new Dialogs(f => { if (f.Text == CT.Current.AddToList) Pick(f, 0); else f.DialogResult = DialogResult.OK; }))
                Dialogs.Await(frm.SaveUserToMyObsaLin(people));

            Assert.True(Logged(frm, "Save to ObsaLin : Insert 1 data, Update 0 data"));
            Assert.True(Logged(frm, "Save to ObsaLin : Insert 1 data, Update 1 data"));
            // Reads list "1" back, the list that Pick(f, 0) chose.
            var members = Dialogs.Await(new Api().GetListLink("1")).Data;
            Assert.Equal("Rina Putri", members.Single(m => m.IdExt == ext).Name);
        }

        [Fact]
        public void AnErrorAnswerAsksWhetherToContinue()
        {
            var frm = NewWindow("1");
            // Every question after the list choice is answered No. An empty Id makes the server
            // reply with an error, which raises the continue question.
            using (var dialogs = new Dialogs(f => { if (f.Text == CT.Current.AddToList) Pick(f, 0); else f.DialogResult = DialogResult.No; }))
            {
                Dialogs.Await(frm.SaveUserToMyObsaLin(new List<IdNama> { new IdNama { Id = "", Nama = "No number" } }));
                Assert.Equal(new[] { CT.Current.AddToList, CT.Current.ContinueNextProcess + "?" }, dialogs.Titles);
            }
            Assert.True(Logged(frm, "ExtId is required."));

            using (var dialogs = new Dialogs(f => f.DialogResult = DialogResult.No))
            {
                // The first product succeeds and the second fails on its empty name. Answering No
                // to the one question stops the loop, so the third product is never sent.
                Dialogs.Await(frm.SaveCatalogToTelleRex(new List<Catalogs>
                {
                    new Catalogs { Id = "P1", Name = "Batik shirt", PriceAmount1000 = 150000000, CatalogWid = "6281234567890@c.us" },
                    new Catalogs { Id = "P2", Name = "", CatalogWid = "6281234567890@c.us" },
                    new Catalogs { Id = "P3", Name = "Sarong", CatalogWid = "6281234567890@c.us" },
                }));
                Assert.Equal(new[] { CT.Current.ContinueNextProcess + "?" }, dialogs.Titles);
            }
            Assert.True(Logged(frm, "Success insert product Batik shirt"));
            Assert.True(Logged(frm, "ProductName is required."));
            Assert.False(Logged(frm, "Success insert product Sarong"));
        }

        [Fact]
        public void TheTrialAccountMayExportAHundredRowsAndNoMore()
        {
            // 100 rows pass and 101 are refused, so the trial limit includes 100 itself.
            Assert.False(Dialogs.Await(new Api().GetBerlangganan("Channel", 1, 100)).IsError);
            var refused = Dialogs.Await(new Api().GetBerlangganan("Channel", 1, 101));
            Assert.True(refused.IsError);
            Assert.Equal("you have reached the limit. Your level is trial, the maximum export is 100 data", refused.ErrMsg);
        }
    }
}
