/*
 * Defines ServerUser, a plain holder for a user name, full name and server, and a set of extension
 * methods on IDashboardServer. Each extension calls the server method of the same name with the
 * same arguments plus CancellationToken.None, so callers that need no cancellation can leave out
 * the token. The awaited result is passed back unchanged, and any exception from the server call
 * surfaces to the caller when awaited.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Syncfusion.Dashboard.Core.Runtime.Server
{
    /// <summary>
    /// Carries only the three settable strings below, with no constructor logic or validation, so
    /// any of them can be null.
    /// </summary>
    public sealed class ServerUser
    {
        /// <summary>
        /// User name
        /// </summary>
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// Full name
        /// </summary>
        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// Server
        /// </summary>
        public string Server
        {
            get;
            set;
        }
    }

    /// <summary>
    /// None of these calls can be cancelled once started, because the token passed along is always
    /// CancellationToken.None.
    /// </summary>
    public static class Extensions
    {
        public static async Task<string> GenerateStartFileAsync(this IDashboardServer server, string serverCommand)
        {
            return await server.GenerateStartFileAsync(serverCommand, CancellationToken.None);
        }

        public static async Task<IEnumerable<IServerItemDetail>> GetServerItemsAsync(this IDashboardServer server, ServerPublishType type)
        {
            return await server.GetServerItemsAsync(type, CancellationToken.None);
        }

        public static async Task<OperationResult<bool>> LoginAsync(this IDashboardServer server, string serverString, string username, string password)
        {
            return await server.LoginAsync(serverString, username, password, CancellationToken.None);
        }

        public static async Task LogoutAsync(this IDashboardServer server)
        {
            await server.LogoutAsync(CancellationToken.None);
        }

        public static async Task UpdateFavoriteSettingsAsync(this IDashboardServer server, bool isFAV, Guid id)
        {
            await server.UpdateFavoriteSettingsAsync(isFAV, id, CancellationToken.None);
        }

        public static async Task<bool> IsItemPresentAsync(this IDashboardServer server, string title, IServerPublishCategory category, ServerPublishType type)
        {
            return await server.IsItemPresentAsync(title, category, type, CancellationToken.None);
        }

        public static async Task<OperationResult<string>> DownloadItemToFileAsync(this IDashboardServer server, Guid id, ServerPublishType type)
        {
            return await server.DownloadItemToFileAsync(id, type, CancellationToken.None);
        }

        /// <summary>
        /// All eight publish arguments are forwarded in the same order ahead of the token, so any
        /// change to the parameter order here must match the IDashboardServer overload.
        /// </summary>
        public static async Task<OperationResult<Guid>> PublishItemAsync(this IDashboardServer server, string filePath, string title, string versionComment, string description, IServerPublishCategory category, ServerPublishType type, bool isPublic, bool update)
        {
            return await server.PublishItemAsync(filePath, title, versionComment, description, category, type, isPublic, update, CancellationToken.None);
        }
    }
}
