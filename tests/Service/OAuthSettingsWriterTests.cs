/*
 * Saves and reads OAuth credentials per user through OAuthSettingsWriter against the Postgres
 * connection from DataServiceHelperTests. It checks that a user with nothing saved gets null, and
 * that a user's saves accumulate in save order.
 */
using System;
using System.Linq;
using Syncfusion.Dashboard.Service.Base.OAuth;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Xunit;

namespace Tests.Service
{
	public class OAuthSettingsWriterTests
	{
		[Fact]
		public void CredentialsAreKeptPerUserInTheConfiguredIntermediateDatabase()
		{
			// This must run first so the IntermediateDatabaseType setting is found when the writer
			// reads it.
			TestConfiguration.Restore();
			var writer = new OAuthSettingsWriter();
			string user = Guid.NewGuid().ToString("N");
			// A random user id has no stored rows, and the result is null rather than an empty
			// list.
			Assert.Null(writer.GetOAuthUserCredentials(user, DataServiceHelperTests.Postgres));

			// The designer passes "sql"; the IntermediateDatabaseType setting (postgresql) decides.
			writer.SaveOAuthCredentials(new OAuthUserCredential { Id = "a", Provider = OAuthProviderType.Google, AccessToken = "t1" }, user, DataServiceHelperTests.Postgres, "sql");
			writer.SaveOAuthCredentials(new OAuthUserCredential { Id = "b", Provider = OAuthProviderType.Box, RefreshToken = "r2" }, user, DataServiceHelperTests.Postgres, "sql");

			var stored = writer.GetOAuthUserCredentials(user, DataServiceHelperTests.Postgres);
			// The second save adds to the first rather than replacing it, and each credential
			// keeps whichever token it was given.
			Assert.Equal(new[] { "a:Google:t1", "b:Box:r2" }, stored.Select(i => i.Id + ":" + i.Provider + ":" + (i.AccessToken ?? i.RefreshToken)));
			Assert.Null(writer.GetOAuthUserCredentials(Guid.NewGuid().ToString("N"), DataServiceHelperTests.Postgres));
		}
	}
}
