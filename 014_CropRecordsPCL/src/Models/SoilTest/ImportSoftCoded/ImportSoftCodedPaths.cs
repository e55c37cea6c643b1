/*
 * Holds relative paths to the format definition and schema folders, built with Path.Combine so
 * separators follow the running platform.
 */
using System.IO;

namespace CropRecordsPCL.Models.SoilTest.ImportSoftCoded
{
    public static class ImportSoftCodedPaths
    {
        // Relative path from repo root
        public static readonly string FormatsDir =
            Path.Combine("Models", "SoilTest", "ImportSoftCoded", "Formats");

        public static readonly string SchemaDir =
            Path.Combine("Models", "SoilTest", "ImportSoftCoded", "Schema");

        public const string SchemaFileName = "NutrientMethodUnitSchema.json";

        /// <summary>
        /// SchemaFile reads SchemaDir, which must stay declared above it because static field
        /// initializers run in textual order; the same holds for the prefixed paths below.
        /// </summary>
        public static readonly string SchemaFile =
            Path.Combine(SchemaDir, SchemaFileName);

        // CropRecordsCore prefix (if copying files directly)
        public static readonly string ProjectFormatsDir =
            Path.Combine("CropRecordsCore", FormatsDir);

        public static readonly string ProjectSchemaFile =
            Path.Combine("CropRecordsCore", SchemaFile);
    }
}
