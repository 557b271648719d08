/*
 * Stores session values as HTTP cookies on the current ASP.NET response and reads them back from
 * the incoming request, with the session id as the cookie name. CreateSession writes a cookie that
 * lasts one day, and ReadSession returns its value or null. Abandon deletes it by resending it
 * with an expiry in the past and turns off caching of that response. Every method uses
 * HttpContext.Current, and only Abandon swallows the failure outside a request.
 */
using System;
using System.Web;

namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// Utility methods for Session
    /// </summary>
    internal static class SessionUtil
    {
        /// <summary>
        /// Create new session
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="value"></param>
        public static void CreateSession(string sessionId, string value)
        {
            //Add some information to the Cookie.
            HttpCookie sessionToken = new HttpCookie(sessionId, value);
            // DateTime.Now gives local time; the browser keeps the cookie for one day from this
            // call.
            sessionToken.Expires = DateTime.Now.AddDays(1);
            HttpContext.Current.Response.SetCookie(sessionToken);
        }

        /// <summary>
        /// Abandon the seesion
        /// </summary>
        /// <param name="sessionId"></param>
        public static void Abandon(string sessionId)
        {

            try
            {
                var cookies = new HttpCookie(sessionId);
                // An expiry of yesterday makes the browser drop its stored cookie of that name.
                cookies.Expires = DateTime.Now.AddDays(-1);
                HttpContext.Current.Response.SetCookie(cookies);

                // These headers together keep browsers and proxies from caching the response that
                // ends the session, across HTTP/1.0 and 1.1 clients.
                HttpContext.Current.Response.AddHeader("Cache-Control", "no-cache");
                HttpContext.Current.Response.Expires = 0;
                HttpContext.Current.Response.Cache.SetNoStore();

                HttpContext.Current.Response.AddHeader("Pragma", "no-cache");
                HttpContext.Current.Response.Cache.SetCacheability(HttpCacheability.NoCache);

            }
            catch
            {
            }

        }

        /// <summary>
        /// Read session
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public static string ReadSession(string sessionId)
        {
            // Only cookies the client sent with this request are seen; a missing cookie returns
            // null.
            if (HttpContext.Current.Request.Cookies[sessionId] != null)
            {
                return HttpContext.Current.Request.Cookies[sessionId].Value;
            }
            return null;
        }
    }
}
