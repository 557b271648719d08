// STAND-IN: a plain local replacement for the outside OAuth2 sign-in providers (Google, Facebook,
// Salesforce, Slack, ...) that part 010's handlers call. It is not any provider's service. It is a
// small HTTP server on 127.0.0.1 that signs in a local user, issues its own codes and tokens, and
// answers the consent, token, refresh, profile and revoke calls in the reply shape each handler
// parses. Point OAuthConfiguration.json at it:
//   authorizationUrl  http://127.0.0.1:PORT/<provider>/authorize?
//   tokenUrl          http://127.0.0.1:PORT/<provider>/token        (facebook: .../token?)
//   tokenRefreshUrl   http://127.0.0.1:PORT/<provider>/refresh
//   meUrl             http://127.0.0.1:PORT/<provider>/me
//   tokenRevokeUrl    http://127.0.0.1:PORT/<provider>/revoke/{0}  (or .../revoke for a form POST)
// <provider> is the provider name in lower case. Run it alone: SignInStandIn.exe [port].
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace SignInStandIn
{
    /// <summary>
    /// The local sign-in server. Start it, use <see cref="BaseUrl"/>, dispose it to stop.
    /// </summary>
    public sealed class SignInServer : IDisposable
    {
        /// <summary>One signed-in user's grant: the tokens issued to one client.</summary>
        private sealed class Grant
        {
            public string Provider, UserId, Email, FirstName, LastName, AccessToken, RefreshToken;
            public bool Revoked;
            public string Name { get { return FirstName + " " + LastName; } }
        }

        private sealed class PendingCode
        {
            public string Provider, ClientId, Email;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly object _lock = new object();
        private readonly Dictionary<string, PendingCode> _codes = new Dictionary<string, PendingCode>();
        private readonly List<Grant> _grants = new List<Grant>();
        private readonly Dictionary<string, string> _userIds = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Thread _thread;

        public SignInServer(int port)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
        }

        /// <summary>"http://127.0.0.1:PORT/".</summary>
        public string BaseUrl { get; private set; }

        /// <summary>Starts a server on a free port.</summary>
        public static SignInServer StartOnFreePort()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new SignInServer(port);
            server.Start();
            return server;
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "SignInStandIn" };
            _thread.Start();
        }

        public void Dispose()
        {
            try { _listener.Stop(); _listener.Close(); } catch (ObjectDisposedException) { }
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5081;
            using (var server = new SignInServer(port))
            {
                server.Start();
                Console.WriteLine("Sign-in stand-in listening on " + server.BaseUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var segments = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                string provider = segments[0].ToLowerInvariant();
                string action = segments.Length > 1 ? segments[1].ToLowerInvariant() : "";
                string tail = segments.Length > 2 ? HttpUtility.UrlDecode(segments[2]) : null;
                var input = ReadParameters(context.Request);
                lock (_lock)
                {
                    switch (action)
                    {
                        case "authorize": Authorize(provider, input, response); break;
                        case "token":
                        case "refresh": Token(provider, input, context.Request, response); break;
                        case "me":
                        case "id": Profile(provider, context.Request, response); break;
                        case "revoke": Revoke(provider, tail, input, context.Request, response); break;
                        default: Reply(response, 404, "{\"error\":\"not_found\"}"); break;
                    }
                }
            }
            catch (Exception ex)
            {
                Reply(response, 500, new JObject { ["error"] = "server_error", ["error_description"] = ex.Message }.ToString());
            }
        }

        /// <summary>Query string, then a form or JSON body, as one set of names and values.</summary>
        private static NameValueCollection ReadParameters(HttpListenerRequest request)
        {
            var values = new NameValueCollection(request.QueryString);
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            if (string.IsNullOrWhiteSpace(body))
            {
                return values;
            }
            if (body.TrimStart().StartsWith("{"))
            {
                foreach (var property in JObject.Parse(body).Properties())
                {
                    if (property.Value.Type != JTokenType.Null)
                    {
                        values[property.Name] = property.Value.ToString();
                    }
                }
            }
            else
            {
                values.Add(HttpUtility.ParseQueryString(body));
            }
            return values;
        }

        /// <summary>
        /// The consent step: signs in the user named by login_hint (or a new local user) and
        /// sends the browser back to redirect_uri with a one-time code and the state.
        /// </summary>
        private void Authorize(string provider, NameValueCollection input, HttpListenerResponse response)
        {
            string clientId = input["client_id"];
            if (string.IsNullOrEmpty(clientId))
            {
                Reply(response, 400, "{\"error\":\"invalid_request\",\"error_description\":\"client_id missing\"}");
                return;
            }
            string email = input["login_hint"];
            if (string.IsNullOrEmpty(email))
            {
                email = "user" + (_userIds.Count + 1) + "@signin.standin";
            }
            string code = NewToken();
            _codes[code] = new PendingCode { Provider = provider, ClientId = clientId, Email = email };
            string query = "code=" + code + "&state=" + Uri.EscapeDataString(input["state"] ?? "");
            string redirect = input["redirect_uri"];
            if (string.IsNullOrEmpty(redirect))
            {
                // No redirect address was sent: the callback query is the reply body.
                Reply(response, 200, query, "text/plain");
                return;
            }
            response.StatusCode = 302;
            response.RedirectLocation = redirect + (redirect.Contains("?") ? "&" : "?") + query;
            response.Close();
        }

        /// <summary>
        /// Code exchange or refresh, told apart by grant_type (or by which of code and
        /// refresh_token is sent).
        /// </summary>
        private void Token(string provider, NameValueCollection input, HttpListenerRequest request, HttpListenerResponse response)
        {
            string grantType = input["grant_type"];
            string clientId = input["client_id"] ?? BasicUser(request);
            Grant grant;
            if (grantType == "refresh_token" || (grantType == null && input["code"] == null && input["refresh_token"] != null))
            {
                grant = _grants.FirstOrDefault(g => g.RefreshToken == input["refresh_token"] && g.Provider == provider && !g.Revoked);
                if (grant == null)
                {
                    Reply(response, 400, "{\"error\":\"invalid_grant\"}");
                    return;
                }
                grant.AccessToken = NewToken();
            }
            else if (grantType == null || grantType == "authorization_code")
            {
                PendingCode pending;
                string code = input["code"];
                // A code still works only once, because it is removed on use. Unlike an OAuth 2.0
                // provider, this exchange never checks the client secret or redirect_uri, sets no
                // time limit on a code, and skips the client check when no client id is sent.
                if (code == null || !_codes.TryGetValue(code, out pending) || pending.Provider != provider
                    || (clientId != null && clientId != pending.ClientId))
                {
                    Reply(response, 400, "{\"error\":\"invalid_grant\"}");
                    return;
                }
                _codes.Remove(code);
                grant = NewGrant(provider, pending);
            }
            else
            {
                Reply(response, 400, "{\"error\":\"unsupported_grant_type\"}");
                return;
            }

            if (provider == "bitly")
            {
                Reply(response, 200, "access_token=" + grant.AccessToken + "&login=" + Uri.EscapeDataString(grant.FirstName), "application/x-www-form-urlencoded");
                return;
            }
            // expires_in says 3600 seconds, but GrantForHeader looks only at the token and
            // Revoked. So an access token here stays valid until revoked, unlike a provider's,
            // which stops working once that time has passed.
            var token = new JObject
            {
                ["access_token"] = grant.AccessToken,
                ["refresh_token"] = grant.RefreshToken,
                ["token_type"] = "bearer",
                ["expires_in"] = 3600
            };
            if (provider == "salesforce")
            {
                token["id"] = BaseUrl + "salesforce/id/" + grant.UserId;
                token["instance_url"] = BaseUrl + "salesforce";
            }
            if (provider == "asana")
            {
                token["data"] = new JObject { ["id"] = grant.UserId, ["email"] = grant.Email, ["name"] = grant.Name };
            }
            Reply(response, 200, token.ToString());
        }

        /// <summary>The signed-in user's profile for a live access token, in the provider's shape.</summary>
        private void Profile(string provider, HttpListenerRequest request, HttpListenerResponse response)
        {
            var grant = GrantForHeader(request);
            if (grant == null || grant.Provider != provider)
            {
                Reply(response, 401, "{\"error\":\"invalid_token\"}");
                return;
            }
            JObject profile;
            switch (provider)
            {
                case "google": profile = new JObject { ["displayName"] = grant.Name, ["emails"] = new JArray(new JObject { ["value"] = grant.Email }) }; break;
                case "freshbooks": profile = new JObject { ["response"] = new JObject { ["first_name"] = grant.FirstName, ["last_name"] = grant.LastName, ["id"] = grant.UserId, ["email"] = grant.Email } }; break;
                case "basecamp2": profile = new JObject { ["identity"] = new JObject { ["first_name"] = grant.FirstName, ["id"] = grant.UserId, ["email_address"] = grant.Email } }; break;
                case "basecrm": profile = new JObject { ["data"] = new JObject { ["email"] = grant.Email, ["name"] = grant.Name } }; break;
                case "pinterest": profile = new JObject { ["data"] = new JObject { ["first_name"] = grant.FirstName, ["id"] = grant.UserId } }; break;
                case "twitter": profile = new JObject { ["data"] = new JObject { ["name"] = grant.Name, ["username"] = grant.Email.Split('@')[0], ["id"] = grant.UserId } }; break;
                case "slack": profile = new JObject { ["ok"] = true, ["profile"] = new JObject { ["email"] = grant.Email, ["real_name"] = grant.Name } }; break;
                case "todoist": profile = new JObject { ["user"] = new JObject { ["full_name"] = grant.Name, ["id"] = grant.UserId, ["email"] = grant.Email } }; break;
                case "zohocrm": profile = new JObject { ["users"] = new JArray(new JObject { ["email"] = grant.Email, ["full_name"] = grant.Name, ["id"] = grant.UserId }) }; break;
                case "box": profile = new JObject { ["name"] = grant.Name, ["login"] = grant.Email }; break;
                case "buffer": profile = new JObject { ["id"] = grant.UserId }; break;
                case "infusionsoft": profile = new JObject { ["given_name"] = grant.FirstName, ["infusionsoft_id"] = grant.UserId }; break;
                case "quickbooks": profile = new JObject { ["email"] = grant.Email, ["givenName"] = grant.FirstName }; break;
                case "salesforce": profile = new JObject { ["email"] = grant.Email, ["display_name"] = grant.Name, ["user_id"] = grant.UserId }; break;
                case "smartsheet": profile = new JObject { ["email"] = grant.Email, ["firstName"] = grant.FirstName, ["lastName"] = grant.LastName, ["id"] = grant.UserId }; break;
                case "surveymonkey": profile = new JObject { ["email"] = grant.Email, ["first_name"] = grant.FirstName, ["last_name"] = grant.LastName, ["id"] = grant.UserId }; break;
                default: profile = new JObject { ["email"] = grant.Email, ["name"] = grant.Name, ["id"] = grant.UserId }; break;
            }
            Reply(response, 200, profile.ToString());
        }

        /// <summary>
        /// Revokes the grant named by the path (a token, or a user id with that user's bearer
        /// token) or by a token/access_token field. A missing or unknown token is refused.
        /// </summary>
        private void Revoke(string provider, string tail, NameValueCollection input, HttpListenerRequest request, HttpListenerResponse response)
        {
            string token = string.IsNullOrEmpty(tail) ? (input["token"] ?? input["access_token"]) : tail;
            var bearer = GrantForHeader(request);
            List<Grant> grants;
            if (token == null)
            {
                grants = new List<Grant>();
            }
            else if (bearer != null && bearer.UserId == token)
            {
                grants = _grants.Where(g => g.UserId == token && g.Provider == provider).ToList();
            }
            else
            {
                grants = _grants.Where(g => (g.AccessToken == token || g.RefreshToken == token) && g.Provider == provider).ToList();
            }
            grants = grants.Where(g => !g.Revoked).ToList();
            // An unknown or already revoked token is refused with 400. OAuth 2.0 token revocation
            // instead answers 200 for a token that is not valid.
            if (grants.Count == 0)
            {
                Reply(response, 400, "{\"error\":\"invalid_token\"}");
                return;
            }
            grants.ForEach(g => g.Revoked = true);
            Reply(response, 200, "{}");
        }

        private Grant NewGrant(string provider, PendingCode pending)
        {
            string userId;
            if (!_userIds.TryGetValue(pending.Email, out userId))
            {
                userId = (1000 + _userIds.Count + 1).ToString();
                _userIds[pending.Email] = userId;
            }
            string local = pending.Email.Split('@')[0];
            var grant = new Grant
            {
                Provider = provider,
                UserId = userId,
                Email = pending.Email,
                FirstName = local.Length > 0 ? char.ToUpperInvariant(local[0]) + local.Substring(1) : local,
                LastName = "Standin",
                AccessToken = NewToken(),
                RefreshToken = NewToken()
            };
            _grants.Add(grant);
            return grant;
        }

        /// <summary>The live grant of the token in an "Authorization: &lt;scheme&gt; &lt;token&gt;" header.</summary>
        private Grant GrantForHeader(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (string.IsNullOrEmpty(header) || header.IndexOf(' ') < 0)
            {
                return null;
            }
            string token = header.Substring(header.IndexOf(' ') + 1).Trim();
            return _grants.FirstOrDefault(g => g.AccessToken == token && !g.Revoked);
        }

        private static string BasicUser(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            return pair.Split(':')[0];
        }

        private static string NewToken()
        {
            var bytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        private static void Reply(HttpListenerResponse response, int status, string body, string contentType = "application/json")
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
