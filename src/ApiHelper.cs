/*
 * Generic calls to the CRM server: saving and creating entities, posting the QR code and uploading
 * a base64 file.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Serenity.Services;

namespace Obsalin
{
    public class ApiHelper
    {
        public Task<RsApi<T>> SaveAsync<T>(string url, List<SaveRequest<T>> requests, bool isActive)
        {
            throw new NotImplementedException();
        }

        public Task<RsApi<T>> CreateAsync<T>(string url, SaveRequest<T> request)
        {
            throw new NotImplementedException();
        }

        public Task<RsApi<T>> GetQrCodeAsync<T>(string url, long accountId, string base64, bool isActive)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the server's JSON answer, which holds the stored Filename.
        /// </summary>
        public Task<string> Base64ToMyObsalinFileAsync(string url, string mimetype, string base64, string filename, bool isActive)
        {
            throw new NotImplementedException();
        }
    }
}
