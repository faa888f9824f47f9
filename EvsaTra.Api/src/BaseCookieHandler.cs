/*
 * Keeps a cookie container for a client. After Attach sets the client, PutIntoStore joins the
 * given header values with commas and stores them under the client's base URI.
 */
using System.Net;
using EvsaTra.Core.Annotations;

namespace EvsaTra.Api
{
    public class BaseCookieHandler
    {
        public CookieContainer Cookies { get; } = new CookieContainer();

        [Preserve]
        public BaseCookieHandler()
        {
        }

        public IEvsaTraClient Client { get; set; }

        internal void Attach(IEvsaTraClient client)
        {
            Client = client;
        }

        public virtual void PutIntoStore(string[] cookies)
        {
            if (cookies != null)
            {
                Cookies.SetCookies(Client.BaseUri, string.Join(",", cookies));
            }
        }
    }
}
