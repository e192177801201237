/*
 * Publishes the page's messages to the CRM over RabbitMQ, to the web queue where
 * FrmWhatsApp.RabbitAccountFailed publishes a failed send, as the same RabbitMsg record: a received
 * message as the contact's (Cmd "Contact", Source "Received"), a sent one as the account's (Cmd
 * "Account", Source "Sent", or "OutboxCRM" when the CRM queued it) with the message id in Data.Id and
 * the agent id in Detail.Note, as OnTimerAntrian read them. The group, its description, the contact's
 * name and the uploaded attachment are the first phase's results of onAddMessageEvent.
 */
using Newtonsoft.Json;
using RabbitMQ.Client;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Sunny.UI;

namespace Obsalin
{
    public partial class AxCallback
    {
        public Task RabbitContact(Message message, Account account, dynamic grp, string desGrp, string nmWaBisnis, dynamic hasilUpload)
        {
            Publish("RabbitContact", message, account, "Contact", "Received", "0", 0, grp, desGrp, nmWaBisnis, hasilUpload);
            return Task.CompletedTask;
        }

        public Task RabbitAccount(Message message, Account account, string idAgent, long idPesan, bool dariCRM, dynamic grp, string desGrp, string nmWaBisnis, dynamic hasilUpload)
        {
            Publish("RabbitAccount", message, account, "Account", dariCRM ? "OutboxCRM" : "Sent", idAgent, idPesan, grp, desGrp, nmWaBisnis, hasilUpload);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The shared connection is opened on the first message and again after it was lost; a
        /// broker that cannot be reached is logged with the step and the message is not published.
        /// </summary>
        private void Publish(string caller, Message message, Account account, string cmd, string source, string idAgent, long idPesan, dynamic grp, string desGrp, string nmWaBisnis, dynamic hasilUpload)
        {
            int Step = 0;
            try
            {
                Step = 1;
                if (_channel == null || !_channel.IsOpen)
                {
                    _connection = QueueConsumer.Factory().CreateConnection();
                    _channel = _connection.CreateModel();
                }

                Step = 2;
                var queueArgs = new Dictionary<string, object> { { "x-message-ttl", App.RabbitExpired } };
                _channel.QueueDeclare(App.Queue_Web + '-' + App.Cfg.Rabbit_Domain, durable: true, exclusive: false, autoDelete: false, queueArgs);

                Step = 3;
                // The other party: the sender of a received message, the recipient of a sent one.
                string other = message.fromMe ? message.to : message.from;
                string name = nmWaBisnis ?? (string)message._data.notifyName;
                DateTime sent = DateTimeOffset.FromUnixTimeSeconds(message.timestamp).UtcDateTime;
                string attachment = "[]";
                if (hasilUpload != null)
                {
                    dynamic upload = JsonConvert.DeserializeObject<dynamic>(hasilUpload);
                    attachment = JsonConvert.SerializeObject(new[] { new UploadFile { Filename = (string)upload.Filename, OriginalName = (string)message._data.filename } });
                }

                Step = 4;
                Campaign Data = new Campaign
                {
                    Id = idPesan,
                    Name = grp != null ? (string)grp.name : null,
                    Desc = grp != null ? "grup[-|<=GrupWA=>|-]" + JsonConvert.SerializeObject(new Dictionary<string, string> { { "Author", message.author }, { "Desc", desGrp } }) : null,
                    Status = 0,
                    Start = sent,
                    End = sent,
                    ChannelId = FrmPlugin.ToolId,
                    ChannelNm = "WhatsApp",
                    AccountIds = account.Id,
                    ListIds = "0",
                    Tags = "",
                    Subject = "",
                    BodyType = (int)TipeBody.TEXT,
                    Body = message.body,
                    BodyText = message.body,
                    BodyHtml = "",
                    Attachment = attachment,
                    ColumnExcel = "",
                };
                CampaignResult Detail = new CampaignResult
                {
                    CampaignId = idPesan,
                    Subject = message.type.GetDescriptionFromValue(),
                    BodyType = (int)TipeBody.TEXT,
                    Body = message.body,
                    Status = 0,
                    Tags = "",
                    Created = sent,
                    Sent = sent,
                    Up = DateTime.Now.ToUniversalTime(),
                    ProcessBy = StringEx.ToLong(account.Id),
                    Note = idAgent,
                };
                CampaignContact Contact = new CampaignContact { Name = name, Phone = other.Split('@')[0], ExtId = other };

                Step = 5;
                RabbitMsg rabbitMsg = new RabbitMsg
                {
                    Id = IdGenerator.NextId(),
                    TenantId = App.CurrentUser.TenantId,
                    Secret = App.CurrentUser.Secret,
                    Cmd = cmd,
                    Source = source,
                    // In a group the writer is the author; the chat is the group.
                    SenderId = (string.IsNullOrEmpty(message.author) ? message.from : message.author).Split('@')[0],
                    SenderName = message.fromMe ? account.Name : name,
                    ToId = message.to.Split('@')[0],
                    ToName = message.fromMe ? name : account.Name,
                    Data = Data,
                    Detail = Detail,
                    Contact = Contact,
                    Created = DateTime.Now.ToUniversalTime(),
                };

                Step = 99;
                _channel.BasicPublish("", App.Queue_Web + '-' + App.Cfg.Rabbit_Domain, basicProperties: null,
                    body: Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(rabbitMsg)));
            }
            catch (Exception ex)
            {
                FrmPlugin.AddLog($"{caller} step {Step} : {ex.Message}", "Error");
            }
        }
    }
}
