/*
 * The CRM server's calls the tool makes: script assets, lists and their contacts, plugin settings,
 * the subscription check and the campaign report.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obsalin
{
    public class Api
    {
        public Task<RsApi<List<Asset>>> GetAsset(string group, int skip, int take, bool isActive)
        {
            throw new NotImplementedException();
        }

        public Task<RsApi<List<List>>> GetList(string search, int skip, int take, bool isActive)
        {
            throw new NotImplementedException();
        }

        public Task<RsApi<List<ContactLink>>> GetListLink(string listId)
        {
            throw new NotImplementedException();
        }

        public Task<RsApi<List<Pluginsetting>>> GetPluginSetting(string search, int skip, int take, bool isActive)
        {
            throw new NotImplementedException();
        }

        public Task<RsApi<Pluginsetting>> SavePluginSetting(Pluginsetting data)
        {
            throw new NotImplementedException();
        }

        public Task<RsApi<FinalBerlangganan>> GetBerlangganan(string kind, int toolId, int count)
        {
            throw new NotImplementedException();
        }

        public Task ReportBroadcastCampaign(FrmWhatsApp frmPlugin, long campaignId, long campaignResultId, long senderAccountId, string status, string message)
        {
            throw new NotImplementedException();
        }
    }
}
