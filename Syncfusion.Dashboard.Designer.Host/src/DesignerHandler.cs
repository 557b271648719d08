using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Configuration;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Service.Base;
using Syncfusion.Dashboard.Service.Base.Cache;
using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;

namespace Syncfusion.Dashboard.Designer.Host
{
    /// <summary>
    /// The designer's web host: serves every request under designer/ (web.config) and hands each to the
    /// DashboardDesignerHelper job it names.
    /// <list type="bullet">
    /// <item>POST designer/ with the designer's JSON: the designer actions (PostDesignerAction, by "designerAction").</item>
    /// <item>GET designer/OAuthAuthorize?provider=..&amp;service=..: redirects to the provider's consent page;
    /// the provider comes back to designer/OAuthCallback, which stores the account (ProcessOAuthToken).</item>
    /// <item>designer/SignIn with userName: the token of a signed-in user (SignIn).</item>
    /// <item>designer/UploadFile: a data file goes to DataServiceHelper.SaveFile, any other to App_Data/Uploads.</item>
    /// <item>designer/&lt;Method&gt;: the public DashboardDesignerHelper method, or this host's own
    /// IDashboardDesignerController member, of that name; its arguments are taken by name from the JSON body
    /// (or the query string), an uploaded file, the ClientID header and this host.</item>
    /// </list>
    /// </summary>
    public class DesignerHandler : IHttpHandler, IDashboardDesignerController
    {
        #region Fields

        /// <summary>
        /// The application's folder (web.config, App_Data).
        /// </summary>
        private static string applicationFolder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The files a file data source reads (csv, json, Excel): an upload of one goes to the client's
        /// DesignTimeCache/files (DataServiceHelper.SaveFile).
        /// </summary>
        private static readonly string[] DataFileExtensions = { ".csv", ".json", ".xls", ".xlsx" };

        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };

        #endregion

        #region Application start

        /// <summary>
        /// Application start (Global.asax): the connection plug-ins (the SQL Server and client-mode plug-ins in
        /// binFolder/Plugins/Connections), the OAuth providers (App_Data/OAuthConfiguration.json) and the
        /// application's folder for the host's own files.
        /// </summary>
        /// <param name="appFolder">The application's folder</param>
        /// <param name="binFolder">The folder of the application's assemblies</param>
        public static void Start(string appFolder, string binFolder)
        {
            applicationFolder = appFolder;
            CoreConfiguration.Instance = new RuntimeConfiguration<IConnectionPlugin, IWidgetPlugin>(Path.Combine(binFolder, "Plugins", "Connections"), string.Empty);
            OAuthConfiguration.LoadConfiguration(Path.Combine(appFolder, "App_Data"));
        }

        #endregion

        #region Sign-in

        /// <summary>
        /// Signs a user in, in the dashboard server's stead: caches the user under a new token, which the
        /// requests then carry in their Authorization header (read by DashboardDesignerHelper).
        /// </summary>
        /// <param name="userName">The user's name, also the user's id</param>
        /// <returns>The token</returns>
        public static string SignIn(string userName)
        {
            string token = Guid.NewGuid().ToString("N");
            new CacheManager().AddToCache(token, new CacheModel { Token = token, UserId = userName, UserName = userName });
            return token;
        }

        #endregion

        #region IHttpHandler

        /// <summary>
        /// Gets a value telling whether an instance may serve several requests: no, each request gets its own.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// Routes the request by the path segment after designer/ and writes the job's answer as JSON.
        /// </summary>
        /// <param name="context">The request</param>
        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            HttpResponse response = context.Response;
            string path = request.Path;
            int index = path.LastIndexOf("designer/", StringComparison.OrdinalIgnoreCase);
            string route = index < 0 ? string.Empty : path.Substring(index + "designer/".Length).Trim('/');
            object result;
            try
            {
                JObject body = ReadBody(request);
                switch (route)
                {
                    case "":
                    case "PostDesignerAction":
                        result = this.PostDesignerAction(body.ToObject<Dictionary<string, object>>()).GetAwaiter().GetResult();
                        break;
                    case "OAuthAuthorize":
                        OAuth2RequestParams parameters = new OAuth2RequestParams();
                        if (!Utility.ValidateQueryStringForRequestModel(ref parameters, request.QueryString.ToString()))
                        {
                            throw new ArgumentException("provider and service (or services) are required");
                        }

                        parameters.BaseUrl = request.QueryString["baseurl"];
                        parameters.ClientId = request.QueryString["clientid"];
                        parameters.LoginAs = request.QueryString["login_hint"];
                        parameters.State = request.QueryString["state"];
                        OAuth2Helper helper = new OAuth2Helper(parameters);
                        parameters.RedirectUrl = Uri.EscapeDataString(CallbackUrl(request));
                        response.StatusCode = 302;
                        response.RedirectLocation = helper.GetAuthenticationUrl();
                        return;
                    case "SignIn":
                        result = SignIn((string)Value(body, "userName"));
                        break;
                    case "UploadFile":
                        HttpPostedFile upload = PostedFile(request);
                        result = upload != null && DataFileExtensions.Contains(Path.GetExtension(upload.FileName).ToLowerInvariant())
                            ? new DataServiceHelper(NewDesigner(request, body.ToObject<Dictionary<string, object>>()).ClientId).SaveFile(upload.InputStream, Path.GetFileName(upload.FileName))
                            : (object)this.UploadFile(upload);
                        break;
                    case "OAuthCallback":
                        result = new DashboardDesignerHelper().ProcessOAuthToken(request.QueryString.ToString(), Uri.EscapeDataString(CallbackUrl(request)), request.QueryString["accountId"]);
                        break;
                    default:
                        result = this.Invoke(route, body, request);
                        break;
                }
            }
            catch (Exception ex)
            {
                Exception error = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                response.StatusCode = error is MissingMethodException ? 404 : 500;
                result = new { HasError = true, Message = error.Message };
            }

            Stream stream = result as Stream;
            if (stream != null)
            {
                response.ContentType = "application/octet-stream";
                stream.CopyTo(response.OutputStream);
                return;
            }

            response.ContentType = "application/json";
            response.Write(JsonConvert.SerializeObject(result, JsonSettings));
        }

        #endregion

        #region IDashboardDesignerController

        /// <summary>
        /// The designer actions: the colour and min/max requests go to GetDesignerColor, an extract request
        /// (extractionDetails) to ProcessExtractDesigner, every other one to ProcessDesignerRequest.
        /// </summary>
        /// <param name="jsonResult">The designer's request</param>
        /// <returns>The action's answer</returns>
        public Task<object> PostDesignerAction(Dictionary<string, object> jsonResult)
        {
            DashboardDesignerHelper designer = NewDesigner(HttpContext.Current.Request, jsonResult);
            HttpPostedFile file = PostedFile(HttpContext.Current.Request);
            object action;
            jsonResult.TryGetValue("designerAction", out action);
            if (jsonResult.ContainsKey("extractionDetails"))
            {
                return designer.ProcessExtractDesigner(jsonResult, this, file, designer.ClientId);
            }

            if (jsonResult.ContainsKey("colorSet") || string.Equals(action?.ToString(), "GetMinMax", StringComparison.OrdinalIgnoreCase))
            {
                return designer.GetDesignerColor(designer.ClientId, jsonResult);
            }

            return designer.ProcessDesignerRequest(jsonResult, designer.ClientId, file, this);
        }

        /// <summary>
        /// Stores every uploaded file of the request in App_Data/Uploads.
        /// </summary>
        public void UploadReportAction()
        {
            HttpFileCollection files = HttpContext.Current.Request.Files;
            for (int i = 0; i < files.Count; i++)
            {
                this.UploadFile(files[i]);
            }
        }

        /// <summary>
        /// Stores an image (Base64, optionally as a data: URL) under its key in App_Data/Images.
        /// </summary>
        /// <param name="key">Image key</param>
        /// <param name="image">Image</param>
        /// <returns>The image's path in the application</returns>
        public object GetImage(string key, string image)
        {
            string file = Path.Combine(Folder("Images"), Path.GetFileName(key));
            File.WriteAllBytes(file, Convert.FromBase64String(image.Substring(image.IndexOf(',') + 1)));
            return this.GetFilePath(key);
        }

        /// <summary>
        /// Stores an uploaded file in App_Data/Uploads.
        /// </summary>
        /// <param name="httpPostedFile">File</param>
        /// <returns>Whether a file was stored</returns>
        public bool UploadFile(HttpPostedFile httpPostedFile)
        {
            if (httpPostedFile == null)
            {
                return false;
            }

            httpPostedFile.SaveAs(Path.Combine(Folder("Uploads"), Path.GetFileName(httpPostedFile.FileName)));
            return true;
        }

        /// <summary>
        /// Gets an uploaded file of App_Data/Uploads.
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="isOverride">Whether a file not there yet (to be written) is wanted too</param>
        /// <returns>The file, or null</returns>
        public FileModel GetFile(string filename, bool isOverride)
        {
            string file = Path.Combine(Folder("Uploads"), Path.GetFileName(filename));
            return File.Exists(file) || isOverride ? Model(file) : null;
        }

        /// <summary>
        /// Gets the application's data files of a type (App_Data and its folders; images in App_Data/Images).
        /// </summary>
        /// <param name="fileType">file type</param>
        /// <returns>The files</returns>
        public List<FileModel> GetFiles(FileType fileType)
        {
            string folder = fileType == FileType.Image ? Folder("Images") : Folder(string.Empty);
            string pattern = fileType == FileType.Image ? "*" : "*." + fileType.ToString().ToLowerInvariant();
            return Directory.GetFiles(folder, pattern, SearchOption.AllDirectories).OrderBy(i => i, StringComparer.Ordinal).Select(Model).ToList();
        }

        /// <summary>
        /// Gets the path of an image stored by GetImage.
        /// </summary>
        /// <param name="key">Image Key</param>
        /// <returns>The path, relative to the application</returns>
        public string GetFilePath(string key)
        {
            return "App_Data/Images/" + Path.GetFileName(key);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs the method named by the route on a new DashboardDesignerHelper (or on this host), choosing among
        /// overloads the one whose parameters the request fills best.
        /// </summary>
        private object Invoke(string route, JObject body, HttpRequest request)
        {
            DashboardDesignerHelper designer = NewDesigner(request, body.ToObject<Dictionary<string, object>>());
            var candidates = typeof(DashboardDesignerHelper).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Select(i => new { Method = i, Target = (object)designer })
                .Concat(typeof(IDashboardDesignerController).GetMethods().Select(i => new { Method = i, Target = (object)this }))
                .Where(i => i.Method.Name == route && !i.Method.IsSpecialName)
                .Select(i => new { i.Method, i.Target, Arguments = this.Bind(i.Method.GetParameters(), body, request, designer) })
                .Where(i => i.Arguments != null)
                .OrderByDescending(i => i.Method.GetParameters().Count(p => Value(body, p.Name) != null))
                .ToList();
            if (candidates.Count == 0)
            {
                throw new MissingMethodException("No job " + route + " for these arguments");
            }

            var chosen = candidates[0];
            object result = chosen.Method.Invoke(chosen.Method.IsStatic ? null : chosen.Target, chosen.Arguments);
            Type returnType = chosen.Method.ReturnType;
            if (result is Task)
            {
                ((Task)result).GetAwaiter().GetResult();
                result = returnType.IsGenericType ? returnType.GetProperty("Result").GetValue(result) : null;
            }

            return returnType == typeof(void) || returnType == typeof(Task) ? (object)true : result;
        }

        /// <summary>
        /// The arguments of a method from the request, or null when a required one is missing.
        /// </summary>
        private object[] Bind(ParameterInfo[] parameters, JObject body, HttpRequest request, DashboardDesignerHelper designer)
        {
            object[] arguments = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                ParameterInfo parameter = parameters[i];
                Type type = parameter.ParameterType;
                JToken value = Value(body, parameter.Name);
                if (typeof(IDashboardDesignerController).IsAssignableFrom(type))
                {
                    arguments[i] = this;
                }
                else if (type == typeof(HttpPostedFile))
                {
                    arguments[i] = PostedFile(request);
                }
                else if (value != null && value.Type != JTokenType.Null)
                {
                    if (type == typeof(string))
                    {
                        arguments[i] = value is JValue ? value.ToObject(type) : value.ToString(Formatting.None);
                    }
                    else
                    {
                        // A query string or form field carries an object or list as JSON text.
                        arguments[i] = value.Type == JTokenType.String && !type.IsValueType && type != typeof(object) ? JsonConvert.DeserializeObject((string)value, type) : value.ToObject(type);
                    }
                }
                else if (parameter.Name.Equals("clientId", StringComparison.OrdinalIgnoreCase))
                {
                    arguments[i] = designer.ClientId;
                }
                else if (type.IsAssignableFrom(typeof(Dictionary<string, object>)))
                {
                    arguments[i] = body.ToObject<Dictionary<string, object>>();
                }
                else if (parameter.IsOptional)
                {
                    arguments[i] = parameter.DefaultValue;
                }
                else if (type.IsClass && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    arguments[i] = Activator.CreateInstance(type);
                }
                else
                {
                    return null;
                }
            }

            return arguments;
        }

        /// <summary>
        /// A designer for the request: the Authorization header (read by its constructor), the client id
        /// (header ClientID, else clientId in the query or the body) and that client's draft.
        /// </summary>
        private static DashboardDesignerHelper NewDesigner(HttpRequest request, IDictionary<string, object> body)
        {
            object clientId = request.Headers["ClientID"] ?? request.QueryString["clientId"];
            if (clientId == null)
            {
                clientId = body.FirstOrDefault(i => i.Key.Equals("clientId", StringComparison.OrdinalIgnoreCase)).Value;
            }

            DashboardDesignerHelper designer = new DashboardDesignerHelper { ClientId = clientId?.ToString() };
            if (!string.IsNullOrEmpty(designer.ClientId))
            {
                designer.LoadDashboard(designer.ClientId);
            }

            return designer;
        }

        /// <summary>
        /// The request's JSON body, with the query string's and form's values added where the body has none (a
        /// form post is left to Form and Files).
        /// </summary>
        private static JObject ReadBody(HttpRequest request)
        {
            string text = request.ContentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) || request.ContentType.StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase)
                ? string.Empty
                : new StreamReader(request.InputStream).ReadToEnd();
            JObject body = text.TrimStart().StartsWith("{", StringComparison.Ordinal) ? JObject.Parse(text) : new JObject();
            foreach (var values in new[] { request.QueryString, request.Form })
            {
                foreach (string key in values.AllKeys.Where(i => i != null && body[i] == null))
                {
                    body[key] = values[key];
                }
            }

            return body;
        }

        /// <summary>
        /// The body's value of a name, in any case.
        /// </summary>
        private static JToken Value(JObject body, string name)
        {
            return body.GetValue(name, StringComparison.OrdinalIgnoreCase);
        }

        private static HttpPostedFile PostedFile(HttpRequest request)
        {
            return request.Files.Count > 0 ? request.Files[0] : null;
        }

        /// <summary>
        /// The address the provider sends the browser back to: designer/OAuthCallback with the sign-in's own
        /// query (provider, service, baseurl, ...) without what the provider adds or only the consent page reads.
        /// </summary>
        private static string CallbackUrl(HttpRequest request)
        {
            string[] skipped = { "code", "state", "error", "error_description", "login_hint" };
            var query = request.QueryString.AllKeys.Where(i => i != null && !skipped.Contains(i))
                .Select(i => i + "=" + HttpUtility.UrlEncode(request.QueryString[i]));
            string path = request.Path.Substring(0, request.Path.LastIndexOf('/') + 1) + "OAuthCallback";
            return request.Url.GetLeftPart(UriPartial.Authority) + path + "?" + string.Join("&", query);
        }

        /// <summary>
        /// A folder of App_Data, created when missing.
        /// </summary>
        private static string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(applicationFolder, "App_Data", name)).FullName;
        }

        private static FileModel Model(string file)
        {
            string relative = file.Substring(applicationFolder.TrimEnd('/', '\\').Length + 1).Replace('\\', '/');
            return new FileModel { Name = Path.GetFileName(file), Path = relative, Value = relative };
        }

        #endregion
    }
}
