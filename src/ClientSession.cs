/*
 * The four local-storage values of a linked web session, written to Session.json.
 */
namespace Obsalin
{
    public class ClientSession
    {
        public string WABrowserId { get; set; }
        public string WASecretBundle { get; set; }
        public string WAToken1 { get; set; }
        public string WAToken2 { get; set; }

        /// <summary>
        /// Leaves all four values null until they are set.
        /// </summary>
        public ClientSession()
        {
        }

        /// <summary>
        /// Each dynamic value is cast to string at run time; null passes through, but any value
        /// that is not a string makes its cast throw.
        /// </summary>
        public ClientSession(dynamic browserId, dynamic secretBundle, dynamic token1, dynamic token2)
        {
            WABrowserId = (string)browserId;
            WASecretBundle = (string)secretBundle;
            WAToken1 = (string)token1;
            WAToken2 = (string)token2;
        }
    }
}
