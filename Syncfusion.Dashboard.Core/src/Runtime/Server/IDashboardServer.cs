/*
 * Abstracts a remote dashboard server: login and logout, listing, checking, downloading and
 * publishing dashboards, data sources and widgets, plus current user, user and category data and
 * favorites. Every operation is asynchronous and takes a CancellationToken, and login, download
 * and publish wrap their results in OperationResult.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Syncfusion.Dashboard.Core.Runtime.Server
{
    public enum ServerPublishType
    {
        Dashboard,
        Datasource,
        Widget,
        None
    }

    public interface IDashboardServer
    {
        ServerUser CurrentUser { get; }
        string Uri { get; }
        IEnumerable<ServerUser> UserDetails { get; }
        IEnumerable<IServerPublishCategory> Categories { get; }

        Task<string> GenerateStartFileAsync(string serverCommand, CancellationToken token);

        // API Methods
        Task<IEnumerable<IServerItemDetail>> GetServerItemsAsync(ServerPublishType type, CancellationToken token);

        Task<OperationResult<bool>> LoginAsync(string server, string username, string password, CancellationToken token);

        Task LogoutAsync(CancellationToken token);

        Task UpdateFavoriteSettingsAsync(bool isFAV, Guid id, CancellationToken token);

        /// <summary>
        /// Looks an item up by title within one category and one publish type.
        /// </summary>
        Task<bool> IsItemPresentAsync(string title, IServerPublishCategory category, ServerPublishType type, CancellationToken token);

        /// <summary>
        /// The result carries a string, not the item's contents.
        /// </summary>
        Task<OperationResult<string>> DownloadItemToFileAsync(Guid id, ServerPublishType type, CancellationToken token);

        /// <summary>
        /// The same call handles new and updated items through the update flag, and the Guid comes
        /// back inside OperationResult.
        /// </summary>
        Task<OperationResult<Guid>> PublishItemAsync(string filePath, string title, string versionComment, string description, IServerPublishCategory category, ServerPublishType type, bool isPublic, bool update, CancellationToken token);
    }

    /// <summary>
    /// Id is read-only while Name can be reassigned.
    /// </summary>
    public interface IServerItemDetail
    {
        Guid Id { get; }

        string Name { get; set; }
    }

    /// <summary>
    /// Both members are read-only.
    /// </summary>
    public interface IServerPublishCategory
    {
        Guid Id { get; }

        string Name { get; }
    }
}
