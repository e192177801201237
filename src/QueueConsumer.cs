/*
 * Consumes this tool's RabbitMQ queue of campaign and CRM messages: each delivery becomes a
 * RabbitMsg in App.MsgQueues, where the account windows' queue timers take theirs. A broker that
 * cannot be reached is logged and the program goes on without it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;

namespace Obsalin
{
    public class QueueConsumer
    {
        private IConnection connection;
        private IModel channel;

        public string QueueName => App.Queue_WhatsApp + "-" + App.Cfg.Rabbit_Domain;

        /// <summary>
        /// The broker of the settings.
        /// </summary>
        public static ConnectionFactory Factory() => new ConnectionFactory()
        {
            HostName = App.Cfg.Rabbit_HostName,
            Port = App.Rabbit_Port,
            UserName = App.Rabbit_UserName,
            Password = App.Rabbit_Password,
            VirtualHost = AppConfig.Config["Rabbit:VHost"]
        };

        /// <summary>
        /// Every account window calls this when shown; only the first call connects.
        /// </summary>
        public void Start()
        {
            if (channel != null && channel.IsOpen) return;
            try
            {
                connection = Factory().CreateConnection();
                channel = connection.CreateModel();
                var queueArgs = new Dictionary<string, object> { { "x-message-ttl", App.RabbitExpired } };
                channel.QueueDeclare(QueueName, durable: true, exclusive: false, autoDelete: false, queueArgs);

                var consumer = new EventingBasicConsumer(channel);
                consumer.Received += (sender, e) =>
                {
                    try
                    {
                        RabbitMsg msg = JsonConvert.DeserializeObject<RabbitMsg>(Encoding.UTF8.GetString(e.Body.ToArray()));
                        lock (App.MsgQueues) App.MsgQueues.Add(msg);
                    }
                    catch (Exception ex)
                    {
                        App.Debug("WhatsappQueue : " + ex.Message, "Error");
                    }
                };
                channel.BasicConsume(QueueName, autoAck: true, consumer);
                App.Debug("WhatsappQueue : listening on " + QueueName);
            }
            catch (Exception ex)
            {
                App.Debug("WhatsappQueue : " + ex.Message, "Error");
            }
        }

        /// <summary>
        /// Closes the connection when the program ends: its thread, left open, keeps the process
        /// from exiting.
        /// </summary>
        public void Stop()
        {
            try
            {
                connection?.Close();
            }
            catch (Exception ex)
            {
                App.Debug("WhatsappQueue : " + ex.Message, "Error");
            }
            connection = null;
            channel = null;
        }
    }
}
