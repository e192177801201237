/*
 * One configured messaging account of the CRM tool, read from the settings file: its id and code
 * name the account's settings key and session folder, and the bot fields configure the chatbot.
 */
namespace Obsalin
{
    public class Account
    {
        public string Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Channel { get; set; }
        public bool BotActive { get; set; }
        public string BotName { get; set; }
        public string BotEngine { get; set; }
        public string BotEndpoint { get; set; }
        public string BotChannel { get; set; }
        public string BotUsername { get; set; }
        public string BotPassword { get; set; }
        public string BotOptions { get; set; }
    }
}
