using System.Collections.Generic;
using System.Threading.Tasks;
using CropRecordsPCL.ServerConnection;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Used for SQLite ORM
    /// </summary>
    public interface IClientDeviceUser
    {
        /// <summary>
        /// The persisted primary key for the ClientDeviceUser.
        /// </summary>
        /// <value>The client device user ID</value>
        Guid ClientDeviceUserID { get; set; }

        /// <summary>
        /// This is the unique user id set on the server for the user.
        /// </summary>
        /// <value>Server Unique User Identifier</value>
        Guid UserID { get; set; }

        /// <summary>
        /// The username for the user (some implementation only)
        /// </summary>
        /// <value>User's name</value>
        string UserName { get; set; }

        /// <summary>
        /// The human friendly description of the user entered by the user
        /// </summary>
        /// <value>The user description.</value>
        string UserDescription { get; set; }

        /// <summary>
        /// Gets or sets the sync server URL.
        /// </summary>
        /// <value>The sync server.</value>
        string ServerName { get; set; }

        /// <summary>
        /// Indicates if the user should sync all of the farms
        /// that they are subscribed too. For field agents this
        /// will be set to false, and for farmers, it will be true (unless
        /// they donate some data to us, which would make it false).
        /// </summary>
        /// <value><c>true</c> if [sync all farms]; otherwise, <c>false</c>.</value>
        bool SyncAllFarms { get; set; }

        /// <summary>
        /// Holds the timezone of the user, in case the client device is in some other timezone.
        /// </summary>
        /// <value>The user time zone.</value>
        string UserTimeZone { get; set; }

        /// <summary>
        /// Indicates if this is an admin user on the device. And admin user
        /// has a lot more access rights than a non-admin user, so make sure
        /// they are enforcing the rights.
        /// </summary>
        /// <value><c>true</c> if this instance is administrator; otherwise, <c>false</c>.</value>
        bool IsAdministrator { get; set; }

        /// <summary>
        /// Gets or sets the client device identifier that the user is belongs to.
        /// </summary>
        /// <value>Client Device Identifier</value>
        Guid ClientDeviceID { get; set; }

        /// <summary>
        /// Indicates if the the device has been synced for the given user at
        /// least once.
        /// </summary>
        bool Initialized { get; set; }

        /// <summary>
        /// This persists the user row, which must be called after changing any of the settings
        /// above.
        /// </summary>
        void Save();

        void Delete();

        IContact IContact();

        /// <summary>
        /// Gets the farms with subscription active.
        /// </summary>
        /// <value>The farms with subscription active.</value>
        /// <param name="onlySubscribedOrNewFarms">If this is true, then it will fetch only subscribed or newly
        /// created farms, otherwise it will include all farms on the server that the user has access too.
        /// The only reason to fetch farms that aren't subscribed, is so the ui can let the user subscribe
        /// to them.</param>
        /// <param name="includeObsolete">By default obsolete farm will be filtered out. If this
        /// parameter is set to true, the obsolete farms will be included in the returned list</param>
        List<IFarm> IFarms(bool onlySubscribedOrNewFarms, bool includeObsolete);

        /// <summary>
        /// This records the sync queue position and returns whether it was stored.
        /// </summary>
        bool SetQueueSeq(string queueSeq);

        /// <summary>
        /// This re-reads the row from storage and returns false when it is no longer found.
        /// </summary>
        bool Reload();

        /// <summary>
        /// Gets or sets the contact idea of the logged in user.
        /// </summary>
        /// <value>The contact idea.</value>
        Guid ContactID { get; set; }

        Task<List<ILorbeBex>> ILorbeBexes();

        ICurrentUser CurrentUser { get; }

        MELLAREXServerConnection GetSRServerConnection();

        /// <summary>
        /// Indicates the type of device (iPad, iPhone, Windows, iPhoneOld)
        /// This UIDevice.CurrentDevice.Model
        /// </summary>
        string SyncType { get; set; }

        string AccessToken { get; set; }

        IClientDeviceUserLoginSettings LoginSettings { get; set; }

        /// <summary>
        /// File attachments (including photos) can be
        /// </summary>
        /// <value><c>true</c> if [automatic file download]; otherwise, <c>false</c>.</value>
        bool AutomaticFileDownload { get; set; }

        /// <summary>
        /// Gets or sets the file storage folder.
        /// </summary>
        /// <value>The file storage folder.</value>
        string RelativeFileStorageFolder { get; set; }

        /// <summary>
        /// Based on user preferences,
        /// Indicates if jobs are completed by default.
        /// </summary>
        /// <value><c>true</c> if [default new jobs to complete]; otherwise, <c>false</c>.</value>
        bool DefaultNewJobsToComplete { get; set; }

        /// <summary>
        /// The database paths are relative, so they stay valid if the device storage root changes.
        /// </summary>
        string RelativeUserDBPath { get; set; }

        string RelativeFileSyncDBPath { get; set; }

        string GetClientDeviceVersion();
    }
}
