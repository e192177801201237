/*
 * The account's chatbot: built from the account's bot settings when the bot is active; BotInit
 * signs in to the bot engine at its endpoint.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Obsalin
{
    public class Chatbot
    {
        private readonly FrmWhatsApp FrmPlugin;
        public string Name;
        public string Engine;
        public string Endpoint;
        public string BotChannel;
        public string Username;
        public string Password;
        public string Options;
        public string Channel;

        public Chatbot(FrmWhatsApp frmPlugin, string name, string engine, string endpoint, string botChannel, string username, string password, string options, string channel)
        {
            FrmPlugin = frmPlugin;
            Name = name;
            Engine = engine;
            Endpoint = endpoint;
            BotChannel = botChannel;
            Username = username;
            Password = password;
            Options = options;
            Channel = channel;
        }

        /// <summary>
        /// Posts the bot's settings with its user name and password to the engine's init address;
        /// the engine answers with Output, or with IsError and ErrMsg. An engine that cannot be
        /// reached or answers with an HTTP error gives IsError with the step and the text.
        /// </summary>
        public async Task<Rs> BotInit()
        {
            int Step = 0;
            try
            {
                Step = 1;
                var body = new { Name, Engine, BotChannel, Username, Password, Options, Channel };
                Step = 2;
                string answer = await ApiHelper.PostAsync(Endpoint + "init", body);
                return JsonConvert.DeserializeObject<Rs>(answer);
            }
            catch (Exception ex)
            {
                Rs Hasil = new Rs();
                Hasil.Error($"BotInit step {Step} : {ex.Message}");
                return Hasil;
            }
        }
    }
}
