/*
 * Publishes a failed chat send to a RabbitMQ web queue as a campaign result, and saves selected
 * chat contacts as leads one at a time through the web API. RabbitAccountFailed opens a connection
 * and channel once and reuses them, declares the queue, and builds a RabbitMsg that wraps a Campaign, a CampaignResult
 * and an empty CampaignContact. It then publishes that message as UTF-8 JSON. SaveUserToMyObsaLin
 * reads the target list id, then for each selected id resolves the chat contact, saves it as a
 * Lead, and keeps running insert/update totals. Both methods track a Step number so any caught
 * exception is logged with the stage where it happened.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using Serenity.Services;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Obsalin
{
    public partial class FrmWhatsApp : FrmWithCallBack
    {
        #region Rabbit
        /// <summary>
        /// Builds and publishes a campaign record describing one failed send; nothing is returned
        /// and every exception is logged rather than rethrown.
        /// </summary>
        public async Task RabbitAccountFailed(string to, dynamic message, Account account, long idPesan, string ErrorMsg)
        {
            // Step is raised before each stage so the log entry in either catch names the stage
            // that threw, for example "step 3" when the channel could not be created.
            int Step = 0;
            try
            {
                Step = 1;
                //Publish
                var factory = new ConnectionFactory()
                {
                    HostName = App.Cfg.Rabbit_HostName,
                    Port = App.Rabbit_Port,
                    UserName = App.Rabbit_UserName,
                    Password = App.Rabbit_Password,
                    VirtualHost = "/"
                };
                Step = 2;
                // The connection and channel are kept in the shared _connection and _channel
                // fields and opened again only when there is none or it was lost.
                if (_channel == null || !_channel.IsOpen)
                {
                    _connection = factory.CreateConnection();

                    Step = 3;
                    _channel = _connection.CreateModel();
                }

                Step = 4;
                // The queue gets an x-message-ttl argument; RabbitMQ rejects a declaration whose
                // arguments differ from an existing queue of the same name, so this value must
                // match across every declaration of the queue.
                var queueArgs = new Dictionary<string, object>();
                queueArgs.Add("x-message-ttl", App.RabbitExpired);
                // The queue name is the web queue name, a hyphen and the configured domain, and it
                // must equal the routing key used in BasicPublish below.
                _channel.QueueDeclare(App.Queue_Web + '-' + App.Cfg.Rabbit_Domain,
                    durable: true,
                    exclusive: false,
                    autoDelete: false, 
                    queueArgs);

                Step = 5;
                RabbitMsg rabbitMsg = new RabbitMsg();
                Campaign Data = new Campaign();
                CampaignResult Detail = new CampaignResult();
                CampaignContact Contact = new CampaignContact();
                dynamic grp = null;
                string desGrp = "";
                // A failure inside this block is logged and execution still reaches the publish,
                // so the message goes out with only the fields assigned before the failure.
                try
                {
                    // Addresses ending with the group suffix are looked up as group chats, and the
                    // group's metadata is read for a description when that key is present.
                    if (to.Contains("@g.us"))
                    {
                        grp = await getGroupChatNewById(to);
                        JObject gmd = grp.groupMetadata;
                        if (gmd.ContainsKey("desc"))
                            desGrp = grp.groupMetadata.desc;
                    }

                    Step = 6;
                    Data.Id = idPesan;
                    Data.Name = null;
                    if (grp != null)
                    {
                        Dictionary<string, dynamic> grpDt = new Dictionary<string, dynamic>();
                        grpDt.Add("Author", null);
                        grpDt.Add("Desc", null);
                        // For group chats, Desc carries a fixed prefix followed by a JSON object
                        // whose Author and Desc entries are both null.
                        Data.Desc = "grup[-|<=GrupWA=>|-]" + JsonConvert.SerializeObject(grpDt);
                    }
                    else
                    {
                        Data.Desc = null;
                    }
                    
                    Data.Status = 0;
                    // Start and End are set to the same current UTC time, so the record spans no
                    // time.
                    Data.Start = DateTime.Now.ToUniversalTime();
                    Data.End = DateTime.Now.ToUniversalTime();
                    Data.ChannelId = 1;
                    Data.ChannelNm = "WhatsApp";
                    Data.AccountIds = "0";
                    Data.ListIds = "0";
                    Data.Tags = "";
                    Data.Subject = "";
                    Data.ShortLink = 0;
                    Data.BodyType = (int)TipeBody.TEXT;
                    Data.Body = "";
                    Data.BodyText = "";
                    Data.BodyHtml = "";
                    Data.Attachment = "[]";
                    Data.DataExcel = null;
                    Data.DataLookupBy = null;
                    Data.ColumnExcel = "";

                    Step = 7;
                    Detail.Id = 0;
                    Detail.CampaignId = 0;
                    Detail.ContactId = 0;
                    // The error text travels in the result's Subject, and the failed message
                    // itself goes in Body.
                    Detail.Subject = ErrorMsg;
                    Detail.BodyType = (int)TipeBody.TEXT;
                    Detail.Body = message;
                    Detail.Status = 1;
                    Detail.Tags = "";
                    Detail.IsRead = 0;
                    Detail.ReadDate = null;
                    Detail.Created = DateTime.Now.ToUniversalTime();
                    Detail.Sent = null;
                    Detail.Up = DateTime.Now.ToUniversalTime();
                    // ProcessBy holds the account id converted to a long by StringEx.ToLong.
                    Detail.ProcessBy = StringEx.ToLong(account.Id);
                    Detail.Note = null;

                    Step = 8;
                    // The contact carries only default values; the recipient is identified solely
                    // through ToId.
                    Contact.Id = 0;
                    Contact.Name = null;
                    Contact.Phone = null;
                    Contact.Email = null;
                    Contact.ExtId = null;
                    Contact.Username = null;
                    Contact.AccesHash = null;

                    Step = 9;
                    rabbitMsg.Id = IdGenerator.NextId();
                    rabbitMsg.TenantId = App.CurrentUser.TenantId;
                    rabbitMsg.Secret = App.CurrentUser.Secret;
                    rabbitMsg.Cmd = "Account";
                    rabbitMsg.Source = "Failed";
                    rabbitMsg.SenderId = null;
                    rabbitMsg.SenderName = "";
                    rabbitMsg.ToId = to.Split('@')[0];
                    rabbitMsg.ToName = "";
                    rabbitMsg.Data = Data;
                    rabbitMsg.Detail = Detail;
                    rabbitMsg.Created = DateTime.Now.ToUniversalTime();
                    rabbitMsg.Contact = Contact;
                }
                catch (Exception ex)
                {
                    AddLog(string.Format("RabbitAccountFailed step {0} : {1}", Step, ex.Message), "Info", true);
                }
                
                Step = 99;
                // Publishing to the default exchange "" routes the message directly to the queue
                // whose name equals the routing key.
                _channel.BasicPublish("",
                    App.Queue_Web + '-' + App.Cfg.Rabbit_Domain,
                    basicProperties: null,
                    body: Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(rabbitMsg))
                    );
            }
            catch (Exception ex)
            {
                AddLog(string.Format("RabbitAccountFailed step {0} : {1}", Step, ex.Message), "Info", true);
            }
        }
        #endregion

        /// <summary>
        /// Saves each selected id as a Lead in the chosen list, sending one save request per
        /// contact and reporting cumulative counts.
        /// </summary>
        public async Task SaveUserToMyObsaLin(List<IdNama> SelectedIds)
        {
            var Step = 0;
            try
            {
                AddLog(BaseConfig<CT>.Current.SaveToMyObsaLin + "...", "Info", true);
                int TotalInsert = 0;
                int TotalUpdate = 0;
                int Jml = 0;

                Step = 1;
                // Without a list id nothing is saved; an error dialog is shown and the method
                // returns, and the finally block still hides the status form.
                var ListId = await this.GetObsalinListId();
                if (string.IsNullOrEmpty(ListId))
                {
                    ShowErrorDialog("Please select List.", false);
                    return;
                }
                
                Step = 2;
                // The progress form is sized to the number of selected ids and moves one step per
                // processed contact.
                ShowStatusForm(SelectedIds.Count(), BaseConfig<CT>.Current.SaveToMyObsaLin + "...", 0);
                foreach (var to in SelectedIds)
                {
                    Step = 3;
                    List<SaveRequest<Lead>> request = new List<SaveRequest<Lead>>();
                    // The contact list is fetched again on every iteration, and the match compares
                    // a contact's user part with the selected Id.
                    var contacts = await this.getContacts();
                    var cek = contacts.FirstOrDefault(x => x.id.user == to.Id);

                    Step = 4;
                    var lead = new Lead
                    {
                        Id = 0,
                        Tool = "WhatsApp",
                        Category = "User",
                        ListId = ListId,
                        Address = "",
                        Email = "",
                        Url = ""
                    };
                    // When no chat contact matches, the selected id serves as both ExtId and Phone
                    // and the selected name is used; otherwise the contact's serialized id, name
                    // and user part are used.
                    if (cek == null)
                    {
                        lead.ExtId = to.Id;
                        lead.Name = to.Nama;
                        lead.Phone = to.Id;
                    }
                    else
                    {
                        lead.ExtId = cek.id._serialized;
                        lead.Name = cek.name;
                        lead.Phone = cek.id.user;
                    }
                    
                    Step = 5;
                    var ReqSave = new SaveRequest<Lead>
                    {
                        Entity = lead,
                    };
                    request.Add(ReqSave);

                    Step = 6;
                    // Jml counts contacts attempted, not contacts saved, so the progress text also
                    // counts failed saves.
                    Jml += 1;
                    SystemEx.Delay(5);
                    SetStatusFormDescription(string.Format("{0} : {1} {2}", BaseConfig<CT>.Current.SaveToMyObsaLin, Jml, BaseConfig<CT>.Current.Data));
                    StatusFormStepIt();
                    
                    Step = 7;
                    // Each request holds exactly one lead, so a failure affects only the current
                    // contact.
                    var RsSave = await new ApiHelper().SaveAsync<Lead>("Services/Obsalin/Contact/Save", request, true);
                    if (!RsSave.IsError)
                    {
                        Step = 8;
                        dynamic JmlInsert = "0";
                        dynamic JmlUpdate = "0";
                        // The Insert and Update counts come from the response's CustomData
                        // dictionary and are added to running totals. For example, two saves that
                        // each report Insert 1 give TotalInsert 2.
                        if (RsSave.CustomData != null)
                        {
                            JmlInsert = ((Dictionary<String, dynamic>)RsSave.CustomData).Where(x => x.Key == "Insert").FirstOrDefault().Value;
                            JmlUpdate = ((Dictionary<String, dynamic>)RsSave.CustomData).Where(x => x.Key == "Update").FirstOrDefault().Value;

                            TotalInsert += Convert.ToInt32(JmlInsert);
                            TotalUpdate += Convert.ToInt32(JmlUpdate);
                        }
                        
                        Step = 9;
                        string Msg = string.Format("{0} : {1} {2} {3}, {4} {5} {6}",
                            BaseConfig<CT>.Current.SaveToMyObsaLin,
                            BaseConfig<CT>.Current.Insert, TotalInsert, BaseConfig<CT>.Current.Data,
                            BaseConfig<CT>.Current.Update, TotalUpdate, BaseConfig<CT>.Current.Data
                            );
                        AddLog(Msg, "Info", true);
                    }
                    else
                    {
                        Step = 10;
                        AddLog(BaseConfig<CT>.Current.SaveToMyObsaLin + " : " + RsSave.ErrMsg, "Info", true);

                        // Limit or expired-trial errors offer an upgrade. Accepting opens the
                        // pricing page and the loop goes on to the next contact, while declining
                        // stops the whole run.
                        if (RsSave.ErrMsg.Contains("reached limit") || RsSave.ErrMsg.Contains("trial account is expired"))
                        {
                            Step = 11;
                            AddLog(BaseConfig<CT>.Current.StopBecauseLimit, "Info", true);
                            Step = 12;
                            var konfirmasi = ShowAskDialog("ObsaLin Desktop", BaseConfig<CT>.Current.DoYouWantUpgrade, UIStyle.Orange);
                            if (konfirmasi)
                            {
                                Process.Start("https://www.product.example/pricing/");
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            Step = 13;
                            // Any other error lets the user choose whether to continue with the
                            // remaining contacts; answering no ends the method without the success
                            // dialog.
                            var IsLanjut = ShowAskDialog(BaseConfig<CT>.Current.ContinueNextProcess + "?", "SaveUserToMyObsaLin step : " + RsSave.ErrMsg, UIStyle.Orange);
                            if (!IsLanjut)
                            {
                                return;
                            }
                        }

                    }
                }

                Step = 14;
                // The completion text has its {ToolName} placeholder replaced with the tool's
                // label before it is shown.
                string MsgCompleted = BaseConfig<CT>.Current.Completed.Replace("{ToolName}", BaseConfig<CT>.Current.SaveToMyObsaLin);
                ShowSuccessDialog(MsgCompleted);
                Step = 99;
                return;
            }
            catch (Exception ex)
            {
                AddLog(string.Format("SaveUserToMyObsaLin step {0} : {1}", Step, ex.Message), "Info", true);
                return;
            }
            finally
            {
                // The status form is hidden on every exit path: normal completion, early return,
                // or a caught exception.
                HideStatusForm();
            }
        }
        
    }
}
