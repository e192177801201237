/*
 * Fetches lists from the backend and has the operator pick one in a select dialog, returning the
 * chosen id as a string, and shuts down the form's timers, log, inbox and outbox workers and
 * browser session. The two methods are independent and share only the form's dialogs and logging.
 */
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        public async Task<string> GetObsalinListId()
        {
            var Id = "";
            // Records how far the method got, from 1 to 4, so logged errors show the failing
            // stage.
            int step = 0;
            try
            {
                step = 1;
                var list = new List<ComboboxItem>();

                var getList = await new Api().GetList("", 0, 1000, true);
                if (!getList.IsError)
                {
                    step = 2;
                    foreach (var item in getList.Data)
                    {
                        var cbItem = new ComboboxItem(item.Id.ToString(), item.Nm);
                        list.Add(cbItem);
                    }

                    step = 3;
                    var ix = -1;
                    // ix starts at -1 and is set through ref; an id is returned only when the
                    // dialog reports true and ix is a valid index.
                    if (UISelectDialog.ShowSelectDialog(this, ref ix, list, BaseConfig<CT>.Current.AddToList, BaseConfig<CT>.Current.SelectTarget))
                    {
                        if (ix > -1)
                        {
                            step = 4;
                            Id = (string)list[ix].Value;
                            return Id;
                        }
                        // A confirmed dialog with no selection warns and falls through to return
                        // the empty string.
                        ShowWarningDialog(BaseConfig<CT>.Current.SelectTarget);
                    }
                }
                else
                {
                    AddLog(string.Format("GetObsalinListId step {0} : {1}", step, getList.ErrMsg), "Error");
                }
            }
            catch (Exception ex)
            {
                AddLog(string.Format("GetObsalinListId step {0} : {1}", step, ex.Message), "Error");
            }
            // The empty string is returned on cancel, no selection, API error or exception.
            return Id;
        }

        /// <summary>
        /// async void cannot be awaited, so Stop can return before disposal finishes; each
        /// DisposeAsync is awaited before the browser goes.
        /// </summary>
        public async void Stop()
        {
            this.IsStopped = true;
            this.TimerAntrian.Stop();
            this.TimerSendMessage.Stop();
            // Null-conditional calls let Stop run when these workers were never created.
            this.Log?.Stop();
            this.Inbox?.Stop();
            this.Outbox?.Stop();
            if (Driver != null)
                await Driver.DisposeAsync();

            if (this.Browser != null)
            {
                if (this.Browser.DevToolsContext != null)
                    await this.Browser.DevToolsContext.DisposeAsync();

                this.Browser.DisposeBrowser();
            }
        }
    }
}
