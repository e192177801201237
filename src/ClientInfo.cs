/*
 * Holds the connected account's details copied from dynamic page data. It asks the page for
 * battery status through the form's driver and maps the reply onto a BatteryInfo.
 */
using WebView2.DevTools.Dom;
using System;
using System.Threading.Tasks;

namespace Obsalin
{
    public class ClientInfo : Base
    {
        public string id { get; set; }
        public string platform { get; set; }
        public string pushname { get; set; }
        public int smbTos { get; set; }
        public IdWa wid { get; set; }
        public ClientInfo()
        {


        }

        public ClientInfo(FrmWhatsApp frmPlugin, dynamic data) : base(frmPlugin)
        {
            // With null data, every property keeps its default.
            if (data != null)
            {
                id = data.id;
                platform = data.platform;
                pushname = data.pushname;
                // The nested wid object is passed through a JObject to map it onto IdWa.
                wid = Newtonsoft.Json.Linq.JObject.FromObject(data.wid).ToObject<IdWa>();
            }
        }

        public async Task<BatteryInfo> getBatteryStatus()
        {
            BatteryInfo Hasil = new BatteryInfo();
            var result = await FrmPlugin.Driver.EvaluateFunctionAsync<object>(FrmPlugin.JsGetBatteryStatus);
            // A null reply returns an empty BatteryInfo rather than null.
            if (result != null)
                Hasil = Newtonsoft.Json.Linq.JObject.FromObject(result).ToObject<BatteryInfo>();
            return Hasil;
        }
    }
}
