/*
 * The settings file src/appsettings.json beside the program, read once; keys join sections with a
 * colon, as in Config["Rabbit:Host"].
 */
using System;
using Microsoft.Extensions.Configuration;

namespace Obsalin
{
    public static class AppConfig
    {
        public static readonly IConfigurationRoot Config = new ConfigurationBuilder()
            .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
            .AddJsonFile("appsettings.json", optional: false)
            .Build();
    }
}
