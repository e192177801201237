/*
 * The CRM server's calls the tool makes: script assets, lists and their contacts, plugin settings,
 * the subscription check and the campaign report. The list calls take a search text, paging and
 * whether only active records are wanted.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Obsalin
{
    public class Api
    {
        public Task<RsApi<List<Asset>>> GetAsset(string group, int skip, int take, bool isActive)
        {
            return ApiHelper.CallAsync<List<Asset>>("Services/Obsalin/Asset/List",
                new { Group = group, Skip = skip, Take = take, IsActive = isActive });
        }

        public Task<RsApi<List<List>>> GetList(string search, int skip, int take, bool isActive)
        {
            return ApiHelper.CallAsync<List<List>>("Services/Obsalin/List/List",
                new { Search = search, Skip = skip, Take = take, IsActive = isActive });
        }

        public Task<RsApi<List<ContactLink>>> GetListLink(string listId)
        {
            return ApiHelper.CallAsync<List<ContactLink>>("Services/Obsalin/ListLink/List", new { ListId = listId });
        }

        public Task<RsApi<List<Pluginsetting>>> GetPluginSetting(string search, int skip, int take, bool isActive)
        {
            return ApiHelper.CallAsync<List<Pluginsetting>>("Services/Obsalin/Pluginsetting/List",
                new { Search = search, Skip = skip, Take = take, IsActive = isActive });
        }

        public Task<RsApi<Pluginsetting>> SavePluginSetting(Pluginsetting data)
        {
            return ApiHelper.CallAsync<Pluginsetting>("Services/Obsalin/Pluginsetting/Save", new { Entity = data });
        }

        /// <summary>
        /// Asks whether the subscription allows count rows of kind for the tool; a refusal comes
        /// back as IsError with the server's text.
        /// </summary>
        public Task<RsApi<FinalBerlangganan>> GetBerlangganan(string kind, int toolId, int count)
        {
            return ApiHelper.CallAsync<FinalBerlangganan>("Services/Obsalin/Subscription/Check",
                new { Kind = kind, ToolId = toolId, Count = count });
        }

        /// <summary>
        /// Reports a campaign message's status (Sent or Failed); a report the server does not take
        /// is logged in the account window.
        /// </summary>
        public async Task ReportBroadcastCampaign(FrmWhatsApp frmPlugin, long campaignId, long campaignResultId, long senderAccountId, string status, string message)
        {
            var rs = await ApiHelper.CallAsync<object>("Services/Obsalin/Campaign/Report", new
            {
                CampaignId = campaignId,
                CampaignResultId = campaignResultId,
                SenderAccountId = senderAccountId,
                Status = status,
                Message = message
            });
            if (rs.IsError)
                frmPlugin.AddLog($"ReportBroadcastCampaign {campaignResultId} : {rs.ErrMsg}", "Error", true);
        }
    }
}
