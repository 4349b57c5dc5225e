/*
 * WebClient that sets a 3000-millisecond Timeout on each WebRequest it creates, by overriding
 * GetWebRequest and changing the request the base returns.
 */
using System.ComponentModel;
using System.Net;

namespace Meldetra.Utilities
{
    [DesignerCategory("Code")]
    public class MeldetraWebClient : WebClient
    {
        private const int TimeoutInMilliSeconds = 3000;

        protected override WebRequest GetWebRequest(System.Uri address)
        {
            var webRequest = base.GetWebRequest(address);
            webRequest.Timeout = TimeoutInMilliSeconds;
            return webRequest;
        }
    }
}
