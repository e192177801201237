/*
 * Generic calls to the CRM server at App.Cfg.BaseUrl: saving and creating entities, posting the QR
 * code and uploading a base64 file. Requests and answers are JSON; a server that cannot be reached
 * or answers with an HTTP error gives an RsApi with IsError and the error text.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Serenity.Services;

namespace Obsalin
{
    public class ApiHelper
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };

        /// <summary>
        /// Posts body as JSON to url under App.Cfg.BaseUrl and returns the answer's text; an HTTP
        /// error status throws with the status and the answer.
        /// </summary>
        internal static async Task<string> PostAsync(string url, object body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            using (var response = await Client.PostAsync(new Uri(new Uri(App.Cfg.BaseUrl), url), content).ConfigureAwait(false))
            {
                string text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase} : {text}");
                return text;
            }
        }

        /// <summary>
        /// Posts body and reads the answer into RsApi; any failure becomes an answer with IsError.
        /// </summary>
        internal static async Task<RsApi<T>> CallAsync<T>(string url, object body)
        {
            try
            {
                return JsonConvert.DeserializeObject<RsApi<T>>(await PostAsync(url, body).ConfigureAwait(false));
            }
            catch (Exception ex)
            {
                return new RsApi<T> { IsError = true, ErrMsg = ex.Message };
            }
        }

        /// <summary>
        /// Saves the requests' entities in one call; the answer's CustomData holds the Insert and
        /// Update counts. isActive is stored with the saved records.
        /// </summary>
        public Task<RsApi<T>> SaveAsync<T>(string url, List<SaveRequest<T>> requests, bool isActive)
        {
            return CallAsync<T>(url, new { Requests = requests, IsActive = isActive });
        }

        public Task<RsApi<T>> CreateAsync<T>(string url, SaveRequest<T> request)
        {
            return CallAsync<T>(url, request);
        }

        /// <summary>
        /// Hands the account's QR code (base64 image) to the server, which keeps it per account.
        /// </summary>
        public Task<RsApi<T>> GetQrCodeAsync<T>(string url, long accountId, string base64, bool isActive)
        {
            return CallAsync<T>(url, new { AccountId = accountId, QrCode = base64, IsActive = isActive });
        }

        /// <summary>
        /// Uploads a base64 file and returns the server's JSON answer, which holds the stored
        /// Filename (served back under upload/). A failure throws.
        /// </summary>
        public Task<string> Base64ToMyObsalinFileAsync(string url, string mimetype, string base64, string filename, bool isActive)
        {
            return PostAsync(url, new { Mimetype = mimetype, Base64 = base64, Filename = filename, IsActive = isActive });
        }
    }
}
