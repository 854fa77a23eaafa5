/*
 * A WebClient that attaches a caller-supplied CookieContainer to each HTTP request it creates.
 * Clients built on the same container share cookies across requests.
 */
namespace Updater
{
    using System;
    using System.Net;

    public class CookieAwareWebClient : WebClient
    {
        CookieContainer cookie { get; set; }
        public CookieAwareWebClient(CookieContainer cookie)
        {
            this.cookie = cookie;
        }
        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest result = base.GetWebRequest(address);
            HttpWebRequest httpWekRequest = result as HttpWebRequest;
            if (httpWekRequest != null)
            {
                httpWekRequest.CookieContainer = cookie;
            }
            return result;
        }
    }
}
