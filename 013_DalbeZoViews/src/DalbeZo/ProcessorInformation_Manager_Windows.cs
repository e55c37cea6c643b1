/*
 * Fills a ProcessorInformation from WMI queries of Win32_ComputerSystem and Win32_Processor,
 * together with installed memory and the executing assembly's version.
 */
using System.Linq;
using System;
using System.Reflection;
using System.Management;
using CropRecordsPCL.Helper;

namespace DalbeZo
{
    public static class ProcessorInformation_Manager_Windows
    {
        public static ProcessorInformation GetVersionAndProcessorInformation()
        {
            ProcessorInformation pi = new ProcessorInformation();

            int cores = 0;

            foreach (ManagementObject mo in new System.Management.ManagementObjectSearcher("Select * from Win32_ComputerSystem").Get())
            {
                // The value is assigned for each returned instance, so the last instance's value
                // is kept.
                pi.NumPhysicalProcessors = Convert.ToInt16(mo["NumberOfProcessors"]);
            }

            foreach (ManagementObject mo in new System.Management.ManagementObjectSearcher
                         (@"Select * from Win32_Processor").Get())
            {
                // Win32_Processor returns one instance per processor, so cores are summed: two
                // processors of 4 cores give 8.
                cores = cores + int.Parse(mo["NumberOfCores"].ToString());
            }

            pi.NumCores = cores;

            foreach (ManagementObject mo in new System.Management.ManagementObjectSearcher("Select * from Win32_ComputerSystem").Get())
            {
                pi.NumLogicalProcessors = Convert.ToInt16(mo["NumberOfLogicalProcessors"]);
            }

            pi.InstalledGBMemory = Memory.GetGBOfComputerMemory();
            pi.AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            return pi;
        }

    }
}
