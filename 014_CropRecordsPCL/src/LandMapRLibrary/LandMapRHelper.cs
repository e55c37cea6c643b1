/*
 * Each getter takes one table path from a LandMapR result and hands it to Read. Read maps each CSV
 * row onto the record type through CsvHelper.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration;
using LandMapRLibrary;
using LandMapRLibrary.CsvMaps;

namespace CropRecordsPCL.LandMapRLibrary
{
    /// <summary>
    /// Reads the tables of a LandMapR run back as rows, in file order (row by row from the top). A
    /// table the run did not write gives no rows.
    /// </summary>
    public static class LandMapRHelper
    {
        /// <summary>
        /// The ?. passes a null result to Read as a null path, which gives an empty list.
        /// </summary>
        public static List<CondensedLSMFuzzyClasses> GetCondensedLSMFuzzyClassesPoints(LandMapRResult result) => Read<CondensedLSMFuzzyClasses>(result?.CondensedLSMFuzzyClassesPath);
        public static List<Dem> GetDemPoints(LandMapRResult result) => Read<Dem>(result?.DemPath);
        public static List<Fill> GetFillPoints(LandMapRResult result) => Read<Fill>(result?.FillPath);
        public static List<FormAll> GetFormAllPoints(LandMapRResult result) => Read<FormAll>(result?.FormAllPath);
        public static List<IDem> GetIDemPoints(LandMapRResult result) => Read<IDem>(result?.IDemPath);
        public static List<IPit> GetIPitPoints(LandMapRResult result) => Read<IPit>(result?.IPitPath);
        public static List<Len> GetLenPoints(LandMapRResult result) => Read<Len>(result?.LenPath);
        public static List<Mold> GetMoldPoints(LandMapRResult result) => Read<Mold>(result?.MoldPath);
        public static List<Pit> GetPitPoints(LandMapRResult result) => Read<Pit>(result?.PitPath);
        public static List<Pond> GetPondPoints(LandMapRResult result) => Read<Pond>(result?.PondPath);
        public static List<RelzAll> GetRelzAllPoints(LandMapRResult result) => Read<RelzAll>(result?.RelzAllPath);
        public static List<Vold> GetVoldPoints(LandMapRResult result) => Read<Vold>(result?.VoldPath);

        private static List<T> Read<T>(string path)
        {
            // A missing path or a missing file is treated as a table that was not written, not as
            // an error.
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return new List<T>();

            // With these two callbacks set to null, CsvHelper does not throw when a header has no
            // matching member or a member has no column. Such members keep their default values.
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture) { HeaderValidated = null, MissingFieldFound = null };
            using var reader = new StreamReader(path);
            using var csv = new CsvReader(reader, configuration);
            // ToList reads every row before the reader and stream are disposed. Returning the lazy
            // GetRecords sequence would read from a closed stream.
            return csv.GetRecords<T>().ToList();
        }
    }
}
