/*
 * Hosts a web messaging client in a form and drives its page through script calls on Driver.
 * SaveChatToMyObsaLin walks the chats the user picked. For each one it reads the chat from the
 * page, builds a Lead, and posts it to the CRM save endpoint, while a status form shows progress.
 * The thin open, drawer and feature wrappers each run one named script and send any failure to
 * ErrorHandler. CreateMenus builds the side tree with page indexes, and Aside_MenuItemClick
 * dispatches on those same indexes. Adding a menu entry therefore needs both the TambahMenu call
 * and a matching switch case.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        /// <summary>
        /// Saves each selected chat as a contact in the chosen list, one save request per chat. The
        /// running insert and update totals are logged after every successful save. When the server
        /// reports a quota or trial limit, the user is offered an upgrade. Any other error asks
        /// whether to go on to the next chat.
        /// </summary>
        public async Task SaveChatToMyObsaLin(List<IdNama> SelectedIds)
        {
            // Set before each stage so that the catch block can report which stage threw, for
            // example "step 7" for a failure inside SaveAsync.
            int Step = 0;
            try
            {
                AddLog($"{BaseConfig.Current.SaveToMyObsaLin}...");
                int TotalInsert = 0;
                int TotalUpdate = 0;
                int Jml = 0;
                Step = 1;

                
                // Without a list id there is nowhere to save, so the method returns before the
                // status form is shown. The finally block still calls HideStatusForm on this path.
                string ListId = await GetObsalinListId();
                if (string.IsNullOrEmpty(ListId))
                {
                    ShowErrorDialog("Please select List.");
                    return;
                }

                Step = 2;
                // The status form's step count equals the number of selected chats, and
                // StatusFormStepIt advances it once per chat.
                ShowStatusForm(SelectedIds.Count(), BaseConfig.Current.SaveToMyObsaLin + "...");

                foreach (var to in SelectedIds)
                {

                    Step = 3;
                    // A new list is built on each pass, so every save call carries exactly one
                    // lead.
                    List<Serenity.Services.SaveRequest<Lead>> request = new List<Serenity.Services.SaveRequest<Lead>>();
                    string ChatId = to.Id;
                    if (!ChatId.Contains("@")) ChatId += "@c.us";

                    Chat chat = await getChatById(ChatId);

                    Step = 4;
                    // Id 0 is sent for every lead. The Insert and Update counts returned in
                    // CustomData show whether the server added a new contact or updated an
                    // existing one.
                    var lead = new Lead { Id = 0, 
                                        ExtId = chat.id._serialized, Name = chat.name, 
                                        Tool = "WhatsApp", 
                                        ListId = ListId, Category = "User", Phone = chat.id.user };
                    Step = 5;
                    Serenity.Services.SaveRequest<Lead> ReqSave = new Serenity.Services.SaveRequest<Lead>()
                    {
                        Entity = lead
                    };
                    request.Add(ReqSave);
                    Step = 6;

                    // Jml counts chats that have been handled, whatever the save outcome, and its
                    // value appears in the progress text.
                    Jml++;
                    SystemEx.Delay(5);
                    SetStatusFormDescription($"{BaseConfig.Current.SaveToMyObsaLin} : {Jml} {BaseConfig.Current.Data}");

                    StatusFormStepIt();


                    Step = 7;
                    var RsSave = await new ApiHelper().SaveAsync<Lead>("Services/Obsalin/Contact/Save", request, true);
                    if (!RsSave.IsError)
                    {
                        Step = 8;
                        dynamic JmlInsert = "0";
                        dynamic JmlUpdate = "0";
                        dynamic JmlStatistik = "0";
                        if (RsSave.CustomData != null)
                        {
                            // Each key is looked up in the returned dictionary. A missing key
                            // gives a default pair whose Value is null, and Convert.ToInt32 turns
                            // null into 0.
                            JmlInsert = ((Dictionary<string, object>)RsSave.CustomData).Where(x => x.Key == "Insert").FirstOrDefault().Value;
                            JmlUpdate = ((Dictionary<string, object>)RsSave.CustomData).Where(x => x.Key == "Update").FirstOrDefault().Value;
                            JmlStatistik = ((Dictionary<string, object>)RsSave.CustomData).Where(x => x.Key == "Statistik").FirstOrDefault().Value;

                            // Totals build up across chats. If the first save returns Insert 1 and
                            // the second returns Update 1, the log reads insert 1, update 0 and
                            // then insert 1, update 1.
                            TotalInsert += Convert.ToInt32(JmlInsert);
                            TotalUpdate += Convert.ToInt32(JmlUpdate);
                        }

                        Step = 9;
                        var Msg = $"{BaseConfig.Current.SaveToMyObsaLin} : {BaseConfig.Current.Insert} {TotalInsert} {BaseConfig.Current.Data}, {BaseConfig.Current.Update} {TotalUpdate} {BaseConfig.Current.Data}";
                        AddLog(Msg);

                    }
                    else
                    {
                        Step = 10;
                        AddLog($"{BaseConfig.Current.SaveToMyObsaLin} : {RsSave.ErrMsg}");
                        // Limit errors are recognised only by these substrings in the server
                        // message.
                        if (RsSave.ErrMsg.Contains("reached limit") || RsSave.ErrMsg.Contains("trial account is expired"))
                        {
                            Step = 11;
                            AddLog($"{BaseConfig.Current.StopBecauseLimit}");

                            Step = 12;
                            bool konfirmasi = ShowAskDialog("ObsaLin Desktop", $"{BaseConfig.Current.DoYouWantUpgrade}");
                            // Accepting opens the pricing page and the loop then moves on to the
                            // next chat. Declining ends the run.
                            if (konfirmasi) Process.Start("https://www.crmvendor.example/pricing/");
                            else return;
                        }

                        else
                        {
                            Step = 13;
                            // Returning here skips the completion dialog. The finally block still
                            // hides the status form.
                            bool IsLanjut = ShowAskDialog($"{BaseConfig.Current.ContinueNextProcess}?", $"SaveChatToMyObsaLin step : {RsSave.ErrMsg}");
                            if (!IsLanjut)
                            {
                                return;
                            }
                        }

                    }

                }


                Step = 14;
                // The {ToolName} placeholder in the localized Completed text is replaced with the
                // SaveToMyObsaLin label.
                string MsgCompleted = $"{BaseConfig.Current.Completed.Replace("{ToolName}", BaseConfig.Current.SaveToMyObsaLin)}";
                ShowSuccessDialog(MsgCompleted);

                Step = 99;

            }
            catch (Exception ex)
            {
                // Exceptions are logged with the last Step value and are not rethrown, so callers
                // never see them.
                AddLog($"SaveChatToMyObsaLin step {Step} : {ex.Message}");
            }
            finally
            {
                HideStatusForm();
            }
        }

        public async Task openChatWindow(string chatId)
        {
            try
            {
                // Runs the page script with the chat id as its only argument. This wrapper and the
                // ones below catch every exception and pass it to ErrorHandler, so awaiting them
                // never throws.
                await Driver.EvaluateFunctionAsync(JsOpenChatWindow, chatId);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"openChatWindow '{chatId}' : " + e.Message);
            }
        }
        public async Task openChatDrawer(string chatId)
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsOpenChatDrawer, chatId);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"openChatDrawer '{chatId}' : " + e.Message);
            }
        }
        public async Task openChatSearch(string chatId)
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsOpenChatSearch, chatId);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"openChatSearch '{chatId}' : " + e.Message);
            }
        }
        public async Task openChatWindowAt(string msgId)
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsOpenChatWindowAt, msgId);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"openChatWindowAt '{msgId}' : " + e.Message);
            }
        }

        public async Task openMessageDrawer(string msgId)
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsOpenMessageDrawer, msgId);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"openMessageDrawer '{msgId}' : " + e.Message);
            }
        }
        public async Task closeRightDrawer()
        {
            try
            {
                await Driver.EvaluateFunctionAsync(JsCloseRightDrawer);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"closeRightDrawer : " + e.Message);
            }
        }

        /// <summary>
        /// Returns whatever the page script yields, or null if the call failed.
        /// </summary>
        public async Task<object> getFeatures()
        {
            object Hasil = null;

            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<object>(JsGetFeatures);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"getFeatures : " + e.Message);
            }
            return Hasil;
        }
        /// <summary>
        /// Returns an empty string when the script call fails, so callers cannot tell a failure
        /// from an empty status.
        /// </summary>
        public async Task<string> checkFeatureStatus(string feature)
        {
            string Hasil = "";
            try
            {
                Hasil = await Driver.EvaluateFunctionAsync<string>(JsCheckFeatureStatus, feature);
            }
            catch (Exception e)
            {
                await ErrorHandler(e, $"checkFeatureStatus '{feature}' : " + e.Message);
            }
            return Hasil;
        }
        public async Task enableFeatures(string[] features)
        {
            try
            {
                // The array is wrapped in object[] so the script receives it as one array
                // argument. Passed on its own, a string[] would be taken as the params array
                // itself and spread into separate arguments.
                await Driver.EvaluateFunctionAsync<string>(JsEnableFeatures, new object[] { features });
            }
            catch (Exception e)
            {
                await ErrorHandler(e, "enableFeatures : " + e.Message);
            }
        }
        public async Task disableFeatures(string[] features)
        {
            try
            {
                await Driver.EvaluateFunctionAsync<string>(JsDisableFeatures, new object[] { features });
            }
            catch (Exception e)
            {
                await ErrorHandler(e, "disableFeatures : " + e.Message);
            }
        }

        /// <summary>
        /// Builds the three top-level groups and their leaf entries. The page index given to each
        /// leaf is the value that Aside_MenuItemClick switches on.
        /// </summary>
        void CreateMenus()
        {
            try
            {
                // Only Manage and Tools are expanded at the end, so the Tests group starts
                // collapsed.
                var menuManage =  Aside.CreateNode($"{BaseConfig.Current.Manage}", 363185, 24, 1);
                                          
                var menuTools =  Aside.CreateNode($"{BaseConfig.Current.Tools}", 363449, 24, 3);
                var menuTest =  Aside.CreateNode($"{BaseConfig.Current.Tests}", 61459, 24, 3);
                
                TambahMenu(menuManage, $"{BaseConfig.Current.Chats}", 101, 361574, "");
                TambahMenu(menuManage, $"{BaseConfig.Current.Contacts}", 102, 362139, "");

                TambahMenu(menuTools, $"{BaseConfig.Current.ReloadPage}", 143, 362193, "");
                // The "Debug" tag is the only non-empty tag among these entries.
                TambahMenu(menuTools, $"{BaseConfig.Current.DebugProcess}", 142, 362972, "Debug");
                TambahMenu(menuTools, $"{BaseConfig.Current.Settings}", 141, 361613, "");
                TambahMenu(menuTools, $"{BaseConfig.Current.ClearCache}", 144, 61880, "");
                TambahMenu(menuTools, $"Number Validator", 145, 61510, "");

                TambahMenu(menuTest, $"{BaseConfig.Current.SendText}", 121, 162002, "");
                TambahMenu(menuTest, $"{BaseConfig.Current.SendImage}", 122, 162002, "");
                TambahMenu(menuTest, $"{BaseConfig.Current.SendDoc}", 123, 162002, "");
                TambahMenu(menuTest, $"{BaseConfig.Current.SendAudio}", 124, 162002, "");
                TambahMenu(menuTest, $"{BaseConfig.Current.SendVideo}", 125, 162002, "");
                TambahMenu(menuTest, $"{BaseConfig.Current.SendSticker}", 126, 162002, "");
                TambahMenu(menuTest, $"{BaseConfig.Current.SendLocation}", 127, 162002, "");
                TambahMenu(menuTest, $"{BaseConfig.Current.SendContact}", 128, 162002, "");
                

                                        
                menuManage.Expand();
                menuTools.Expand();

            }
            catch (Exception ex)
            {
                AddLog("CreateMenus : " + ex.Message, "Error");
            }
        }
        /// <summary>
        /// Creates a child under parent, stores Tag on it and sets its icon symbol at size 24. A
        /// PageIndex of -1 is the default when none is passed.
        /// </summary>
        void TambahMenu(TreeNode parent,string Text,int PageIndex = -1,int Symbol = 0,string Tag = "")
        {
            TreeNode menu = Aside.CreateChildNode(parent, Text, PageIndex);
            menu.Tag = Tag;
            Aside.SetNodeSymbol(menu, Symbol, 24);

        }
        /// <summary>
        /// Runs on the UI thread as an async void handler. Exceptions thrown after an await here
        /// are not caught by this method.
        /// </summary>
        async void Aside_MenuItemClick(TreeNode node, NavMenuItem item, int pageIndex)
        {
            // Until the page is ready, leaf items below 141 and the validator (145) are blocked.
            // Settings, debug, reload and clear cache (141 to 144) still work. For example, 143
            // goes through while 101 shows the warning. Group nodes are never blocked because they
            // have child nodes.
            if (IsWaReady == false && (pageIndex < 141 || pageIndex == 145) && node.Nodes.Count == 0)
            {
                ShowWarningDialog($"{ToolCode} not ready. Please try again after {ToolCode} is ready.");
                return;
            }

            switch (pageIndex)
            {
                case 101: //Chats
                    OpenFormChat();
                    break;
                case 102: //Contact
                    OpenFormContact();
                    break;
                case 103:
                    OpenFormChat();
                    break;
                case 121:
                    Test("Send Text");
                    break;
                case 122:
                    Test("Send Images (Jpg, Png)");
                    break;
                case 123:
                    Test("Send Documents (Pdf, etc)");
                    break;
                case 124:
                    Test("Send Audio (Mp3)");
                    break;
                case 125:
                    Test("Send Video (Mp4)");
                    break;
                case 126:
                    Test("Send Stickers (Webp, Png)");
                    break;
                case 127:
                    Test("Send Location");
                    break;
                case 128:
                    Test("Send Contact");
                    break;
                case 129:
                    Test("Send Buttons");
                    break;
                case 130:
                    Test("Send Lists");
                    break;
                case 131:
                    Test("Send Order");
                    break;
                case 132:
                    Test("Catalog");
                    break;
                case 141:
                    OpenSetting();
                    break;
                case 142:
                    // Flips the debug flag and shows or clears the node's tip text to match its
                    // state.
                    IsDebug = !IsDebug;
                    Aside.SetNodeTipsText(node, IsDebug ? " " : "");
                    break;
                case 143:
                    await ReloadPage();
                    break;
                case 144:
                    bool konfirmasi = ShowAskDialog("Clear cache", "Are sure delete browser cache?");
                    if (konfirmasi)
                    {
                        // The helper's returned URL is used to navigate back. If it is empty, no
                        // success tip is shown and no navigation happens.
                        var CurrentUrl  = await WebView2Helper.ClearCache(Browser.WebView);
                        if (!string.IsNullOrEmpty(CurrentUrl))
                        {
                            UIMessageTip.ShowOk(BaseConfig.Current.Successfully);
                            await Browser.NavigateToAsync(CurrentUrl);
                        }                        
                    }                    
                    break;
                case 145:
                    // The validator dialog is modal and receives Cfg and this form.
                    FrmWaValidator frm = new FrmWaValidator(Cfg,this);
                    frm.ShowDialog();
                    frm.Dispose();
                    break;
                case 133:
                    break;
                case 134:
                    break;
                case 135:
                    break;
                case 136:
                    break;
                case 137:

                    break;
                case 138:
                    break;
                case 139:
                    break;
                case 140:

                    break;
            }
            
        }

        /// <summary>
        /// Disposes the designer's components container before the base class cleanup, and only
        /// when called from Dispose rather than a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
