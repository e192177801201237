/*
 * The account's chatbot: built from the account's bot settings when the bot is active; BotInit
 * signs in to the bot engine at its endpoint.
 */
using System;
using System.Threading.Tasks;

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

        public Task<Rs> BotInit()
        {
            throw new NotImplementedException();
        }
    }
}
