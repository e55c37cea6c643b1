/*
 * Builds the client device version string: "Windows" followed by the entry assembly's four-part
 * version, or by the fixed 99.99.99999.99 when running under NUnit.
 */
using CropRecordsPCL.Helper;
using Newtonsoft.Json;
using System;
using System.Reflection;

namespace CropRecordsClientDB
{
    public static class CommonFunctions
    {

        public static string GetClientDeviceVersion()
        {
            Version version=null;
            if (UnitTestDetector.IsRunningFromNUnit())
            {
                version = new Version(99, 99, 99999, 99);
            }
            else
            {
                version = Assembly.GetEntryAssembly().GetName().Version;
            }

            return $"Windows{version.ToString()}";
        }
    }
}
