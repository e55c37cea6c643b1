/*
 * Keeps one DeletedAccountsChecker per server name in a static dictionary for the life of the
 * process. The first call for a name builds a checker with a desktop deleter over the given
 * LoginDB. Later calls with that name return the cached checker and ignore the server and loginDb
 * passed in. Example: a second call for "A" with a different LoginDB still gets the first checker.
 */
using CropRecordsPCL;
using System.Collections.Generic;

namespace DalbeZo.Views.Login.CheckForDeletedAccounts
{
    public class DeletedAccountsCheckerSingulator
    {
        static Dictionary<string, DeletedAccountsChecker> _deletedAccountsCheckerDictionary = new Dictionary<string, DeletedAccountsChecker>();

        public static DeletedAccountsChecker GetDeletedAccountsChecker(CropRecordsPCL.Sync.CropRecordsServer cropRecordsServer, 
                                                    CropRecordsClientDB.LoginDB loginDb, string serverName)
        {
            if (_deletedAccountsCheckerDictionary.ContainsKey(serverName))
            {
                return _deletedAccountsCheckerDictionary[serverName];
            }

            var deletedAccountDeleter = new DeletedAccountsDeleter_Desktop(loginDb);
            var deletedAccountsChecker = new DeletedAccountsChecker(NLogILoggerFactory.GetILogger<DeletedAccountsChecker>(), cropRecordsServer, deletedAccountDeleter);
            _deletedAccountsCheckerDictionary.Add(serverName, deletedAccountsChecker);
            return deletedAccountsChecker;
        }
    }
}
