/*
 * Program-wide state: the settings, folders, accounts and RabbitMQ values read from the settings
 * file, the plugin settings, the main window, the open tool windows, the queued RabbitMQ messages
 * and a cache for the run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    public static class App
    {
        public static AppCfg Cfg;
        public static CurrentUser CurrentUser;
        public static List<Account> Accounts = new List<Account>();
        public static List<Pluginsetting> Pluginsettings = new List<Pluginsetting>();

        public static string PathSessions;
        public static string PathAssets;
        public static string PathTemp;
        public static string PathFfmpegBin;
        public static string IdExtWhatsApp;

        public static string Queue_Web;
        public static string Queue_WhatsApp;
        public static string Rabbit_UserName;
        public static string Rabbit_Password;
        public static int Rabbit_Port;
        public static int RabbitExpired;

        public static FrmMain FrmMain;
        public static FrmMain FrmAutomation;
        public static List<Form> TranslateForms = new List<Form>();
        public static List<FrmWhatsApp> LstFormBrowser = new List<FrmWhatsApp>();
        public static List<RabbitMsg> MsgQueues = new List<RabbitMsg>();
        public static Dictionary<string, object> LstCache = new Dictionary<string, object>();

        /// <summary>
        /// Reads the settings file and the plugin settings from the CRM server; the folders are
        /// under the program's folder and are created when missing.
        /// </summary>
        public static void Load()
        {
            var c = AppConfig.Config;
            Cfg = new AppCfg
            {
                BaseUrl = c["BaseUrl"],
                Theme = c["Theme"],
                Rabbit_HostName = c["Rabbit:Host"],
                Rabbit_Domain = c["Rabbit:Domain"],
            };
            CurrentUser = new CurrentUser { TenantId = c["User:TenantId"], Secret = c["User:Secret"] };
            Queue_Web = c["Rabbit:QueueWeb"];
            Queue_WhatsApp = c["Rabbit:QueueWhatsApp"];
            Rabbit_UserName = c["Rabbit:UserName"];
            Rabbit_Password = c["Rabbit:Password"];
            Rabbit_Port = int.Parse(c["Rabbit:Port"]);
            RabbitExpired = int.Parse(c["Rabbit:Expired"]);
            IdExtWhatsApp = c["IdExtWhatsApp"];

            string root = AppDomain.CurrentDomain.BaseDirectory;
            PathSessions = Path.Combine(root, c["Paths:Sessions"]);
            PathAssets = Path.Combine(root, c["Paths:Assets"]);
            PathTemp = Path.Combine(root, c["Paths:Temp"]);
            PathFfmpegBin = c["Paths:FfmpegBin"];
            Directory.CreateDirectory(PathSessions);
            Directory.CreateDirectory(PathTemp);

            string json = File.ReadAllText(Path.Combine(root, "appsettings.json"));
            Accounts = JObject.Parse(json)["Accounts"].ToObject<List<Account>>();

            // The accounts' settings live on the CRM server; without it each account keeps its
            // defaults.
            var rs = new Api().GetPluginSetting("", 0, 1000, true).GetAwaiter().GetResult();
            if (rs.IsError) Debug("Load plugin settings : " + rs.ErrMsg, "Error");
            else Pluginsettings = rs.Data;
        }

        /// <summary>
        /// Writes a program-wide log line to the console.
        /// </summary>
        public static void Debug(string message, string category = "Info")
        {
            Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{category}] {message}");
        }
    }
}
