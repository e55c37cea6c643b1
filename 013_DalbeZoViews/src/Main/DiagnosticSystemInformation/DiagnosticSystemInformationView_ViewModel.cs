/*
 * Builds one plain-text system report for a diagnostics view by probing the OS, the CPU and
 * memory, the monitors and system fonts, the drives, the program's directories and the installed
 * .NET Framework release. SetApp must run first. It stores the app, whose navigation state the
 * paths section reads, and then calls each section builder in turn. Each builder appends a dashed
 * heading and indented lines to the shared sysInfo field. Because writes go straight to that
 * field, the SysInfo property raises a single change notification at the end of SetApp. Every
 * section catches its own exceptions, logs them and appends an ERROR line, so one failing probe
 * leaves the other sections intact.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;
using System;
using System.IO;
using System.Management;
using System.Security.Policy;

namespace DalbeZo.Views.Main.DiagnosticSystemInformation
{
    /// <summary>
    /// Exposes the report text and computer name as change-notifying properties; the report is
    /// built by SetApp, which appends to the existing text rather than replacing it.
    /// </summary>
    [SRDITransient]
    public class DiagnosticSystemInformationView_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Every catch block calls this through ?., so a null logger only skips logging while the
        /// ERROR line is still appended.
        /// </summary>
        private ILogger<DiagnosticSystemInformationView_ViewModel> logger;
        public DiagnosticSystemInformationView_ViewModel(ILogger<DiagnosticSystemInformationView_ViewModel> logger)
        {
            this.logger = logger; 
            // Field initializers run before this body, so the 'test name' value is replaced here
            // and never observed after construction.
            _computerName = System.Environment.MachineName;
            // Placeholder text that SetApp later appends after rather than clearing.
            sysInfo = "[not available]";
        }

        public override Type WPFViewType()
        {
            return typeof(DiagnosticSystemInformationView);
        }
        
        string _computerName = "test name";
        /// <summary>
        /// The setter raises the ComputerName notification; SetApp assigns the property again
        /// through this setter.
        /// </summary>
        public string ComputerName { get { return _computerName; } set { _computerName = value; RaisePropertyChanged("ComputerName"); } }
        /// <summary>
        /// Accumulator shared by all section builders, which append to the field directly and so
        /// bypass the SysInfo setter and its notification.
        /// </summary>
        string sysInfo = "";

        public string SysInfo { get { return sysInfo; } set { sysInfo = value; RaisePropertyChanged("SysInfo"); } }

        /// <summary>
        /// Order matters here: App is assigned before GetCropRecordsPathsInformation, which
        /// dereferences App.NavigationState, and the sections appear in the report in call order.
        /// </summary>
        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = @"System Information";

            ComputerName = System.Environment.MachineName;
            sysInfo += "ComputerName:" + ComputerName + System.Environment.NewLine;

            GetOSInformation();
            GetHardwareInformation();
            GetDisplayInformation();
            GetDrivesInformation();
            GetCropRecordsPathsInformation();
            GetdotNetVersionInformation2();

            // Needed because every section wrote to the backing field; without this call, a reader
            // of SysInfo would not be told about the new text.
            RaisePropertyChanged("SysInfo");
        }

        

        /// <summary>
        /// Writes the full OS name from the Visual Basic ComputerInfo helper, the string form of
        /// Environment.OSVersion and the installed UI culture's display name, each indented by two
        /// spaces.
        /// </summary>
        private void GetOSInformation()
        {
            // Display Computer and OS information
           

            try
            {
                var cpuInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
                sysInfo += "--OS-------------------------" + System.Environment.NewLine;
                sysInfo += "  " + cpuInfo.OSFullName + System.Environment.NewLine;
                sysInfo += "  " + System.Environment.OSVersion.ToString() + System.Environment.NewLine;
                sysInfo += "  Language=" + cpuInfo.InstalledUICulture.DisplayName + System.Environment.NewLine;
            }
            catch (Exception ex) { logger?.LogError(string.Format("Error Getting Operating System Information - {0}", ex.ToString())); sysInfo += @"ERROR Getting Operating System  Information" + System.Environment.NewLine; }
        }

        /// <summary>
        /// Reads the single WMI Win32_Processor instance whose DeviceID is 'CPU0', then adds memory
        /// totals from ComputerInfo.
        /// </summary>
        private void GetHardwareInformation()
        {


            // Displays the CPU and memory information
            try
            {
                var mbo = new ManagementObject("Win32_Processor.DeviceID='CPU0'");
                // The casts unbox WMI property values, so a missing or null property throws. All
                // reads happen before the heading is appended, so a failure leaves only the ERROR
                // line, not a half-written section.
                uint cpuspeed = (UInt32)mbo["CurrentClockSpeed"];
                string sCPUname = (String)mbo["Name"];
                ushort cpubits = (UInt16)mbo["AddressWidth"];
                string cpuManufacturer = (String)mbo["Manufacturer"];

                uint cpuMaxSpeed = (UInt32)mbo["MaxClockSpeed"];
                uint cpuNumberOfCores = (UInt32)mbo["NumberOfCores"];
                uint cpuNumberOfCoresEnabled = (UInt32)mbo["NumberOfEnabledCore"];
                var cpuPartNumber = (String)mbo["PartNumber"];

                // Disposed once the values sit in locals, since nothing later reads the WMI
                // object.
                mbo.Dispose();

                sysInfo += "--Hardware----------------------" + System.Environment.NewLine;
                // Environment.ProcessorCount counts logical processors, which can differ from the
                // WMI core counts that follow.
                sysInfo += "\t# Processors=" + System.Environment.ProcessorCount.ToString() + System.Environment.NewLine;
                sysInfo += "\tNumberOfCores=" + cpuNumberOfCores.ToString() + System.Environment.NewLine;
                sysInfo += "\tNumberOfEnabledCores=" + cpuNumberOfCoresEnabled.ToString() + System.Environment.NewLine;
                sysInfo += "\tCurrentClockSpeed=" + cpuspeed.ToString() + System.Environment.NewLine;
                sysInfo += "\tMaxClockSpeed=" + cpuMaxSpeed.ToString() + System.Environment.NewLine;
                sysInfo += "\tName=" + sCPUname + System.Environment.NewLine;
                // Example: an AddressWidth of 64 yields a tab, '64Bit' and a line feed.
                sysInfo += string.Format("\t{0}Bit \n", cpubits);
                sysInfo += "\tManufacturer=" + cpuManufacturer + System.Environment.NewLine;

                var myCompInfo = new Microsoft.VisualBasic.Devices.ComputerInfo();
                // ComputerInfo reports memory as unsigned byte counts, which are converted to long
                // for BytesHelper's formatting.
                sysInfo += "\tTotal Memory=" + BytesHelper.BytesToString(System.Convert.ToInt64(myCompInfo.TotalPhysicalMemory)) + System.Environment.NewLine;
                sysInfo += "\tAvailable Memory=" + BytesHelper.BytesToString(System.Convert.ToInt64(myCompInfo.AvailablePhysicalMemory)) + System.Environment.NewLine;
            }
            catch (Exception ex) { logger?.LogError(string.Format("Error Getting Hardware Information - {0}", ex.ToString())); sysInfo += @"ERROR Getting Hardware Information" + System.Environment.NewLine; }
        }

        /// <summary>
        /// Lists each screen's device name, colour depth and pixel bounds, then the point sizes of
        /// several standard system fonts.
        /// </summary>
        private void GetDisplayInformation()
        {
            // Display Monitor Information
            try
            {
                sysInfo += "--Monitors---------------------" + System.Environment.NewLine;
                // AllScreens returns every attached display, so a setup with two monitors produces
                // two three-line blocks.
                foreach (System.Windows.Forms.Screen monitor in System.Windows.Forms.Screen.AllScreens)
                {
                    sysInfo += "  " + monitor.DeviceName + System.Environment.NewLine;
                    sysInfo += string.Format("\tBitsPerPixel={0}\n", monitor.BitsPerPixel);
                    sysInfo += string.Format("\tWidth={0},Height={1}\n", monitor.Bounds.Width, monitor.Bounds.Height);
                }

                sysInfo += "  Font Sizes" + System.Environment.NewLine;
                sysInfo += "     Default " + System.Drawing.SystemFonts.DefaultFont.SizeInPoints.ToString() + "pt" + System.Environment.NewLine;
                sysInfo += "     TitleBars " + System.Drawing.SystemFonts.CaptionFont.Size.ToString() + "pt" + System.Environment.NewLine;
                sysInfo += "     Menus " + System.Drawing.SystemFonts.MenuFont.SizeInPoints.ToString() + "pt" + System.Environment.NewLine;
                sysInfo += "     MessageBoxes " + System.Drawing.SystemFonts.MessageBoxFont.SizeInPoints.ToString() + "pt" + System.Environment.NewLine;
                sysInfo += "     Palette Titles " + System.Drawing.SystemFonts.SmallCaptionFont.SizeInPoints.ToString() + "pt" + System.Environment.NewLine;
                sysInfo += "     Icons " + System.Drawing.SystemFonts.IconTitleFont.SizeInPoints.ToString() + "pt" + System.Environment.NewLine;

            }
            catch (Exception ex) { logger?.LogError(string.Format("Error Getting Display Information - {0}", ex.ToString())); sysInfo += @"ERROR Getting Display Information" + System.Environment.NewLine; }

        }

        /// <summary>
        /// Makes two passes: DriveInfo for fixed, ready volumes with their sizes, then WMI
        /// Win32_DiskDrive for the physical disks.
        /// </summary>
        private void GetDrivesInformation()
        {
            // Display infomation for all drives attached to a computer
            try
            {
                sysInfo += "--Drives---------------------" + System.Environment.NewLine;
                foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
                {
                    // Removable, network and optical drives are skipped, as are fixed drives that
                    // are not ready; the IsReady check guards TotalSize and AvailableFreeSpace,
                    // which throw on unready drives.
                    if (driveInfo.DriveType == DriveType.Fixed && driveInfo.IsReady)
                    {
                        // A size read that still fails drops only that drive's line, and the empty
                        // catch keeps the loop going.
                        try
                        {
                            // Index 2, the free space, prints before index 1, the total, giving
                            // lines of the form 'C:\ - free of total bytes available'.
                            sysInfo += string.Format("\t{0} - {2} of {1} bytes available\n", driveInfo.Name, BytesHelper.BytesToFileSizeStringNoDecimalPlaces(driveInfo.TotalSize),
                                       BytesHelper.BytesToFileSizeStringNoDecimalPlaces(driveInfo.AvailableFreeSpace));
                        }
                        catch { }
                    }
                }

                //add other information from hardware devices
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
                // A null WMI property makes its ToString call throw. The outer catch then ends the
                // section with the ERROR line, and disks not yet listed are left out.
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    var name = queryObj["Name"].ToString();
                    var model = queryObj["Model"].ToString();
                    var intType = queryObj["InterfaceType"].ToString();
                    var man = queryObj["Manufacturer"].ToString();
                    var ser = queryObj["SerialNumber"].ToString();
                    var sys = queryObj["SystemName"].ToString();
                    var size = queryObj["Size"].ToString();
                    var id = queryObj["DeviceID"].ToString();
                    // Size is printed as WMI's raw value, without BytesHelper formatting.
                    sysInfo += string.Format("\tName={0}, Model={1}, IFType={2}, Serial={3}, Size={4}\n", name, model, intType, ser, size);
                }

                
            }
            catch (Exception ex) { logger?.LogError(string.Format("Error Getting Drives Information - {0}", ex.ToString())); sysInfo += @"ERROR Getting Drives Information" + System.Environment.NewLine; }

        }

        /// <summary>
        /// Reports the user database, temp and daily temp directories from the app's login database
        /// info, plus the machine-wide CommonApplicationData folder.
        /// </summary>
        private void GetCropRecordsPathsInformation()
        {
            // Displays the program paths
            try
            {
                sysInfo += "--CropRecords Paths---------------------" + System.Environment.NewLine;

                // Depends on SetApp having assigned App; a null App or NavigationState throws
                // here, and the catch writes the paths ERROR line.
                var userDbDirectory = App.NavigationState.logindbinfo.DBUserDirectory;
                var temp = App.NavigationState.logindbinfo.TempDirectory;
                var tempDaily = App.NavigationState.logindbinfo.TempDirectoryDaily;

                sysInfo += string.Format("\tUserDBDirectory={0}\n", userDbDirectory);
                sysInfo += string.Format("\tTemp={0}\n", temp);
                sysInfo += string.Format("\tTempDaily={0}\n", tempDaily);
                sysInfo += "CommonApplicationData=" + Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\n";
            }
            catch (Exception ex) { logger?.LogError(string.Format("Error Getting Paths Information - {0}", ex.ToString())); sysInfo += @"ERROR Getting Paths Information" + System.Environment.NewLine; }
        }

        /// <summary>
        /// Walks the NDP key in the 32-bit view of HKLM. It prints each version subkey with its
        /// Version, SP and Install values, and descends into child subkeys when the version key
        /// itself has no Version value.
        /// </summary>
        private void GetdotNetVersionInformation()
        {
            // Read the registry to find out the .Net framework version
            RegistryKey baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            // OpenSubKey returns null for an absent key; GetSubKeyNames on that null then throws
            // inside the try and produces the ERROR line.
            var versionKey = baseRegistryKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\");
            try
            {
                
                sysInfo += "--.Net Versions ---------------------" + System.Environment.NewLine;
                
                foreach (string versionKeyName in versionKey.GetSubKeyNames())
                {
                    if (versionKeyName == "v4")
                        continue;//latest version

                    // Only subkey names starting with 'v' are treated as versions; other subkeys
                    // under NDP are ignored.
                    if (versionKeyName.StartsWith("v"))
                    {
                        RegistryKey currentKey = versionKey.OpenSubKey(versionKeyName);
                        // Missing values default to an empty string, which the Install and SP
                        // checks treat as absent.
                        string version = (string)currentKey.GetValue("Version", "");
                        string spValue = currentKey.GetValue("SP", "").ToString();
                        string install = currentKey.GetValue("Install", "").ToString();
                        if (string.IsNullOrEmpty(install)) //no install info, must be later
                            sysInfo += versionKeyName + "  " + version;
                        else if (install == "1")
                        {
                            // Example: key v3.5 with Version 3.5.1, SP 1 and Install 1 appends
                            // 'v3.5  3.5.1  SP1'.
                            if (!string.IsNullOrEmpty(spValue))
                                sysInfo += string.Format("{0}  {1}  SP{2}", versionKeyName, version, spValue);
                            else
                                sysInfo += versionKeyName + "  " + version;
                        }

                        // An empty Version on the version key means the values are sought in its
                        // child subkeys, each reported under the child's own name.
                        if (string.IsNullOrEmpty(version))
                        {
                            foreach (string subKeyName in currentKey.GetSubKeyNames())
                            {
                                RegistryKey subKey = currentKey.OpenSubKey(subKeyName);
                                version = (string)subKey.GetValue("Version", "");
                                // spValue is refreshed only when the child has a Version, so a
                                // child without one keeps the SP value from before.
                                if (!string.IsNullOrEmpty(version))
                                    spValue = subKey.GetValue("SP", "").ToString();
                                install = subKey.GetValue("Install", "").ToString();
                                if (string.IsNullOrEmpty(install)) //no install info, must be later
                                    sysInfo += versionKeyName + "  " + version;
                                else if (install == "1")
                                {
                                    if (!string.IsNullOrEmpty(spValue))
                                        sysInfo += string.Format("{0}  {1}  SP{2}", subKeyName, version, spValue);
                                    else
                                        sysInfo += "  " + subKeyName + "  " + version;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { logger?.LogError(string.Format("Error Getting .Net Version Information - {0}", ex.ToString())); sysInfo += @"ERROR Getting .Net Version Information" + System.Environment.NewLine; }
        }

        /// <summary>
        /// Reads the Release value under NDP\v4\Full in the 32-bit registry view and maps it to a
        /// framework version with the local function below.
        /// </summary>
        private void GetdotNetVersionInformation2()
        {
            // Method to map the release key to the .NET framework version
            string CheckFor45PlusVersion(int releaseKey)
            {
                // Thresholds are tested from highest to lowest, so the first match is the newest
                // version the key reaches. Example: 461310 fails 528040 and 461808, meets 461308,
                // and returns '4.7.1'.
                if (releaseKey >= 528040)
                    return "4.8 or later";
                if (releaseKey >= 461808)
                    return "4.7.2";
                if (releaseKey >= 461308)
                    return "4.7.1";
                if (releaseKey >= 460798)
                    return "4.7";
                if (releaseKey >= 394802)
                    return "4.6.2";
                if (releaseKey >= 394254)
                    return "4.6.1";
                if (releaseKey >= 393295)
                    return "4.6";
                if (releaseKey >= 379893)
                    return "4.5.2";
                if (releaseKey >= 378675)
                    return "4.5.1";
                if (releaseKey >= 378389)
                    return "4.5";
                // Any value below 378389, including zero or a negative number, lands here.
                return "No 4.5 or later version detected";
            }

            try
            {
                sysInfo += "--.Net Versions ---------------------" + System.Environment.NewLine;
                // The using blocks close both registry handles even when a read throws.
                using (RegistryKey baseRegistryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                {
                    using (RegistryKey ndpKey = baseRegistryKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                    {
                        // A missing key and a missing Release value are both reported as no 4.5 or
                        // later install, rather than throwing.
                        if (ndpKey != null && ndpKey.GetValue("Release") != null)
                        {
                            // The cast expects a DWORD, which the registry returns as an int; any
                            // other value type throws InvalidCastException, and the catch appends
                            // the ERROR line.
                            sysInfo += ".NET Framework Version: " + CheckFor45PlusVersion((int)ndpKey.GetValue("Release")) + System.Environment.NewLine;
                        }
                        else
                        {
                            sysInfo += ".NET Framework Version 4.5 or later is not detected." + System.Environment.NewLine;
                        }
                    }
                }
            }
            catch (Exception ex) { logger?.LogError(string.Format("Error Getting .Net Version Information - {0}", ex.ToString())); sysInfo += @"ERROR Getting .Net Version Information" + System.Environment.NewLine; }
        }

        #region Events
        /// <summary>
        /// Both event hooks and Dispose only forward to the base class; this view model registers
        /// no handlers or resources of its own.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }
        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        #endregion

        #region IDispose Interface implementation

        public override void Dispose()
        {
            base.Dispose();
        }

        #endregion
    }



}
