/*
 * Checks once whether an assembly whose name starts with "nunit.framework" is loaded in the
 * current app domain, and caches the answer in two static flags.
 */
using System;

namespace CropRecordsPCL.Helper
{
    public class UnitTestDetector
    {
        static bool hasBeenRunThisTime = false;
        static bool runningFromNUnit = false;
        public static bool IsRunningFromNUnit()
        {
            // After the first call, the cached answer is returned even if NUnit loads later.
            if (hasBeenRunThisTime)
                return runningFromNUnit;

            foreach (System.Reflection.Assembly assem in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assem.FullName.ToLowerInvariant().StartsWith("nunit.framework"))
                {
                    runningFromNUnit = true;
                    hasBeenRunThisTime = true;
                    break;
                }
            }
            hasBeenRunThisTime = true;
            return runningFromNUnit;
        }
    }
}
