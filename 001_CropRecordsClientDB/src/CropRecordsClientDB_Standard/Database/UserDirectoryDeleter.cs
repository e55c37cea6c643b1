using CropRecordsClientDB;
using CropRecordsClientDB_Standard.Models.UserDeletion;
using NLog;

namespace CropRecordsClientDB_Standard.Database
{
    /// <summary>
    /// Deletes user folders listed in the login database, removing each entry only after its folder
    /// has been deleted or found missing.
    /// </summary>
    public class UserDirectoryDeleter
    {

        private readonly DBInfo _loginDBInfo;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public UserDirectoryDeleter(DBInfo loginDBInfo)
        {
            _loginDBInfo = loginDBInfo;
        }

        public bool CheckIfAnyDirectoriesNeedDeleted()
        {
            // Reads the pending list fresh from the database each time. Nothing is cached between
            // calls.
            return UserDirectoryDeletion_Manager.GetFilePathsToDelete(_loginDBInfo).Count > 0;
        }

        public void DeleteAnyDirectoriesThatNeedDeleted()
        {
            // Each folder is handled on its own, so one failure does not stop the rest.
            foreach (var directory in UserDirectoryDeletion_Manager.GetFilePathsToDelete(_loginDBInfo))
            {
                DeleteSingleDirectory(directory);
            }
        }

        private void DeleteSingleDirectory(string directoryThatNeedsToBeDeleted)
        {
            try
            {

                if (Directory.Exists(directoryThatNeedsToBeDeleted))
                {
                    // Recursive delete. The record is removed after this call, so if the delete
                    // throws, the path stays listed for a later attempt.
                    Directory.Delete(directoryThatNeedsToBeDeleted, true);
                }
                UserDirectoryDeletion_Manager.DeleteFilePathToDelete(_loginDBInfo, directoryThatNeedsToBeDeleted);

                // Logged whenever no exception is thrown, including when the folder did not exist.
                _logger.Error("UserDirectoryDeleter Deleted " + directoryThatNeedsToBeDeleted);
            }
            catch (Exception e)
            {
                _logger.Error($"UserDirectoryDeleter Failed to delete {directoryThatNeedsToBeDeleted}, {e}");
            }
        }








    }
}
