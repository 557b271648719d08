/*
 * Runs the OAuth2 helper against a local sign-in server. SignInFixture starts the server on a free
 * port, writes an OAuthConfiguration.json with one entry per provider pointing at it, and loads
 * that file into the static OAuthConfiguration before the tests run. The tests then walk the
 * consent URL, the callback check, the code exchange, refresh, revoke and the renewal of a stored
 * account. Consent follows the server's redirect by hand, as a browser would, and SignIn chains it
 * with the helper calls. Because the configuration is static, reloading it in
 * ConfigurationSaveAndLoadRoundTrip affects every test that runs afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using SignInStandIn;
using Syncfusion.Dashboard.Service.Base;
using Syncfusion.Dashboard.Service.Base.OAuth;
using Syncfusion.Dashboard.Web.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Configuration;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Xunit;

namespace Tests.OAuth
{
	/// <summary>Starts the sign-in stand-in and loads an OAuthConfiguration.json pointing at it.</summary>
	public sealed class SignInFixture : IDisposable
	{
		/// <summary>
		/// Providers whose revoke URL has no "{0}" placeholder; every other provider gets
		/// "revoke/{0}", into which the helper puts a token or user id.
		/// </summary>
		static readonly string[] PlainRevoke = { "BaseCrm", "Box", "Salesforce", "Todoist", "Twitter" };
		public readonly SignInServer Server = SignInServer.StartOnFreePort();
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "oauth-" + Guid.NewGuid().ToString("N"));

		public SignInFixture()
		{
			Directory.CreateDirectory(Folder);
			var entries = new JArray();
			// Skip(1) leaves out the enum's first name, so no entry is written for it.
			foreach (var name in Enum.GetNames(typeof(OAuthProviderType)).Skip(1))
			{
				// Each provider gets its own lower-case path, so Google maps to BaseUrl +
				// "google/", the prefix the configuration test expects.
				string url = Server.BaseUrl + name.ToLowerInvariant() + "/";
				entries.Add(new JObject
				{
					["provider"] = name, ["clientId"] = name + "-client", ["clientSecret"] = name + "-secret",
					["authorizationUrl"] = url + "authorize?", ["tokenUrl"] = url + (name == "Facebook" ? "token?" : "token"),
					["tokenRefreshUrl"] = url + "refresh", ["meUrl"] = url + "me", ["apiUrl"] = url + "api",
					["tokenRevokeUrl"] = url + (PlainRevoke.Contains(name) ? "revoke" : "revoke/{0}")
				});
			}
			File.WriteAllText(Path.Combine(Folder, "OAuthConfiguration.json"), entries.ToString());
			// Must run after the file is written; the helpers read endpoints and client ids from
			// this static configuration.
			OAuthConfiguration.LoadConfiguration(Folder);
		}

		public void Dispose()
		{
			Server.Dispose();
			Directory.Delete(Folder, true);
		}
	}

	public class OAuthTests : IClassFixture<SignInFixture>
	{
		const string Redirect = "http://127.0.0.1/callback";
		readonly SignInFixture fixture;

		public OAuthTests(SignInFixture fixture) => this.fixture = fixture;

		/// <summary>
		/// The provider name is parsed ignoring case, so "google" works; the state "st-1" and the
		/// login hint are fixed.
		/// </summary>
		static OAuth2RequestParams Params(string provider, string service = null) => new OAuth2RequestParams
		{
			Provider = (OAuthProviderType)Enum.Parse(typeof(OAuthProviderType), provider, true), Service = service, State = "st-1", LoginAs = "ann@example.org"
		};

		/// <summary>Consent URL → stand-in → callback query, as a browser would follow it.</summary>
		static string Consent(string url)
		{
			// On a 302, this answers the Location query without its "?"; otherwise it answers the
			// page body, which the caller then validates as a callback.
			var request = (HttpWebRequest)WebRequest.Create(url);
			request.AllowAutoRedirect = false;
			using (var response = (HttpWebResponse)request.GetResponse())
			{
				return response.StatusCode == HttpStatusCode.Found
					? new Uri(response.Headers["Location"]).Query.TrimStart('?')
					: new StreamReader(response.GetResponseStream()).ReadToEnd();
			}
		}

		/// <summary>Signs in as 009 does: helper first, RedirectUrl set afterwards on the same params.</summary>
		static OAuthTokenResponse SignIn(string provider, string service = null)
		{
			// The service defaults to the provider name.
			var paramsModel = Params(provider, service ?? provider);
			var helper = new OAuth2Helper(paramsModel);
			// RedirectUrl is set after the helper is built; the consent-URL test shows that
			// redirect_uri still carries it.
			paramsModel.RedirectUrl = Redirect;
			var callback = Consent(helper.GetAuthenticationUrl());
			// The callback must validate before its code is exchanged.
			Assert.True(helper.ValidateAuthenticationResponse(callback));
			return helper.GetAccessToken(callback);
		}

		/// <summary>
		/// Each call gets a new random Id, so accounts never collide.
		/// </summary>
		static OAuthUserCredential Credential(string provider, OAuthTokenResponse token) => new OAuthUserCredential
		{
			Id = Guid.NewGuid().ToString(), Provider = Params(provider).Provider,
			AccessToken = token.AccessToken, RefreshToken = token.RefreshToken, UserId = token.UserId
		};

		[Fact]
		public void ConsentUrlCarriesClientScopeRedirectAndState()
		{
			var paramsModel = Params("google", "drive");
			var helper = new OAuth2Helper(paramsModel);
			paramsModel.RedirectUrl = Redirect;
			var query = new Uri(helper.GetAuthenticationUrl()).Query;
			Assert.Equal("Google-client", Utility.GetValueFromQueryString(query, "client_id"));
			// For the drive service, the scope must include "drive.readonly".
			Assert.Contains("drive.readonly", Utility.GetValueFromQueryString(query, "scope"));
			Assert.Equal(Redirect, Utility.GetValueFromQueryString(query, "redirect_uri"));
			Assert.Equal("st-1", Utility.GetValueFromQueryString(query, "state"));
		}

		[Fact]
		public void CallbackCheckNeedsCodeAndNoError()
		{
			var helper = new OAuth2Helper(Params("google"));
			// Valid only with a code and no error parameter.
			Assert.True(helper.ValidateAuthenticationResponse("provider=google&code=abc&state=s"));
			Assert.False(helper.ValidateAuthenticationResponse("provider=google&state=s"));
			Assert.False(helper.ValidateAuthenticationResponse("error=access_denied&state=s"));
		}

		[Theory]
		[InlineData("google")]      // form POST, nested e-mail list
		[InlineData("facebook")]    // GET exchange, lifetime computed locally
		[InlineData("freshbooks")]  // JSON POST, user id read from the profile
		[InlineData("salesforce")]  // profile read from the identity URL of the token reply
		[InlineData("todoist")]     // profile read by a JSON POST, lifetime computed locally
		public void CodeExchangeReadsTokensAndProfile(string provider)
		{
			var token = SignIn(provider);
			Assert.False(string.IsNullOrEmpty(token.AccessToken));
			Assert.False(string.IsNullOrEmpty(token.FullName));
			Assert.False(string.IsNullOrEmpty(token.Email));
			// ExpiresIn is a string and is parsed before the comparison.
			Assert.True(int.Parse(token.ExpiresIn) > 0);
			if (provider == "freshbooks")
			{
				Assert.NotNull(token.UserId);
				Assert.EndsWith(" Standin", token.FullName);
			}
		}

		[Theory]
		[InlineData("google")]
		[InlineData("salesforce")]
		[InlineData("zohocrm")]
		public void RefreshIssuesANewAccessToken(string provider)
		{
			var token = SignIn(provider);
			var credential = Credential(provider, token);
			// A helper that knows only the provider is enough; the refresh reads the rest from the
			// credential.
			var refreshed = new OAuth2Helper(new OAuth2RequestParams { Provider = credential.Provider }).RefreshAccessToken(credential.RefreshToken, credential);
			Assert.False(string.IsNullOrEmpty(refreshed.AccessToken));
			Assert.NotEqual(token.AccessToken, refreshed.AccessToken);
		}

		[Fact]
		public void ExpiredTokenIsRenewedOnceInPlaceOfTheStoredAccount()
		{
			string user = Guid.NewGuid().ToString("N");
			var credential = Credential("google", SignIn("google", "drive"));
			TestConfiguration.Restore();
			var writer = new OAuthSettingsWriter();
			// Stores the credential under a fresh user id, so the lookups below find only this
			// account.
			writer.SaveOAuthCredentials(credential, user, Tests.Service.DataServiceHelperTests.Postgres, "sql");

			// No expiry is stored, so the first request renews the token; the second finds it valid.
			var designer = new DashboardDesignerHelper();
			// No expiry is stored, so this call renews the token.
			var renewed = designer.GetOAuthUserDataForProvider("Google", user, "drive", credential.Id, Tests.Service.DataServiceHelperTests.Postgres);
			Assert.NotEqual(credential.AccessToken, renewed.AccessToken);
			designer.GetOAuthUserDataForProvider("Google", user, "drive", credential.Id, Tests.Service.DataServiceHelperTests.Postgres);
			// Single proves there is still one account, and its token equals the renewed one, so
			// the renewal replaced the stored account and the second call did not renew again.
			Assert.Equal(renewed.AccessToken, writer.GetOAuthUserCredentials(user, Tests.Service.DataServiceHelperTests.Postgres).Single().AccessToken);
		}

		[Theory]
		[InlineData("google")]      // GET revoke/{refresh token}
		[InlineData("buffer")]      // POST revoke/{access token}, empty body
		[InlineData("zohocrm")]     // POST revoke/{refresh token}, empty body
		[InlineData("freshbooks")]  // DELETE revoke/{user id}
		public void RevokeEndsTheGrant(string provider)
		{
			var credential = Credential(provider, SignIn(provider));
			var helper = new OAuth2Helper(new OAuth2RequestParams { Provider = credential.Provider });
			var first = helper.RevokeToken(credential);
			Assert.True(first.Status, first.Data);
			// Once the grant has ended, a second revoke must report failure.
			Assert.False(helper.RevokeToken(credential).Status);
		}

		[Fact]
		public void CredentialLookupById()
		{
			var helper = new OAuth2Helper(new OAuth2RequestParams { Provider = OAuthProviderType.SharePoint });
			var list = new List<OAuthUserCredential> { new OAuthUserCredential { Id = "a" }, new OAuthUserCredential { Id = "b" } };
			// The same instance comes back; an unknown id or a null list gives null.
			Assert.Same(list[1], helper.GetOAuthUserCredential(list, "b"));
			Assert.Null(helper.GetOAuthUserCredential(list, "c"));
			Assert.Null(helper.GetOAuthUserCredential(null, "b"));
		}

		[Fact]
		public void ConfigurationSaveAndLoadRoundTrip()
		{
			var folder = Path.Combine(fixture.Folder, "copy");
			Directory.CreateDirectory(folder);
			var before = OAuthConfiguration.Configuration;
			// Writes the loaded configuration into the new folder; the load after it replaces the
			// static configuration with what was written.
			OAuthConfiguration.SaveConfigurationToFile(folder);
			OAuthConfiguration.LoadConfiguration(folder);
			var google = OAuthConfiguration.Configuration.Single(c => c.Provider == OAuthProviderType.Google);
			Assert.Equal(before.Count, OAuthConfiguration.Configuration.Count);
			// The placeholder in the revoke URL must come back unformatted.
			Assert.Equal(fixture.Server.BaseUrl + "google/revoke/{0}", google.TokenRevokeUrl);
			Assert.Equal("Google-secret", google.ClientSecret);
			// A missing folder surfaces as an IOException or one of its subtypes.
			Assert.Throws<IOException>(() => OAuthConfiguration.LoadConfiguration(Path.Combine(folder, "missing")));
		}
	}
}
