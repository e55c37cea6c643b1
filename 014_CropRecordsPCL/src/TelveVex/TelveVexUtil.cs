using CropRecordsPCL.Models;
using CropRecordsPCL.Models.SoilSamples;

namespace CropRecordsPCL.TelveVex;

/// <summary>
/// Sort keys and unit helpers for batches, samples, depths and package groups.
/// </summary>
public static class TelveVexUtil
{
    private const string Delimiter = "-";
    private const string NoLetters = "XXXXXXXXX";

    #region Batch Utilities

    /// <summary>
    /// Parses a batch string in the format of "job-cab-age".
    /// </summary>
    /// <param name="batch">Batch data string</param>
    /// <returns>Tuple with job, cab and age values. If parsing fails, empty strings will be returned.</returns>
    public static (string job, string cab, string age) ParseBatchString(string batch)
    {
        // A null batch throws here. Parts after the third are ignored.
        var split = batch.Split(Delimiter);
        if (split.Length < 2)
        {
            return (string.Empty, string.Empty, string.Empty);
        }

        return split.Length < 3 ? (split[0], split[1], string.Empty) : (split[0], split[1], split[2]);
    }

    /// <summary>
    /// Converts a batch string into a sortable string.
    /// </summary>
    /// <param name="batch">Batch data string</param>
    /// <returns>Sortable Batch String</returns>
    public static string GetSortableBatchString(string batch)
    {
        var (job, cab, age) = ParseBatchString(batch);
        // A batch with no delimiter gets job "9999", which places it after four-digit numeric
        // jobs. Cab and age are zero-padded so that string order matches numeric order, for
        // example "7" becomes "0000000007".
        job = string.IsNullOrEmpty(job) ? "9999" : job;
        cab = cab.PadLeft(10, '0');
        age = age.PadLeft(10, '0');
        return $"{job}{Delimiter}{cab}{Delimiter}{age}";
    }

    #endregion

    #region Sample And Depth Utilities

    /// <summary>
    /// Converts a sample string into a sortable string.
    /// </summary>
    /// <param name="sample">Sample string</param>
    /// <returns>Sortable Sample String</returns>
    public static string GetSortableSampleString(string sample)
    {
        var prefix = string.Empty;
        var trimmedSample = string.Empty;
        // Example: "AB12-3" gives "AB" plus "0000000012" plus "-" plus "0000000003". Without a
        // delimiter, "AB12" gives "AB0000000012".
        var delimiterIndex = sample.IndexOf(Delimiter, StringComparison.Ordinal);
        if (delimiterIndex != -1)
        {
            // A sample with no leading letters uses "XXXXXXXXX" as its prefix, so it sorts after
            // most real letter prefixes.
            var subPrefix = string.Concat(sample.TakeWhile(char.IsLetter));
            subPrefix = string.IsNullOrEmpty(subPrefix) ? NoLetters : subPrefix;
            var subSuffix = string.Concat(sample.Substring(0, delimiterIndex).SkipWhile(char.IsLetter));
            subSuffix = subSuffix.PadLeft(10, '0');
            prefix = $"{subPrefix}{subSuffix}{Delimiter}";
            trimmedSample = sample.Substring(delimiterIndex + 1);
        }
        else
        {
            prefix = string.Concat(sample.TakeWhile(char.IsLetter));
            trimmedSample = string.Concat(sample.SkipWhile(char.IsLetter));
            prefix = string.IsNullOrEmpty(prefix) ? NoLetters : prefix;
        }

        var suffix = trimmedSample.PadLeft(10, '0');
        return $"{prefix}{suffix}";
    }

    /// <summary>
    /// Converts a depth string into a double.
    /// This method is not supposed to be used for display purposes, it is only to be used to measure the depth.
    /// </summary>
    /// <returns>The magnitude of the depth in inches.</returns>
    public static double GetTelveVexDepthMagnitudeInInches(string depth)
    {
        // These are the counts passed to GetSampleDepthInInches for the mm parts of a depth
        // string. The result is the thickness, max minus min.
        var mm_per_ft = 8;
        var mm_per_inch = 16;
        var (min, max) = SoilTestHelper.GetSampleDepthInInches(depth, mm_per_ft, mm_per_inch);
        return max - min;
    }

    /// <summary>
    /// A very primitive conversion on converting a depth string into a double so we can at least sort these values.
    /// This should not be used to calculate any values.
    /// </summary>
    /// <returns>Depth in inches</returns>
    public static double GetSortableDepth(string depth)
    {
        var mm_per_ft = 8;
        var mm_per_inch = 16;
        //SW-169:
        //when sorting we want to include e.g. A 0 3_6, B1 6_12 8 12_15
        //not A 0 3_6, B1 6_12 12 12_15
        var (min, _) = SoilTestHelper.GetSampleDepthInInches(depth, mm_per_ft, mm_per_inch);
        return min;
    }

    /// <summary>
    /// Converts a ppm value to lbs/a using the following conversion: y = V_s * x * 0.283 
    /// </summary>
    /// <param name="value">Parts per million</param>
    /// <param name="sampleThickness">Sample thickness (depth magnitude in inches)</param>
    /// <returns>Pounds per Acre Value</returns>
    public static int ConvertPpmToLbsPerAcre(double value, double sampleThickness)
    {
        // Example: 10 ppm over a 6 inch sample gives 6 * 10 * 0.283 = 16.98, which rounds to 17.
        // Math.Round uses banker's rounding, so a value of .5 goes to the even integer.
        return (int)Math.Round(sampleThickness * value * 0.283);
    }

    #endregion

    #region Sample Upload Result Utilities

    /// <summary>
    /// Packages from other labs pass through unchanged. A TelveVex package in neither list is
    /// grouped as "Unknown".
    /// </summary>
    public static string GetTelveVexPackageGroup(string package, string lab)
    {
        if (lab != "TelveVex")
        {
            return package;
        }

        if (SwatConstants.TelveVexs.LogisticsSamplingPackages.CompletePackages.Contains(package))
        {
            return "Complete";
        }

        if (SwatConstants.TelveVexs.LogisticsSamplingPackages.BasicPackages.Contains(package))
        {
            return "Basic";
        }

        return "Unknown";
    }

    /// <summary>
    /// Gets all Swat Labs packages that match the passed Swat Labs Package Groups. Used for generating invoices.
    /// </summary>
    /// <param name="packageGroups"><c>Basic</c> or <c>Complete</c></param>
    /// <returns></returns>
    public static string[] GetTelveVexInvoicePackages(string[] packageGroups)
    {
        // The group names are case-sensitive, and any group other than "Basic" or "Complete" adds
        // nothing.
        var set = packageGroups.ToHashSet();
        var list = new List<string>();
        if (set.Contains("Basic"))
        {
            list.AddRange(SwatConstants.TelveVexs.LogisticsSamplingPackages.BasicPackages);
        }

        if (set.Contains("Complete"))
        {
            list.AddRange(SwatConstants.TelveVexs.LogisticsSamplingPackages.CompletePackages);
        }

        return list.ToArray();
    }

    /// <summary>
    /// "Complete" sorts first, then "Basic", then everything else.
    /// </summary>
    public static int GetSortablePackageGroup(string package)
    {
        return package switch
        {
            "Complete" => 0,
            "Basic" => 1,
            _ => 1000
        };
    }

    #endregion
}
