/*
 * Brings a device's login, per-user and file-sync databases forward by walking a chain of steps
 * keyed on a version string held in DeviceSettingsDB. UpdateDatabases first runs two
 * login-database updates unconditionally. It then tests the stored version against separate if
 * blocks in ascending order. Most matching blocks change LoginDB, or the UserDB or FileSyncDB of
 * each ClientDeviceUser, then record the next version and pause. Each test rereads the version, so
 * one call cascades from any recognised value up to 1243. Two local flags let some later steps
 * skip within the same call, and any exception stops the chain and yields false.
 */
using System;
using System.Threading;
using CropRecordsClientDB;
using static DalbeZo.App;

namespace DalbeZo.Process.Startup
{
    /// <summary>
    /// Has no fields: all state lives in the databases reached through _App, so each call starts
    /// from whatever version DeviceSettingsDB holds at that moment.
    /// </summary>
    public class DatabaseUpdater
    {
        /// <summary>
        /// Returns true when the try body runs to its end, including when the stored version
        /// matches no block, and false after any exception. The callback takes a status message and
        /// a percentage: it gets 50 at the start, then further reports from the 1132 step on. A
        /// null callback throws at the first report, and a null _App throws before any versioned
        /// step. Both end in the catch, so the method returns false.
        /// </summary>
        public static bool UpdateDatabases(DalbeZo.Views.CropRecordsApp _App, StartupProcessStatusDelegate startupProcessStatusCallback)
        {
            // Starts false and becomes true only in the last statement of the try, so an exception
            // at any point leaves it false.
            bool updateSuccessful = false;

            // One try covers the whole chain. A step that throws abandons every later step for
            // this call, while steps already finished keep their recorded version, so the next
            // call resumes at the step that threw.
            try
            {
                // Built once and passed to every LoginDBManager.ClientDeviceUsers call below, so
                // each enumeration of device users shares one launcher bound to _App.
                CropRecordsClientDB.ClientDeviceUserLoginSettings ClientDeviceUserLoginSettings = new CropRecordsClientDB.ClientDeviceUserLoginSettings()
                {
                    JalmeDorLoginLauncher = new DalbeZo.Login.JalmeDorLoginLauncher_Desktop(_App)
                };

                // Sent before any database is touched, so a caller always sees this message first,
                // even when no step needs to run.
                startupProcessStatusCallback("Updating database...", 50);

                // Update1a and Update2 run on every call, whatever version is stored and before
                // the chain starts. They work on the login database's dbinfo rather than on any
                // user's database. If either throws, no versioned step runs.
                CropRecordsClientDB.ClientDeviceUser_DB.Update1a(_App.Data.LoginDB.dbinfo);
                CropRecordsClientDB.ClientDeviceUser_DB.Update2(_App.Data.LoginDB.dbinfo);

                if (_App.Data.DeviceSettingsDB.Version == "3.0.0.0")
                {
                    // ClientDeviceUsers is called afresh in every block, so each step enumerates
                    // the current set of users. With no users the loop body never runs, and the
                    // version is still advanced.
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        // If this throws for some user, users earlier in the list keep the change
                        // and the stored value stays 3.0.0.0. The next call then repeats the step
                        // for every user, those already done included.
                        CropRecordsClientDB.DatabaseFixes.Fix1(ClientDeviceUser);
                    }
                    // The new version is written only after the loop has finished for all users,
                    // which is what makes a failed step repeat on the next call. The following if
                    // depends on Version now returning the value just set.
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.35.0");
                    // Blocks the calling thread for one second. Every step that runs adds such a
                    // pause, so a device many steps behind waits at least that many seconds before
                    // the method returns.
                    Thread.Sleep(1000);
                }
                if (_App.Data.DeviceSettingsDB.Version == "3.0.35.0")
                {
                    // A fresh enumeration: the list from the previous step is not reused, so this
                    // loop reflects the users as they stand after that step.
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        CropRecordsClientDB.DatabaseFixes.Fix2(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.52.0");
                    Thread.Sleep(1000);
                }
                // This step changes the login database once per device before looping over users,
                // so CreateTableDataRequests runs a single time however many users there are.
                if (_App.Data.DeviceSettingsDB.Version == "3.0.52.0")
                {
                    _App.Data.LoginDB.CreateTableDataRequests();
                    // The only half-second pause in the chain; all the others last one second.
                    Thread.Sleep(500);

                    // Users are enumerated only after the login-database change has returned, so
                    // every Fix3 call comes after CreateTableDataRequests.
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        CropRecordsClientDB.DatabaseFixes.Fix3(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.71.0");
                    Thread.Sleep(1000);
                }
                // Here and in several later steps each user gets two calls in order: a
                // UserDbUpdates method on that user's UserDB, then a DatabaseFixes call for the
                // same user. The second call runs only once the first has returned without
                // throwing.
                if (_App.Data.DeviceSettingsDB.Version == "3.0.71.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update03_Create_FieldWorkOrderPriority_Table();

                        // Runs for this user right after the UserDbUpdates call above. A throw in
                        // either call stops the loop with the version still at 3.0.71.0.
                        CropRecordsClientDB.DatabaseFixes.Fix4_RequestFieldWorkOrderPriorities(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.72.0");
                    Thread.Sleep(1000);
                }
                if (_App.Data.DeviceSettingsDB.Version == "3.0.72.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update04_Create_CompanyCropHealths_Table();

                        CropRecordsClientDB.DatabaseFixes.Fix5_RequestCompanyCropHealths(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.79.0");

                    Thread.Sleep(1000);
                }
                if (_App.Data.DeviceSettingsDB.Version == "3.0.79.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update05_ALTER_CropPlantingYield_Table();

                        CropRecordsClientDB.DatabaseFixes.Fix6_RequestCropPlantingYields(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.86.0"); 
                    Thread.Sleep(1000);
                }
                // Two calls per user again; Fix7 receives the same ClientDeviceUser whose UserDB
                // was just updated.
                if (_App.Data.DeviceSettingsDB.Version == "3.0.86.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update06_Create_FieldVRDefaults_Table();
                        CropRecordsClientDB.DatabaseFixes.Fix7_RequestFieldVRDefaults(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.92.0");
                    Thread.Sleep(1000);
                }
                // This step has only the UserDbUpdates call and no DatabaseFixes call, so each
                // user's UserDB is changed and nothing more is done for that user.
                if (_App.Data.DeviceSettingsDB.Version == "3.0.92.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update07_Create_ZoneConfigs_Tables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.98.0");
                    Thread.Sleep(1000);
                }
                if (_App.Data.DeviceSettingsDB.Version == "3.0.98.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update08_Create_Equipment1_Tables();

                        CropRecordsClientDB.DatabaseFixes.Fix8_RequestEquipment1(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.99.0");
                    Thread.Sleep(1000);
                }
                // Pairs Update09 with Fix9 for each user before moving to 3.0.100.0.
                if (_App.Data.DeviceSettingsDB.Version == "3.0.99.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update09_ALTER_FarmAndField_Table();
                        CropRecordsClientDB.DatabaseFixes.Fix9_FarmsAndFields(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.100.0");
                    Thread.Sleep(1000);
                }
                // A UserDB change only, moving the device to 3.0.101.0.
                if (_App.Data.DeviceSettingsDB.Version == "3.0.100.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update10_Create_FieldOwners_Table();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("3.0.101.0");
                    Thread.Sleep(1000);
                }
                // Last of the dotted version strings. This step records "1000", and every later
                // test compares against plain numeric strings.
                if (_App.Data.DeviceSettingsDB.Version == "3.0.101.0")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update11_Modify_Farms_Table2();
                    }
                    // From here the stored value is a plain number in string form. It is still
                    // compared as text, so "1000" and "01000" are different values to the chain.
                    _App.Data.DeviceSettingsDB.SetVersion("1000");
                    Thread.Sleep(1000);
                }
                // First numbered version. It pairs Update12 with Fix10 for each user.
                if (_App.Data.DeviceSettingsDB.Version == "1000")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update12_ReplaceEquipmentTable();

                        CropRecordsClientDB.DatabaseFixes.Fix10_RequestEquipment(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1001");
                    Thread.Sleep(1000);
                }
                // Pairs Update13 with Fix11 per user. A throw for any user keeps 1001 stored.
                if (_App.Data.DeviceSettingsDB.Version == "1001")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update13_CreateEquipmentMaintenanceTable();

                        CropRecordsClientDB.DatabaseFixes.Fix11_RequestEquipmentMaintenance(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1002");
                    Thread.Sleep(1000);
                }
                // Pairs Update14 with Fix12 per user before moving to 1003.
                if (_App.Data.DeviceSettingsDB.Version == "1002")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update14_CreateEquipmentFuelTable();

                        CropRecordsClientDB.DatabaseFixes.Fix12_RequestEquipmentFuel(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1003");
                    Thread.Sleep(1000);
                }
                // Each user gets four calls in this order: crops schema, crops request, weeds
                // schema, weeds request. A throw at any of the four leaves 1003 stored. On the
                // next call all four run again for every user, including the parts that already
                // succeeded.
                if (_App.Data.DeviceSettingsDB.Version == "1003")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update15_Modify_Crops_Table1();

                        CropRecordsClientDB.DatabaseFixes.Fix13_RequestCrops(ClientDeviceUser);

                        ClientDeviceUser.UserDB.UserDbUpdates.Update16_Modify_Weeds_Table1();

                        CropRecordsClientDB.DatabaseFixes.Fix14_RequestWeeds(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1004");
                    Thread.Sleep(1000);
                }
                // Pairs Update17 with Fix15 per user.
                if (_App.Data.DeviceSettingsDB.Version == "1004")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update17_Modify_Herbicides_Table1();

                        CropRecordsClientDB.DatabaseFixes.Fix15_RequestHerbicides(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1005");
                    Thread.Sleep(1000);
                }
                // Pairs Update18 with Fix16 per user.
                if (_App.Data.DeviceSettingsDB.Version == "1005")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update18_Modify_Companies_Table();

                        CropRecordsClientDB.DatabaseFixes.Fix16_RequestCompanies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1006");
                    Thread.Sleep(1000);
                }
                // Last step with a DatabaseFixes call; no later step calls DatabaseFixes.
                if (_App.Data.DeviceSettingsDB.Version == "1006")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update19_Add_InsecticideGroups_Table();

                        CropRecordsClientDB.DatabaseFixes.Fix17_RequestInsecticideGroups(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1007");
                    Thread.Sleep(1000);
                }

                // Local, so it starts false on every call and affects only later steps of the same
                // cascade. It becomes true only when the drop step just below runs to completion.
                bool fileSyncDropSuccessful = false;

                // Any of nine stored values, 1007 through 1015, takes this one step and lands on
                // 1018, passing over the 1016 and 1017 blocks. Example: stored 1012 →
                // Update5_DropAllTablesAndRegenerate runs on every user's FileSyncDB → 1018 is
                // recorded → the 1018 block runs next in this call.
                if (_App.Data.DeviceSettingsDB.Version == "1007" ||
                    _App.Data.DeviceSettingsDB.Version == "1008" ||
                    _App.Data.DeviceSettingsDB.Version == "1009" ||
                    _App.Data.DeviceSettingsDB.Version == "1010" ||
                    _App.Data.DeviceSettingsDB.Version == "1011" ||
                    _App.Data.DeviceSettingsDB.Version == "1012" ||
                    _App.Data.DeviceSettingsDB.Version == "1013" ||
                    _App.Data.DeviceSettingsDB.Version == "1014" ||
                    _App.Data.DeviceSettingsDB.Version == "1015")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        // Runs once per user's FileSyncDB. If it throws part way through the list,
                        // the stored value stays in the 1007–1015 range and the whole loop repeats
                        // on the next call.
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update5_DropAllTablesAndRegenerate();
                    }
                    // Set only after every user's FileSyncDB has been processed. If any user
                    // throws, control leaves the try at once, so no later step ever reads the flag
                    // in that call.
                    fileSyncDropSuccessful = true;
                    _App.Data.DeviceSettingsDB.SetVersion("1018");
                    Thread.Sleep(1000);
                }
                // Reached only by a device stored at exactly 1016 on entry, since the step above
                // jumps from the 1007–1015 range straight to 1018.
                if (_App.Data.DeviceSettingsDB.Version == "1016")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update8_AddToFileSyncSettings5();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1017");
                    Thread.Sleep(1000);
                }
                // Reached from 1016 in the same call or by a device stored at 1017. Both routes
                // end at 1018, the same value the drop step writes.
                if (_App.Data.DeviceSettingsDB.Version == "1017")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update9_ChangeFileSyncFilesCollation();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1018");
                    Thread.Sleep(1000);
                }
                // Three routes meet here: the jump from 1007–1015, the 1017 step, or a device
                // already at 1018. This UserDB step has no flag test.
                if (_App.Data.DeviceSettingsDB.Version == "1018")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update20_AddAirDrillConfigTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1019");
                    Thread.Sleep(1000);
                }
                // Three stored values, 1019, 1020 and 1021, share this step and all land on 1022.
                // A device cascading from 1018 arrives with 1019.
                if (_App.Data.DeviceSettingsDB.Version == "1019" ||
                    _App.Data.DeviceSettingsDB.Version == "1020" ||
                    _App.Data.DeviceSettingsDB.Version == "1021")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update21_RecreateAirDrillsTable_AndModifyAirDrillTemplates();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1022");
                    Thread.Sleep(1000);
                }
                // From here most FileSync steps sit behind a test of fileSyncDropSuccessful. When
                // the drop ran earlier in the same call, the FileSync change is skipped but the
                // version still moves on. Example: stored 1010 → drop, flag true → 1018 … → at
                // 1022 Update10 is not called and 1023 is recorded.
                if (_App.Data.DeviceSettingsDB.Version == "1022")
                {
                    // A device stored at 1022 on entry has the flag false, so only devices that
                    // did not take the drop in this call run Update10.
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update10_AddIndexToFileSyncTopicHistory();
                        }
                    }
                    // Written whether or not the guarded loop ran, so a skipped FileSync step is
                    // recorded as done and is never retried on a later call.
                    _App.Data.DeviceSettingsDB.SetVersion("1023");
                    Thread.Sleep(1000);
                }
                // A UserDB step between two guarded FileSync steps; it runs regardless of the
                // flag.
                if (_App.Data.DeviceSettingsDB.Version == "1023")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update22_AddColumnToAirCartTankConfiguration();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1024");
                    Thread.Sleep(1000);
                }
                // Guarded like the 1022 step: with the flag true, the only change is the version
                // moving from 1024 to 1025.
                if (_App.Data.DeviceSettingsDB.Version == "1024")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update11_AddFileSyncTopicDirectoryExclusions();
                        }
                    }
                    
                    _App.Data.DeviceSettingsDB.SetVersion("1025");
                    Thread.Sleep(1000);
                }
                // This UserDB step has no flag test, so it runs for every user even after a drop
                // earlier in the call.
                if (_App.Data.DeviceSettingsDB.Version == "1025")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update23_AddFarmSeedRateCalcs();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1026");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step, skipped after a drop in the same call yet still recorded
                // as done.
                if (_App.Data.DeviceSettingsDB.Version == "1026")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update12_SetFileSyncTopicActiveToTrue();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1027");
                    Thread.Sleep(1000);
                }
                // UserDB step; a device stored at 1027 begins its work here.
                if (_App.Data.DeviceSettingsDB.Version == "1027")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update24_AddCropPlantStands();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1028");
                    Thread.Sleep(1000);
                }
                // UserDB step. On a throw the version stays 1028, and every user is retried on the
                // next call.
                if (_App.Data.DeviceSettingsDB.Version == "1028")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update25_AddIndexingToSoilTests();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1029");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step. A device that entered at 1029 has the flag false and runs
                // Update13 for every user.
                if (_App.Data.DeviceSettingsDB.Version == "1029")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update13_AddColumnsToFileSyncCachedFileTable();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1030");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1030 to 1031; no flag test.
                if (_App.Data.DeviceSettingsDB.Version == "1030")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update26_RecreateFertilizingUnitConfigTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1031");
                    Thread.Sleep(1000);
                }
                // First of two consecutive guarded FileSync steps. With the flag true, both are
                // passed through with no database work other than the version writes.
                if (_App.Data.DeviceSettingsDB.Version == "1031")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update14_AddFileSyncMaintenanceFlagsTable();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1032");
                    Thread.Sleep(1000);
                }
                // Second guarded FileSync step in a row; it depends on the 1031 step having
                // written 1032 just above.
                if (_App.Data.DeviceSettingsDB.Version == "1032")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update15_AddFileSyncMaintenanceFlag2();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1033");
                    Thread.Sleep(1000);
                }
                // UserDB step with no flag test.
                if (_App.Data.DeviceSettingsDB.Version == "1033")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update27_ModifyCompanyTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1034");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step, and the first of two in a row.
                if (_App.Data.DeviceSettingsDB.Version == "1034")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update16_ModifyCompanyFilesDirectory();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1035");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step; with the flag false it runs Update17 for every user
                // before writing 1036.
                if (_App.Data.DeviceSettingsDB.Version == "1035")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update17_AddColumnToFileSyncFiles();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1036");
                    Thread.Sleep(1000);
                }
                // UserDB step. Its position matters: it tests the value the 1035 step writes, so
                // moving it above that block would leave it unreached in a cascade.
                if (_App.Data.DeviceSettingsDB.Version == "1036")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update28_ModifyFertilizingUnitandFertilizingUnitTemplateTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1037");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step.
                if (_App.Data.DeviceSettingsDB.Version == "1037")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update18_AddColumnToFileSyncFiles2();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1038");
                    Thread.Sleep(1000);
                }
                // This step writes 1040, not 1039, so in a cascade the 1039 block below is passed
                // over. Example: stored 1038 → Update29 → 1040 → the 1040 block runs next, and
                // Update30 is never called on this route.
                if (_App.Data.DeviceSettingsDB.Version == "1038")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update29_AddPlantStands();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1040");
                    Thread.Sleep(1000);
                }
                // Runs only when 1039 is the value stored on entry. It also ends at 1040, so both
                // routes meet at the next block.
                if (_App.Data.DeviceSettingsDB.Version == "1039")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update30_UpdatePlantStands();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1040");
                    Thread.Sleep(1000);
                }
                // Meeting point for the 1038 and 1039 routes; from here the chain is a single line
                // again.
                if (_App.Data.DeviceSettingsDB.Version == "1040")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update31_AddSwatAndBayMapsTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1041");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1041 to 1042. A throw for any user keeps 1041 stored.
                if (_App.Data.DeviceSettingsDB.Version == "1041")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update32_ModifyFertilizingUnitTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1042");
                    Thread.Sleep(1000);
                }
                // UserDB step; a device stored at 1042 starts work here and cascades through every
                // later block.
                if (_App.Data.DeviceSettingsDB.Version == "1042")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update33_AddLandFormsToFieldsTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1043");
                    Thread.Sleep(1000);
                }
                // UserDB step; users come from a fresh ClientDeviceUsers call, as in every block.
                if (_App.Data.DeviceSettingsDB.Version == "1043")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update34_AddFarmSeedingRatesAndFarmFertilizerRateLimits();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1044");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1044 to 1045.
                if (_App.Data.DeviceSettingsDB.Version == "1044")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update35_AddVRZoneObservationsAndReports();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1045");
                    Thread.Sleep(1000);
                }
                // UserDB step; with an empty user list only the version and the pause happen.
                if (_App.Data.DeviceSettingsDB.Version == "1045")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update36_AddCompanyFertlizerLimitAndCompanyVRCropTypes();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1046");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1046 to 1047.
                if (_App.Data.DeviceSettingsDB.Version == "1046")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update37_AddPolygonIDToFieldsTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1047");
                    Thread.Sleep(1000);
                }
                // UserDB step; on a throw, the users handled before it keep the change and all
                // users are retried on the next call.
                if (_App.Data.DeviceSettingsDB.Version == "1047")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update38_SoilSurveyCreatePolygonCache();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1048");
                    Thread.Sleep(1000);
                }
                // No database work here beyond the version itself: 1048 moves to 1049, and the
                // one-second pause still happens.
                if (_App.Data.DeviceSettingsDB.Version == "1048")
                {
                    _App.Data.DeviceSettingsDB.SetVersion("1049");
                    Thread.Sleep(1000);
                }
                // UserDB step, reached right after the version-only step above.
                if (_App.Data.DeviceSettingsDB.Version == "1049")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update39_AddColumnsToCompanyVRCropTypesTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1050");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step at 1050; the UserDB steps around it run regardless of the
                // flag.
                if (_App.Data.DeviceSettingsDB.Version == "1050")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update19_AddColumnToFileSyncSettings();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1051");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1051 to 1052.
                if (_App.Data.DeviceSettingsDB.Version == "1051")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update40_AddLandFormModTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1052");
                    Thread.Sleep(1000);
                }
                // UserDB step; a device stored at 1052 begins here.
                if (_App.Data.DeviceSettingsDB.Version == "1052")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update41_AddIndexingToCropPlantingAndCropPlantingVarietyTable2();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1053");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1053 to 1054.
                if (_App.Data.DeviceSettingsDB.Version == "1053")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update42_AddVRCalcAndVRCalcBatchTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1054");
                    Thread.Sleep(1000);
                }
                // UserDB step; a throw keeps 1054 stored for the next attempt.
                if (_App.Data.DeviceSettingsDB.Version == "1054")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update43_AddVariableRatePresriptionExportTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1055");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1055 to 1056.
                if (_App.Data.DeviceSettingsDB.Version == "1055")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update44_AddColumnsToFieldVRDefaultsAndMachineControllerTypes();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1056");
                    Thread.Sleep(1000);
                }
                // UserDB step; depends on the 1055 step writing 1056 immediately above.
                if (_App.Data.DeviceSettingsDB.Version == "1056")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update45_AddColumnToCompanyVRCropTypesTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1057");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1057 to 1058.
                if (_App.Data.DeviceSettingsDB.Version == "1057")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update46_AddMap3dTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1058");
                    Thread.Sleep(1000);
                }
                // UserDB step; each user gets one call, and the version is written after the last
                // user.
                if (_App.Data.DeviceSettingsDB.Version == "1058")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update47_UpdateMap3dTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1059");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1059 to 1060.
                if (_App.Data.DeviceSettingsDB.Version == "1059")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update48_UpdateMap3dTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1060");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1060 to 1061.
                if (_App.Data.DeviceSettingsDB.Version == "1060")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update49_UpdateFertilizerBlendsMachineControllerTypes();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1061");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1061 to 1062.
                if (_App.Data.DeviceSettingsDB.Version == "1061")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update50_UpdateFarms();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1062");
                    Thread.Sleep(1000);
                }
                // Calls Update52 right after the Update50 of the previous step. The order of work
                // comes only from the stored version strings, not from the numbers in the method
                // names.
                if (_App.Data.DeviceSettingsDB.Version == "1062")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update52_AddFarmContactRoles();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1063");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step; after a drop in this call, only 1064 is written.
                if (_App.Data.DeviceSettingsDB.Version == "1063")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update20_AddFileSyncDirectoryLastChangeDates();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1064");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1064 to 1065.
                if (_App.Data.DeviceSettingsDB.Version == "1064")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update53_AddProductMixTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1065");
                    Thread.Sleep(1000);
                }
                // UserDB step; a device stored at 1065 begins here.
                if (_App.Data.DeviceSettingsDB.Version == "1065")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update54_ModifyAirDrillTemplatesTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1066");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1066 to 1067.
                if (_App.Data.DeviceSettingsDB.Version == "1066")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update55_CreateInoculants();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1067");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1067 to 1068.
                if (_App.Data.DeviceSettingsDB.Version == "1067")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update56_CreateFertilizerApplicatorTypes();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1068");
                    Thread.Sleep(1000);
                }
                // UserDB step; a throw for any user keeps 1068 stored.
                if (_App.Data.DeviceSettingsDB.Version == "1068")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update57_AddVRShortNameToCrops();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1069");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1069 to 1070.
                if (_App.Data.DeviceSettingsDB.Version == "1069")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update58_AddStandardRatesToInoculants();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1070");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1070 to 1071.
                if (_App.Data.DeviceSettingsDB.Version == "1070")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update59_AddMessagingTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1071");
                    Thread.Sleep(1000);
                }
                // UserDB step; it relies on the 1070 step having written 1071 above.
                if (_App.Data.DeviceSettingsDB.Version == "1071")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update60_AddColumnsToAirCartTankConfigurations();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1072");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1072 to 1073.
                if (_App.Data.DeviceSettingsDB.Version == "1072")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update61_AddVRStuffToCrops();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1073");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1073 to 1074.
                if (_App.Data.DeviceSettingsDB.Version == "1073")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update62_AddCompanyCropSettingsTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1074");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1074 to 1075.
                if (_App.Data.DeviceSettingsDB.Version == "1074")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update63_AddIndexingToSoilTests();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1075");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1075 to 1076.
                if (_App.Data.DeviceSettingsDB.Version == "1075")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update64_AddColumnsToFieldWorkOrders();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1076");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1076 to 1077.
                if (_App.Data.DeviceSettingsDB.Version == "1076")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update65_AddFieldWorkOrderSoilTestsTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1077");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1077 to 1078.
                if (_App.Data.DeviceSettingsDB.Version == "1077")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update66_ChangesToUserData();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1078");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1078 to 1079.
                if (_App.Data.DeviceSettingsDB.Version == "1078")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update67_AddCompanyFarmResponsibilitiesAndCompanySoilSamplePackagesTables();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1079");
                    Thread.Sleep(1000);
                }
                // From this step on, many UserDbUpdates methods also receive the ClientDeviceUser
                // itself, besides being reached through that user's UserDB.
                if (_App.Data.DeviceSettingsDB.Version == "1079")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update68_AddCompanyFarmSoilSamplingNotesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1080");
                    Thread.Sleep(1000);
                }
                // Calls a method numbered 67 after the Update68 of the 1079 step. Work order is
                // set only by the stored version strings, not by the numbers in the method names.
                if (_App.Data.DeviceSettingsDB.Version == "1080")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update67_AddCompanyGrowerGroupsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1081");
                    Thread.Sleep(1000);
                }
                // Likewise, another method numbered 68 runs here, after the 1080 step.
                if (_App.Data.DeviceSettingsDB.Version == "1081")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update68_AddCompanyGrowerGroupGrowersTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1082");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step; with the flag true, only 1083 is written.
                if (_App.Data.DeviceSettingsDB.Version == "1082")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update21_FixRenronexAgScrewup();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1083");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1083 to 1084.
                if (_App.Data.DeviceSettingsDB.Version == "1083")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update69_AddCompanyFarmRxandReportsNotesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1084");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1084 to 1085.
                if (_App.Data.DeviceSettingsDB.Version == "1084")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update70_AddCompanyFarmRxOperations(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1085");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1085 to 1086.
                if (_App.Data.DeviceSettingsDB.Version == "1085")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update71_AddCompanyFarmResponsibilitiesNotes(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1086");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1086 to 1087; the method is called under the name it has.
                if (_App.Data.DeviceSettingsDB.Version == "1086")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Upate72_UpdateFieldWorkOrdersTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1087");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1087 to 1088.
                if (_App.Data.DeviceSettingsDB.Version == "1087")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Upate73_UpdateFieldOperationsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1088");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step moving 1088 to 1089.
                if (_App.Data.DeviceSettingsDB.Version == "1088")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update22_AddIndexToFileSyncFileDBTable();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1089");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1089 to 1090.
                if (_App.Data.DeviceSettingsDB.Version == "1089")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Upate74_AddCompanyVRLegendsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1090");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1090 to 1091.
                if (_App.Data.DeviceSettingsDB.Version == "1090")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Upate75_ModifyConversationPostsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1091");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1091 to 1092.
                if (_App.Data.DeviceSettingsDB.Version == "1091")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update76_ModifyConversationsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1092");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1092 to 1093.
                if (_App.Data.DeviceSettingsDB.Version == "1092")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update77_ModifyConversationUsersTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1093");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1093 to 1094.
                if (_App.Data.DeviceSettingsDB.Version == "1093")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update78_ModifyConversationTagsAndSharesTables(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1094");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1094 to 1095.
                if (_App.Data.DeviceSettingsDB.Version == "1094")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update79_CreateConversationsUnSentTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1095");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1095 to 1096.
                if (_App.Data.DeviceSettingsDB.Version == "1095")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update80_AddColumnsToConversationPosts(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1096");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1096 to 1097.
                if (_App.Data.DeviceSettingsDB.Version == "1096")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update81_AddColumnsToConversations(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1097");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1097 to 1098.
                if (_App.Data.DeviceSettingsDB.Version == "1097")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update82_AddColumnsToFertilityPlanBlends(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1098");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1098 to 1099; it runs right after a different method that
                // works on the same table named in both calls.
                if (_App.Data.DeviceSettingsDB.Version == "1098")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update83_AddColumnsToFertilityPlanBlends(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1099");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1099 to 1100.
                if (_App.Data.DeviceSettingsDB.Version == "1099")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update84_AddColumnsToFertilityPlanBlendCropPlantings(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1100");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1100 to 1101.
                if (_App.Data.DeviceSettingsDB.Version == "1100")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update85_AddColumnsToFertilizerTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1101");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1101 to 1102.
                if (_App.Data.DeviceSettingsDB.Version == "1101")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update86_AddCompanySalesRegionsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1102");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1102 to 1103.
                if (_App.Data.DeviceSettingsDB.Version == "1102")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update87_AddCompanySalesRegionContactsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1103");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1103 to 1104.
                if (_App.Data.DeviceSettingsDB.Version == "1103")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update88_AddCompanyFarmMappingNotesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1104");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step; a device that took the drop earlier in this call only has
                // 1105 written.
                if (_App.Data.DeviceSettingsDB.Version == "1104")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update23_PurgeEnsFiles();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1105");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1105 to 1106.
                if (_App.Data.DeviceSettingsDB.Version == "1105")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update89_AddMicroNutrientsToFertilizers(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1106");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1106 to 1107.
                if (_App.Data.DeviceSettingsDB.Version == "1106")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update90_AddTaggedPoints(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1107");
                    Thread.Sleep(1000);
                }
                // Two stored values, 1107 and 1108, share this step and land on 1109. A cascade
                // from 1106 arrives with 1107.
                if (_App.Data.DeviceSettingsDB.Version == "1107" || _App.Data.DeviceSettingsDB.Version == "1108")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update91_RedownloadFertilizers(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1109");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1109 to 1110.
                if (_App.Data.DeviceSettingsDB.Version == "1109")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update92_AddToCompanies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1110");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1110 to 1111.
                if (_App.Data.DeviceSettingsDB.Version == "1110")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update93_AddToPlantStandObservations(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1111");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1111 to 1112.
                if (_App.Data.DeviceSettingsDB.Version == "1111")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update94_AddColumnsToVRPrescriptions(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1112");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1112 to 1113.
                if (_App.Data.DeviceSettingsDB.Version == "1112")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update95_AddStorageLocationTables(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1113");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1113 to 1114.
                if (_App.Data.DeviceSettingsDB.Version == "1113")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update96_AddFieldRegionTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1114");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1114 to 1115.
                if (_App.Data.DeviceSettingsDB.Version == "1114")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update97_AddColumnsToSoiltests(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1115");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1115 to 1116.
                if (_App.Data.DeviceSettingsDB.Version == "1115")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update98_AddMultipleKMZExportSettings(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1116");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1116 to 1117; it runs after the 1115 step in the same call.
                if (_App.Data.DeviceSettingsDB.Version == "1116")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update99_AddColumnToMultipleKMZExportSettings(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1117");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1117 to 1118.
                if (_App.Data.DeviceSettingsDB.Version == "1117")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update100_AddColumnToUserData(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1118");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step moving 1118 to 1119.
                if (_App.Data.DeviceSettingsDB.Version == "1118")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update24_AddColumnToFileSyncSettings();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1119");
                    Thread.Sleep(1000);
                }
                // This step tests fileSyncDropSuccessful even though the call it guards is on each
                // user's UserDB. When the drop ran earlier in this call, Update101 is skipped for
                // every user and 1120 is still recorded.
                if (_App.Data.DeviceSettingsDB.Version == "1119")
                {
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.UserDB.UserDbUpdates.Update101_AddColumnToPriceLists(ClientDeviceUser);
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1120");
                    Thread.Sleep(1000);
                }
                // UserDB step with no flag test, moving 1120 to 1121.
                if (_App.Data.DeviceSettingsDB.Version == "1120")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update102_AddColumnToProductPrices(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1121");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1121 to 1122.
                if (_App.Data.DeviceSettingsDB.Version == "1121")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update103_AddCropRecordsPricesAndPriceListDiscountTables(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1122");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1122 to 1123.
                if (_App.Data.DeviceSettingsDB.Version == "1122")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update104_AddColumnToFarms(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1123");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1123 to 1124.
                if (_App.Data.DeviceSettingsDB.Version == "1123")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update105_AddCompanyFarmSettingsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1124");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1124 to 1125.
                if (_App.Data.DeviceSettingsDB.Version == "1124")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update107_AddCompanyFarmRxOperationFieldDetailsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1125");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1125 to 1126.
                if (_App.Data.DeviceSettingsDB.Version == "1125")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update108_AddCompanyFarmSwatMapsNotesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1126");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1126 to 1127.
                if (_App.Data.DeviceSettingsDB.Version == "1126")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update109_AddColumnsToFieldWorkOrder(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1127");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1127 to 1128.
                if (_App.Data.DeviceSettingsDB.Version == "1127")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update110_AddJSONColumnToSoilTestAndTissueTest(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1128");
                    Thread.Sleep(1000);
                }
                // Moves 1128 to 1129 with no other database work.
                if (_App.Data.DeviceSettingsDB.Version == "1128")
                {
                    // Jump to 1129 -> Setting was wrong.
                    _App.Data.DeviceSettingsDB.SetVersion("1129");
                    Thread.Sleep(1000);
                }
                // UserDB step; reached from the version-only step above or by a device stored at
                // 1129.
                if (_App.Data.DeviceSettingsDB.Version == "1129")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update111_AddColumnToFarms(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1130");
                    Thread.Sleep(1000);
                }
                // Writes 1132, not 1131, so in a cascade the 1131 block is passed over and
                // Update113 is not called.
                if (_App.Data.DeviceSettingsDB.Version == "1130")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update112_AddCompanyInvoices(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1132");
                    Thread.Sleep(1000);
                }
                // Runs only when 1131 is the value stored on entry, then joins the main route at
                // 1132.
                if (_App.Data.DeviceSettingsDB.Version == "1131")
                {
                    // this update borks up the database, just going to stay on the last version.
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update113_UpdateCompanyInvoices(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1132");
                    Thread.Sleep(1000);
                }
                // From here many steps report progress first, with a message naming the target
                // version. The report comes before the work, so if the step throws, that message
                // stays the last one sent.
                if (_App.Data.DeviceSettingsDB.Version == "1132")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1133", 78);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update114_CreateSeasonalChargesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1133");
                    Thread.Sleep(1000);
                }
                // Reports 79 before the UserDB step moving 1133 to 1134.
                if (_App.Data.DeviceSettingsDB.Version == "1133")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1134", 79);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update115_CreateFieldSoilPropertiesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1134");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step that reports progress before the flag test, so the message
                // for 1135 goes out whether or not Update26 runs.
                if (_App.Data.DeviceSettingsDB.Version == "1134")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1135", 80);
                    if (!fileSyncDropSuccessful) // can't confirm in C#, but this also ran in c++, so do it here.
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update26_FileSyncFile_Update6();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1135");
                    Thread.Sleep(1000);
                }
                // Reports 81 before the UserDB step moving 1135 to 1136.
                if (_App.Data.DeviceSettingsDB.Version == "1135")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1136", 81);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update116_CreateFieldLandLocationsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1136");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step with no progress report, so the last message sent is still
                // the one naming 1136.
                if (_App.Data.DeviceSettingsDB.Version == "1136")
                {
                    if (!fileSyncDropSuccessful) 
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update27_CleanUpCRLockFiles();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1137");
                    Thread.Sleep(1000);
                }
                // Reports 82 before the UserDB step moving 1137 to 1138.
                if (_App.Data.DeviceSettingsDB.Version == "1137")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1138", 82);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update117_UpdateNotes(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1138");
                    Thread.Sleep(1000);
                }
                // Three stored values, 1138, 1139 and 1140, share this step and land on 1141; a
                // cascade from 1137 arrives with 1138.
                if (_App.Data.DeviceSettingsDB.Version == "1138" || 
                    _App.Data.DeviceSettingsDB.Version == "1139" || 
                    _App.Data.DeviceSettingsDB.Version == "1140")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1141", 84);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update118_AddFieldHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1141");
                    Thread.Sleep(1000);
                }
                // Reports 85, then runs the UserDB step moving 1141 to 1142.
                if (_App.Data.DeviceSettingsDB.Version == "1141")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1142", 85);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update119_AddColumnsToFieldHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1142");
                    Thread.Sleep(1000);
                }
                // Reports 86, then moves 1142 to 1143.
                if (_App.Data.DeviceSettingsDB.Version == "1142")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1143", 86);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update120_AddCropPlantingHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1143");
                    Thread.Sleep(1000);
                }
                // Reports 87, then moves 1143 to 1144.
                if (_App.Data.DeviceSettingsDB.Version == "1143")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1144", 87);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update121_AddSoilTestDepths(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1144");
                    Thread.Sleep(1000);
                }
                // Reports 88, then moves 1144 to 1145.
                if (_App.Data.DeviceSettingsDB.Version == "1144")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1145", 88);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update122_ModifyCompanyTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1145");
                    Thread.Sleep(1000);
                }
                // Reports 89, then moves 1145 to 1146.
                if (_App.Data.DeviceSettingsDB.Version == "1145")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1146", 89);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update123_FarmFieldSettings(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1146");
                    Thread.Sleep(1000);
                }
                // Reports 90, then moves 1146 to 1147.
                if (_App.Data.DeviceSettingsDB.Version == "1146")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1147", 90);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update124_CropPlantingHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1147");
                    Thread.Sleep(1000);
                }
                // Reports 91, then moves 1147 to 1148.
                if (_App.Data.DeviceSettingsDB.Version == "1147")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1148", 91);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update125_CropPlantingHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1148");
                    Thread.Sleep(1000);
                }
                // Passes 91 again as its percentage, the same value as the step before.
                if (_App.Data.DeviceSettingsDB.Version == "1148")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1149", 91);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update126_CropPlantingHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1149");
                    Thread.Sleep(1000);
                }
                // Passes 90 as its percentage while moving 1149 to 1150.
                if (_App.Data.DeviceSettingsDB.Version == "1149")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1150", 90);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update127_FieldHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1150");
                    Thread.Sleep(1000);
                }
                // Passes 91 while moving 1150 to 1151.
                if (_App.Data.DeviceSettingsDB.Version == "1150")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1151", 91);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update128_CropPlantingHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1151");
                    Thread.Sleep(1000);
                }
                // Reports 92, then moves 1151 to 1152.
                if (_App.Data.DeviceSettingsDB.Version == "1151")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1152", 92);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update129_FieldHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1152");
                    Thread.Sleep(1000);
                }
                // Reports 93, then moves 1152 to 1153.
                if (_App.Data.DeviceSettingsDB.Version == "1152")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1153", 93);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update130_FieldHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1153");
                    Thread.Sleep(1000);
                }
                // Reports 94, then moves 1153 to 1154.
                if (_App.Data.DeviceSettingsDB.Version == "1153")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1154", 94);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update131_FieldHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1154");
                    Thread.Sleep(1000);
                }
                // Reports 95, then moves 1154 to 1155.
                if (_App.Data.DeviceSettingsDB.Version == "1154")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1155", 95);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update132_CropPlantingHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1155");
                    Thread.Sleep(1000);
                }
                // Reports 96, then moves 1155 to 1156.
                if (_App.Data.DeviceSettingsDB.Version == "1155")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1156", 96);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update133_FieldHydrology(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1156");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step with a report of 97; the report is sent even when the flag
                // skips the loop.
                if (_App.Data.DeviceSettingsDB.Version == "1156")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1157", 97);
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update28_FileSyncTopics();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1157");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step reporting 98.
                if (_App.Data.DeviceSettingsDB.Version == "1157")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1158", 98);
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update29_FileSyncFile();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1158");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step reporting 99.
                if (_App.Data.DeviceSettingsDB.Version == "1158")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1159", 99);
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update30_FileSyncFile();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1159");
                    Thread.Sleep(1000);
                }
                // Guarded FileSync step, reporting 99 again.
                if (_App.Data.DeviceSettingsDB.Version == "1159")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1160", 99);
                    if (!fileSyncDropSuccessful)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update31_FileSyncArchiveHistory();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1160");
                    Thread.Sleep(1000);
                }
                // Steps from here up to 1224 send no progress report, so the message naming 1160
                // stays the last one sent throughout that stretch.
                if (_App.Data.DeviceSettingsDB.Version == "1160")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update134_AddColumnToUserData(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1161");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1161 to 1162.
                if (_App.Data.DeviceSettingsDB.Version == "1161")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update135_AddColumnToFieldHydrologies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1162");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1162 to 1163.
                if (_App.Data.DeviceSettingsDB.Version == "1162")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update136_AddColumnToFieldHydrologies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1163");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1163 to 1164.
                if (_App.Data.DeviceSettingsDB.Version == "1163")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update137_AddColumnToFieldHydrologies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1164");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1164 to 1165.
                if (_App.Data.DeviceSettingsDB.Version == "1164")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update138_AddColumnToVariableRatePrescriptions(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1165");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1165 to 1166.
                if (_App.Data.DeviceSettingsDB.Version == "1165")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update139_AddColumnToFieldHydrologies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1166");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1166 to 1167.
                if (_App.Data.DeviceSettingsDB.Version == "1166")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update140_AddVariableRateSummaryReport(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1167");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1167 to 1168.
                if (_App.Data.DeviceSettingsDB.Version == "1167")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update141_AddColumnToFieldHydrologies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1168");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1168 to 1169.
                if (_App.Data.DeviceSettingsDB.Version == "1168")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update142_AddColumnToFieldHydrologies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1169");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1169 to 1170.
                if (_App.Data.DeviceSettingsDB.Version == "1169")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update143_AddColumnToBlends(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1170");
                    Thread.Sleep(1000);
                }
                // Not a schema step. For each user whose ContactID is still Guid.Empty, it gets a
                // Contact from Contact_OLDWAY, copies that ContactID to the user and saves the
                // user.
                if (_App.Data.DeviceSettingsDB.Version == "1170")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        // Only users whose ContactID is still Guid.Empty are touched, so repeating
                        // this step after a throw leaves already-saved users alone.
                        if (ClientDeviceUser.ContactID == Guid.Empty)
                        {
                            // If Contact_OLDWAY returns null, reading ContactID on the next line
                            // throws, which ends the chain with 1170 still stored.
                            Contact Contact = ClientDeviceUser.Contact_OLDWAY();
                            ClientDeviceUser.ContactID = Contact.ContactID;
                            // Saved per user inside the loop, so users handled before a throw keep
                            // their new ContactID.
                            ClientDeviceUser.Save();
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1171");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1171 to 1172.
                if (_App.Data.DeviceSettingsDB.Version == "1171")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update144_ConversationUser(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1172");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1172 to 1173.
                if (_App.Data.DeviceSettingsDB.Version == "1172")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update145_Companies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1173");
                    Thread.Sleep(1000);
                }
                // Unlike most earlier FileSync steps, this one has no fileSyncDropSuccessful test,
                // so it runs for every user even when the drop happened earlier in the same call.
                if (_App.Data.DeviceSettingsDB.Version == "1173")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update32_FileSyncFileIndex();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1174");
                    Thread.Sleep(1000);
                }
                // UserDB step whose method takes no argument, unlike its neighbours.
                if (_App.Data.DeviceSettingsDB.Version == "1174")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update146_AddColumnToCrop();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1175");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1175 to 1176.
                if (_App.Data.DeviceSettingsDB.Version == "1175")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update147_ModifyFieldHydrologies(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1176");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1176 to 1177.
                if (_App.Data.DeviceSettingsDB.Version == "1176")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update148_AddFieldOperationMappingData(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1177");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1177 to 1178.
                if (_App.Data.DeviceSettingsDB.Version == "1177")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update149_AddFieldWorkOrderRoles(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1178");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1178 to 1179.
                if (_App.Data.DeviceSettingsDB.Version == "1178")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update150_AddAcresUnits(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1179");
                    Thread.Sleep(1000);
                }
                // UserDB step whose method takes no argument.
                if (_App.Data.DeviceSettingsDB.Version == "1179")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update151_AddFieldSoilSamplePointsHistoryTable();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1180");
                    Thread.Sleep(1000);
                }
                // FileSync step with no flag test; it runs even after a drop in the same call.
                if (_App.Data.DeviceSettingsDB.Version == "1180")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update33_FileSyncTopic_FolderPathOwner();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1181");
                    Thread.Sleep(1000);
                }
                // FileSync step with no flag test, run right after the 1180 step.
                if (_App.Data.DeviceSettingsDB.Version == "1181")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update34_UpdatedFileSyncTopicFolderPathOwner();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1182");
                    Thread.Sleep(1000);
                }
                // Third FileSync step in a row with no flag test.
                if (_App.Data.DeviceSettingsDB.Version == "1182")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update35_FileSyncFileIndex();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1183");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1183 to 1184.
                if (_App.Data.DeviceSettingsDB.Version == "1183")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update152_AddColumnToUserData(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1184");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1184 to 1185.
                if (_App.Data.DeviceSettingsDB.Version == "1184")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update153_CompanyMapSetting(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1185");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1185 to 1186.
                if (_App.Data.DeviceSettingsDB.Version == "1185")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update154_AddFieldOperationSwatMapsData(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1186");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1186 to 1187.
                if (_App.Data.DeviceSettingsDB.Version == "1186")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update155_AddCompanyDefaultMapBuilder(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1187");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1187 to 1188.
                if (_App.Data.DeviceSettingsDB.Version == "1187")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update156_AddFieldOperationGroundTruthData(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1188");
                    Thread.Sleep(1000);
                }
                // Login database only: this runs once per device, with no per-user loop.
                if (_App.Data.DeviceSettingsDB.Version == "1188")
                {
                    _App.Data.LoginDB.Update3_AddUserDirectoryDeletionTable();
                    _App.Data.DeviceSettingsDB.SetVersion("1189");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1189 to 1190.
                if (_App.Data.DeviceSettingsDB.Version == "1189")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update157_AddColumnToUserData(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1190");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1190 to 1191.
                if (_App.Data.DeviceSettingsDB.Version == "1190")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update158_UpdateFieldOperationsSwatMapsDataTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1191");
                    Thread.Sleep(1000);
                }
                // Set true only when the 1191 step runs in this call. It then skips Update163 and
                // Update164 at 1195 and 1196 later in the same cascade.
                bool updateSuccessful_DB_Update155 = false;

                // Entered directly or from the 1190 step; either way, finishing it sets the flag
                // declared above.
                if (_App.Data.DeviceSettingsDB.Version == "1191")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update159_CreateBlendFertilizersTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1192");
                    Thread.Sleep(1000);
                    // Set after the version is recorded. A throw in the loop above skips this
                    // line, but the try is then left anyway.
                    updateSuccessful_DB_Update155 = true;
                }
                // Two stored values, 1192 and 1193, share this step and land on 1194; a cascade
                // from 1191 arrives with 1192.
                if (_App.Data.DeviceSettingsDB.Version == "1192" || _App.Data.DeviceSettingsDB.Version == "1193")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update160_CreateCropPlantingSummaryImageTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1194");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1194 to 1195, with no flag test.
                if (_App.Data.DeviceSettingsDB.Version == "1194")
                {
                    foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update161_CreateCropPlantingZoneYieldTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1195");
                    Thread.Sleep(1000);
                }
                // Guarded by the flag set at 1191 rather than by fileSyncDropSuccessful.
                if (_App.Data.DeviceSettingsDB.Version == "1195")
                {
                    // Example: stored 1191 → Update159 runs and the flag becomes true → at 1195
                    // the per-user Update163 is skipped and 1196 is written. A device stored at
                    // 1195 on entry has the flag false and runs Update163.
                    if (!updateSuccessful_DB_Update155)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.UserDB.UserDbUpdates.Update163_UpdateBlendFertilizersTable(ClientDeviceUser);
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1196");
                    Thread.Sleep(1000);
                }
                // Second step guarded by the same flag. After a run of the 1191 step in this call,
                // Update164 is skipped and only 1197 is written.
                if (_App.Data.DeviceSettingsDB.Version == "1196")
                {
                    if (!updateSuccessful_DB_Update155)
                    {
                        foreach (ClientDeviceUser ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                        {
                            ClientDeviceUser.UserDB.UserDbUpdates.Update164_AddUserSettingsTable(ClientDeviceUser);
                        }
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1197");
                    Thread.Sleep(1000);
                }
                // FileSync step with no flag test.
                if (_App.Data.DeviceSettingsDB.Version == "1197")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.FileSyncDB.FileSyncDbUpdates.Update36_AddRemoveDeletedFileSyncFilesFix1MaintenanceFlag();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1198");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1198 to 1199.
                if (_App.Data.DeviceSettingsDB.Version == "1198")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update165_CreateSyncOrderTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1199");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1199 to 1200.
                if (_App.Data.DeviceSettingsDB.Version == "1199")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update166_CropPlantingHydrologyV6(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1200");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1200 to 1201.
                if (_App.Data.DeviceSettingsDB.Version == "1200")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update167_SoilTestSampleName(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1201");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1201 to 1202.
                if (_App.Data.DeviceSettingsDB.Version == "1201")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update168_SoilTestSampleName(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1202");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1202 to 1203.
                if (_App.Data.DeviceSettingsDB.Version == "1202")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update169_AddDefaultUnitsMetricToFertilizers(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1203");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1203 to 1204.
                if (_App.Data.DeviceSettingsDB.Version == "1203")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update170_AddMeasurementSystemToFertilizersRateUnit(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1204");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1204 to 1205.
                if (_App.Data.DeviceSettingsDB.Version == "1204")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update171_AddRowsSpacings(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1205");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1205 to 1206.
                if (_App.Data.DeviceSettingsDB.Version == "1205")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update172_AddUserEulaStatus(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1206");
                    Thread.Sleep(1000);
                }
                // Login database only; it runs once per device.
                if (_App.Data.DeviceSettingsDB.Version == "1206")
                {
                    _App.Data.LoginDB.Update4_AddLoginFlagsTable();
                    _App.Data.DeviceSettingsDB.SetVersion("1207");
                    Thread.Sleep(1000);
                }
                // UserDB step whose method takes no argument.
                if (_App.Data.DeviceSettingsDB.Version == "1207")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update173_AddJobTitleToContact();
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1208");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1208 to 1209.
                if (_App.Data.DeviceSettingsDB.Version == "1208")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update174_CreateYPPReportTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1209");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1209 to 1210.
                if (_App.Data.DeviceSettingsDB.Version == "1209")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update175_CropPlantingHydrologyV7(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1210");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1210 to 1211.
                if (_App.Data.DeviceSettingsDB.Version == "1210")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update176_CropPlantingHydrologyV8(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1211");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1211 to 1212.
                if (_App.Data.DeviceSettingsDB.Version == "1211")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update177_CreateFarmSummaryImageTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1212");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1212 to 1213.
                if (_App.Data.DeviceSettingsDB.Version == "1212")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update178_ModifyCropPlantingsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1213");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1213 to 1214.
                if (_App.Data.DeviceSettingsDB.Version == "1213")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update179_CreateRxGroupTableAndFields(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1214");
                    Thread.Sleep(1000);
                }
                // Like the 1048 and 1128 steps, this one writes only the version, moving 1214 to
                // 1215.
                if (_App.Data.DeviceSettingsDB.Version == "1214")
                {
                    // they had to manually edit the swatmaps database to get out of this, so reset it to where it would work.
                    _App.Data.DeviceSettingsDB.SetVersion("1215");
                    Thread.Sleep(1000);
                }
                // Login database only, once per device, moving 1215 to 1216.
                if (_App.Data.DeviceSettingsDB.Version == "1215")
                {
                    _App.Data.LoginDB.Update6_ChangeClientDeviceUserTableFromCropRecordsToWelsarex();
                    _App.Data.DeviceSettingsDB.SetVersion("1216");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1216 to 1217.
                if (_App.Data.DeviceSettingsDB.Version == "1216")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update180_CreateFertilityPlanBlendIndexes(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1217");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1217 to 1218.
                if (_App.Data.DeviceSettingsDB.Version == "1217")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update181_CreateCompanyDefaultSoilTestFormatTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1218");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1218 to 1219.
                if (_App.Data.DeviceSettingsDB.Version == "1218")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update182_CreateSoilSamplesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1219");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1219 to 1220.
                if (_App.Data.DeviceSettingsDB.Version == "1219")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update183_AddColumnsToFieldWorkOrderSoilTests(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1220");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1220 to 1221.
                if (_App.Data.DeviceSettingsDB.Version == "1220")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update184_AddSoilSampleNotificationDaysToCompany(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1221");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1221 to 1222.
                if (_App.Data.DeviceSettingsDB.Version == "1221")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update185_AddFieldWorkOrderSoilTestIdToSoilSamples(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1222");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1222 to 1223.
                if (_App.Data.DeviceSettingsDB.Version == "1222")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update186_AddSettingsJsonToFieldWorkOrderSoilTests(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1223");
                    Thread.Sleep(1000);
                }
                // UserDB step moving 1223 to 1224.
                if (_App.Data.DeviceSettingsDB.Version == "1223")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update187_CreateSoilSamplesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1224");
                    Thread.Sleep(1000);
                }
                // From here every progress report sends 100, so only the message text changes
                // between steps.
                if (_App.Data.DeviceSettingsDB.Version == "1224")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1225", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update188_AddPolygridsFields(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1225");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1225 to 1226.
                if (_App.Data.DeviceSettingsDB.Version == "1225")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1226", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update189_ModifySoilSamplesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1226");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1226 to 1227.
                if (_App.Data.DeviceSettingsDB.Version == "1226")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1227", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update190_ModifySoilSamplesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1227");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1227 to 1228.
                if (_App.Data.DeviceSettingsDB.Version == "1227")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1228", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update191_ModifySoilSamplesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1228");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1228 to 1229.
                if (_App.Data.DeviceSettingsDB.Version == "1228")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1229", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update192_CreateFarmSoilSamplingDefaultsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1229");
                    Thread.Sleep(1000);
                }
                // Login database step, once per device, with no report.
                if (_App.Data.DeviceSettingsDB.Version == "1229")
                {
                    _App.Data.LoginDB.Update7_TurnOnJalmeDorLoginFlag();
                    _App.Data.DeviceSettingsDB.SetVersion("1230");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1230 to 1231.
                if (_App.Data.DeviceSettingsDB.Version == "1230")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1231", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update193_AddSamplesPreppedTicksToSoilSamplesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1231");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1231 to 1232.
                if (_App.Data.DeviceSettingsDB.Version == "1231")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1232", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update194_AddOperationTypesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1232");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1232 to 1233.
                if (_App.Data.DeviceSettingsDB.Version == "1232")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1233", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update195_AddSortOrderToOperationTypesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1233");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1233 to 1234.
                if (_App.Data.DeviceSettingsDB.Version == "1233")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1234", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update196_AddSettingsJsonToMachineControllerTypesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1234");
                    Thread.Sleep(1000);
                }
                // Calls the same login-database method as the 1229 step, so a device cascading
                // from 1229 or earlier runs it twice in one call.
                if (_App.Data.DeviceSettingsDB.Version == "1234")
                {
                    _App.Data.LoginDB.Update7_TurnOnJalmeDorLoginFlag();
                    _App.Data.DeviceSettingsDB.SetVersion("1235");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1235 to 1236.
                if (_App.Data.DeviceSettingsDB.Version == "1235")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1236", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update197_AddShortFarmAndFieldNames(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1236");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1236 to 1237.
                if (_App.Data.DeviceSettingsDB.Version == "1236")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1237", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update198_AddCompanyPermissionsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1237");
                    Thread.Sleep(1000);
                }
                // This step sends no progress report, unlike its neighbours.
                if (_App.Data.DeviceSettingsDB.Version == "1237")
                {
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update199_CreateSoilTestIndexes(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1238");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1238 to 1239.
                if (_App.Data.DeviceSettingsDB.Version == "1238")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1239", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update200_AddYppIncomeExpenseRatesTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1239");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1239 to 1240.
                if (_App.Data.DeviceSettingsDB.Version == "1239")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1240", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update201_AddLatLonToFieldsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1240");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1240 to 1241.
                if (_App.Data.DeviceSettingsDB.Version == "1240")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1241", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update202_CleanupDuplicatePrescriptionOperationTypes(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1241");
                    Thread.Sleep(1000);
                }
                // Reports 100, then moves 1241 to 1242.
                if (_App.Data.DeviceSettingsDB.Version == "1241")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1242", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update203_AddPriceListIdToFertilityPlansTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1242");
                    Thread.Sleep(1000);
                }
                // Last step: it records 1243, which no test matches, so a later call only runs
                // Update1a and Update2 before returning true. Any step added later has to test
                // 1243 and sit below this block, or a cascade will not reach it.
                if (_App.Data.DeviceSettingsDB.Version == "1242")
                {
                    startupProcessStatusCallback.Invoke("Updating database to version 1243", 100);
                    foreach (var ClientDeviceUser in LoginDBManager.ClientDeviceUsers(_App.Data.LoginDB, ClientDeviceUserLoginSettings))
                    {
                        ClientDeviceUser.UserDB.UserDbUpdates.Update204_AddTelveVexReportingEnabledToCompanyPermissionsTable(ClientDeviceUser);
                    }
                    _App.Data.DeviceSettingsDB.SetVersion("1243");
                    Thread.Sleep(1000);
                }

                // Reached only when nothing threw. This also happens when the stored value matches
                // no block, such as 1243 or an unknown string.
                updateSuccessful = true;
            }
            catch (Exception err)
            {
                // ToString carries the exception type, message and stack trace.
                // GetCurrentClassLogger names the logger after the calling class.
                NLog.LogManager.GetCurrentClassLogger().Error(err.ToString());
                updateSuccessful = false;
            }
            // True means every step that ran finished; false means a step threw and the stored
            // version names the step to retry.
            return updateSuccessful;
        }
    }
}
