/*
 * Shared helpers behind the OAuth handlers: building query-string pieces, reading provider and
 * service choices from a query, choosing the provider configuration, sending HTTP requests and
 * pulling values out of JSON replies. SendRequest encodes an object's non-null properties as a
 * form body or URL suffix, or as indented JSON, and sends it through CustomWebClient. It turns
 * HTTP errors that carry a body into WebExceptions whose message is that body. GetDataFromJson,
 * IsComplexKey and GetData together follow "{.}"-separated paths through a parsed object, taking
 * the first element of any array along the way. GetTokenResponse deserializes token replies.
 */
using Syncfusion.Dashboard.Web.OAuth.Model;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using System.IO;
using System.Runtime.Serialization;
using System.Reflection;
using Syncfusion.Dashboard.Web.OAuth.Configuration;

namespace Syncfusion.Dashboard.Web.OAuth
{
    /// <summary>
    /// Utility methods for OAuth authentication.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// To generate key value pair with given inputs.
        /// </summary>
        /// <param name="key"> key data </param>
        /// <param name="value"> value data</param>
        /// <returns></returns>
        public static string GenerateQueryString(string key, string value)
        {
            // Always prefixes "&" and leaves key and value unescaped: ("scope", "data:read") gives
            // "&scope=data:read", and a null value gives "&scope=".
            return string.Format("&{0}={1}", key, value);
        }

        /// <summary>
        /// To validate query string and format with request model.
        /// </summary>
        /// <param name="model"> OAuth2RequestParams data </param>
        /// <param name="queryString"> query string data</param>
        /// <returns></returns>
        public static bool ValidateQueryStringForRequestModel(ref OAuth2RequestParams model, string queryString)
        {
            // Returns true only when "provider" is present together with "service" or "services";
            // otherwise the model is left unchanged.
            var nameValueCollections = System.Web.HttpUtility.ParseQueryString(queryString);
            if (nameValueCollections.AllKeys.Contains("provider"))
            {
                if (nameValueCollections.AllKeys.Contains("service") || nameValueCollections.AllKeys.Contains("services"))
                {
                    OAuthProviderType provider;
                    // Case-insensitive parse. When the name matches no member, provider holds the
                    // enum's default value; that value is still assigned and true is still
                    // returned.
                    Enum.TryParse(nameValueCollections.Get("provider"), true, out provider);
                    model.Provider = provider;
                    // Service is null when only "services" was supplied.
                    model.Service = nameValueCollections.Get("service");

                    if (nameValueCollections.AllKeys.Contains("services"))
                    {
                        string services = nameValueCollections.Get("services");
                        if (!String.IsNullOrEmpty(services))
                        {
                            // The comma list is split without trimming, so "a, b" gives "a" and "
                            // b"; an empty value leaves Services as it was.
                            model.Services = services.Split(',').ToList();
                        }
                    }
                    return true;
                }
            }

            return false;
        }

        internal static NameValueCollection ParseQueryString(string queryString)
        {
            return System.Web.HttpUtility.ParseQueryString(queryString);
        }

        /// <summary>
        /// To collect value from given query string for given with key
        /// </summary>
        /// <param name="queryString">query string data</param>
        /// <param name="key">Key for value</param>
        /// <returns></returns>
        public static string GetValueFromQueryString(string queryString, string key)
        {
            // Returns null when the key is absent; a key repeated in the query comes back as its
            // values joined by commas, e.g. "x=1&x=2" gives "1,2".
            var nameValueCollections = ParseQueryString(queryString);
            if (!nameValueCollections.AllKeys.Contains(key))
            {
                return null;
            }
            return nameValueCollections.Get(key);
        }

        

        internal static OAuthConfigurationModel GetConfigurationForProvider(OAuth2RequestParams oauth2RequestParams)
        {
            // The shared Jalritia entry holds URL templates. When the request supplies a base URL
            // and a client ID, a fresh model is built with each template's {0} filled from that
            // base URL.
            if (oauth2RequestParams.Provider.Equals(OAuthProviderType.Jalritia) &&
                oauth2RequestParams.BaseUrl != null && oauth2RequestParams.ClientId != null)
            {
                // A shared Jalritia entry must exist here, because its URL templates are read
                // without a null check.
                var oauthConfiguration = OAuthConfiguration.Configuration.FirstOrDefault(i => i.Provider == oauth2RequestParams.Provider);
                OAuthConfigurationModel config = new OAuthConfigurationModel();
                // Trailing slashes are trimmed first, so a base URL given as "host/" or as "host"
                // fills the template the same way.
                config.ApiUrl = string.Format(oauthConfiguration.ApiUrl, oauth2RequestParams.BaseUrl.TrimEnd('/'));
                config.AuthorizationUrl = string.Format(oauthConfiguration.AuthorizationUrl, oauth2RequestParams.BaseUrl.TrimEnd('/'));
                // Only these six members are set; ClientSecret, MeUrl, TokenRevokeUrl and any
                // other members keep the new model's defaults.
                config.ClientId = oauth2RequestParams.ClientId;
                config.Provider = oauth2RequestParams.Provider;
                config.TokenRefreshUrl = string.Format(oauthConfiguration.TokenRefreshUrl, oauth2RequestParams.BaseUrl.TrimEnd('/'));
                config.TokenUrl = string.Format(oauthConfiguration.TokenUrl, oauth2RequestParams.BaseUrl.TrimEnd('/'));

                return config;
            }

            // Any other provider, or Jalritia missing a base URL or client ID, uses the shared
            // configuration entry as is, which is null when none matches.
            var oauthConfiguration2 = OAuthConfiguration.Configuration.FirstOrDefault(i => i.Provider == oauth2RequestParams.Provider);
            return oauthConfiguration2;
        }

        /// <summary>
        /// To Send request using specified URL.
        /// </summary>
        /// <param name="url">URL</param>
        /// <param name="methodType">Method type</param>
        /// <param name="data">Model</param>
        /// <param name="contentType">Content type.</param>
        /// <returns></returns>
        internal static string SendRequest(string url, string methodType, object data, string contentType = "application/x-www-form-urlencoded")
        {
            try
            {
                // This is thrown inside the try, so it passes through the catch below and is
                // rethrown unchanged.
                if (String.IsNullOrWhiteSpace(methodType)) throw new Exception("Method name not set.");

                string response = "";
                string dataToSend = "";
                using (CustomWebClient proxy = new CustomWebClient())
                {
                    proxy.Headers.Add("Content-Type", contentType);
                    if (methodType.ToLowerInvariant() == "get")
                    {
                        if (data != null)
                        {
                            // For GET the properties are joined as "a=1&b=2" and appended straight
                            // to the URL, so the URL must already end with "?" or "&". Values are
                            // escaped.
                            dataToSend = string.Join("&", data.GetType().GetProperties()
                                                 .Where(d=>d.GetValue(data, null)!=null)
                                 .Select(d => GetDataMemberNameIfAny(d) + "=" + System.Web.HttpUtility.UrlEncode(d.GetValue(data, null).ToString())).ToArray());
                            url = url + dataToSend;
                        }

                        response = proxy.DownloadString(url);
                    }
                    else
                    {
                        if (contentType == "application/x-www-form-urlencoded")
                        {
                            // The form body is built the same way, with values escaped; a null data
                            // object throws here.
                            dataToSend = string.Join("&", data.GetType().GetProperties()
                                                 .Where(d => d.GetValue(data, null) != null)
                                 .Select(d => GetDataMemberNameIfAny(d) + "=" + System.Web.HttpUtility.UrlEncode(d.GetValue(data, null).ToString())).ToArray());
                        }
                        else
                        {
                            // Any other content type sends the object as indented JSON; null data
                            // serializes to "null".
                            dataToSend = JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
                        }
                        response = proxy.UploadString(url, methodType, dataToSend);
                    }

                    // A blank or whitespace-only reply falls through to the final return null, so
                    // callers get null rather than an empty string.
                    if (!String.IsNullOrWhiteSpace(response))
                    {
                        return response;
                    }
                }
            }
            catch (Exception ex)
            {
                // An HTTP error with a response body is replaced by a new WebException that
                // carries only the body text. Any other exception, including a WebException with
                // no response, is rethrown as is.
                var wex = ex as WebException;
                if (wex != null && wex.Response != null)
                {
                    throw new WebException(new StreamReader(wex.Response.GetResponseStream()).ReadToEnd());
                }
                throw;
            }
            return null;
        }

        internal static string GetDataMemberNameIfAny(PropertyInfo property)
        {
            // When a [DataMember] attribute is present, its Name is used as the field name instead
            // of the property name.
            var dataMemberAttribute = property.GetCustomAttributes(typeof(DataMemberAttribute), false).FirstOrDefault() as DataMemberAttribute;
            if (dataMemberAttribute == null)
            {
                return property.Name;
            }
            return dataMemberAttribute.Name;
        }

        /// <summary>
        /// Overload that takes headers. A GET ignores data, the default content type is JSON, and
        /// the reply is returned as received, so an empty body comes back as an empty string rather
        /// than null.
        /// </summary>
        internal static string SendRequest(string url, string methodType, object data, List<KeyValuePair<string, string>> headers, string contentType = "application/json")
        {
            string response = null;
            string dataToSend = "";
            try
            {
                if (String.IsNullOrWhiteSpace(methodType)) throw new Exception("Method name not set.");

                using (CustomWebClient proxy = new CustomWebClient())
                {
                    proxy.Headers.Add("Content-Type", contentType);
                    if (headers != null && headers.Count > 0)
                    {
                        headers.ForEach(item =>
                        {
                            // Content-Type is added first, so an entry named exactly
                            // "Content-Type" in headers is skipped, as is any later repeat of a
                            // key already added; the first value wins.
                            if (!proxy.Headers.AllKeys.Contains(item.Key))
                            {
                                proxy.Headers.Add(item.Key, item.Value);
                            }
                        });
                    }
                    if (methodType.ToLowerInvariant() == "get")
                    {
                        response = proxy.DownloadString(url);
                    }
                    else
                    {
                        if (contentType == "application/x-www-form-urlencoded")
                        {
                            // Form encoding requires a non-null data object.
                            dataToSend = string.Join("&", data.GetType().GetProperties()
                                                 .Where(d => d.GetValue(data, null) != null)
                                 .Select(d => GetDataMemberNameIfAny(d) + "=" + System.Web.HttpUtility.UrlEncode(d.GetValue(data, null).ToString())).ToArray());
                        }
                        else
                        {
                            dataToSend = JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented);
                        }
                        response = proxy.UploadString(url, methodType, dataToSend);
                    }

                }
            }
            catch (Exception ex)
            {
                var wex = ex as WebException;
                if (wex != null && wex.Response != null)
                {
                    // Same error conversion as the other overload: the new exception's message is
                    // the HTTP error body.
                    throw new WebException(new StreamReader(wex.Response.GetResponseStream()).ReadToEnd());
                }
                throw;
            }
            return response;
        }

        internal static List<KeyValuePair<string, string>> GetDataFromJson(string[] keys, string json)
        {
            // One (key, text) pair is added for each requested key that resolves, in the order of
            // keys. Unresolved keys are omitted, so an empty list means nothing matched.
            List<KeyValuePair<string, string>> jsonData = new List<KeyValuePair<string, string>>();

            try
            {
                // The reply must be a JSON object; an array or invalid text throws, and the catch
                // below passes the exception on unchanged.
                JObject jObject = JObject.Parse(json);
                foreach (string key in keys)
                {
                    string[] subKeys;
                    JToken value = null;
                    if (Utility.IsComplexKey(key, out subKeys))
                    {
                        // Each path segment is walked from the root; once a segment is missing,
                        // value becomes null and the walk stops.
                        value = jObject;
                        foreach (string subKey in subKeys)
                        {
                            if (value == null) break;
                            // Each intermediate token must be an object, since GetData reduces
                            // arrays to their first element; a string or number partway along
                            // makes this cast throw.
                            value = GetData((JObject)value, subKey);
                        }
                    }
                    else
                    {
                        value = GetData(jObject, key);
                    }
                    if (value != null)
                    {
                        // ToString on a JSON value gives its plain text, while an object or array
                        // gives its formatted JSON.
                        jsonData.Add(new KeyValuePair<string, string>(key, value.ToString()));
                    }
                }

            }
            catch (Exception)
            {
                throw;
            }

            return jsonData;
        }

        internal static bool IsComplexKey(string key, out string[] subKeys)
        {
            if (key.Contains("{.}"))
            {
                // "users{.}email" splits into "users" and "email"; an empty segment, as in "a{.}",
                // is kept and simply fails to match.
                subKeys = key.Split(new string[] { "{.}" }, StringSplitOptions.None);
                return true;
            }
            subKeys = new string[0];
            return false;
        }

        internal static JToken GetData(JObject jObject, string key)
        {
            // Indexing by a name that is not present gives null.
            JToken value = jObject[key];
            if (value != null)
            {
                if (value.Type == JTokenType.Array)
                {
                    // An array resolves to its first element, or null when it is empty, so
                    // {"users":[{...},{...}]} only ever yields data from the first user.
                    return value.FirstOrDefault(); // just return first item
                }
                else
                {
                    return value;
                }
            }
            return null;
        }

        internal static OAuthTokenResponse GetTokenResponse(string response)
        {
            try
            {
                // The reply must be JSON that maps onto OAuthTokenResponse. A null reply, which
                // SendRequest returns for a blank body, makes the deserializer throw, and the
                // catch passes that exception on.
                return JsonConvert.DeserializeObject<OAuthTokenResponse>(response);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
