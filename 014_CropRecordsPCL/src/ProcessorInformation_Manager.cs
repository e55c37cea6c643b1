/*
 * Builds a ProcessorInformation snapshot from runtime queries. Processor counts come from
 * Environment.ProcessorCount and memory from GetInstalledMemory. The version comes from the
 * executing assembly, falling back to "Unknown" when it has none.
 */
using CropRecordsPCL.Helper;
using Microsoft.Extensions.Primitives;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;

public static class ProcessorInformation_Manager
{
    public static ProcessorInformation GetVersionAndProcessorInformation()
    {
        var ret = new ProcessorInformation();
        ret.NumLogicalProcessors = Environment.ProcessorCount;
        ret.NumCores = Environment.ProcessorCount;
        ret.NumPhysicalProcessors = 1;
        ret.InstalledGBMemory = GetInstalledMemory();
        ret.AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "Unknown";
        return ret;
    }

    private static int GetInstalledMemory()
    {
        // On Windows, use the memory available to the runtime
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            var memInfo = GC.GetGCMemoryInfo();
            // Integer division by 1024³ truncates to whole gibibytes, so 16.9 GiB of available
            // memory is reported as 16.
            return (int)(memInfo.TotalAvailableMemoryBytes / (1024 * 1024 * 1024));
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            // Ask the free command on Linux
            using var process = new Process();
            process.StartInfo.FileName = "/bin/bash";
            // free -g prints sizes in whole gibibytes. grep keeps the Mem row and awk prints its
            // second column, the total.
            process.StartInfo.Arguments = "-c \"free -g | grep Mem | awk '{print $2}'\"";
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.Start();
            // ReadToEnd blocks until the command closes its output. int.Parse throws if that
            // output is empty or not a plain integer.
            return int.Parse(process.StandardOutput.ReadToEnd().Trim());
        }
        else
        {

            // Platforms other than Windows and Linux report 0.
            return 0;
        }
    }
}
