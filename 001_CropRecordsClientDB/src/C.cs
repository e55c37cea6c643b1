/*
 * Gathers the string names used for the variable-rate map report prescription records and their
 * groups: the table names, the singular object names for the same records, and the column names.
 * SQL and sync code then share one spelling of each.
 */
namespace CropRecordsClientDB
{
    /// <summary>
    /// Table, column and sync object names of the variable-rate map report prescription tables
    /// (see VariableRateMapReportPrescription_DB).
    /// </summary>
    public static class C
    {
        public const string TABLE_VARIABLERATEMAPREPORTPRESCRIPTION = "variableratemapreportprescriptions";
        public const string TABLE_VARIABLERATEMAPREPORTPRESCRIPTIONGROUP = "variableratemapreportprescriptiongroups";
        public const string OBJECT_VARIABLERATEMAPREPORTPRESCRIPTION = "variableratemapreportprescription";
        public const string OBJECT_VARIABLERATEMAPREPORTPRESCRIPTIONGROUP = "variableratemapreportprescriptiongroup";
        /// <summary>
        /// Each FIELD_ value is a column name. Changing one changes every query built from it, but
        /// not the column in an existing database.
        /// </summary>
        public const string FIELD_DELETED = "deleted";
        public const string FIELD_FILENAME = "filename";
        public const string FIELD_SOILANALYSISJSON = "soilanalysisjson";
        public const string FIELD_SOILANALYSISVERSION = "soilanalysisversion";
        public const string FIELD_SORTORDER = "sortorder";
        public const string FIELD_VARIABLERATEMAPREPORTID = "variableratemapreportid";
        public const string FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONGROUPID = "variableratemapreportprescriptiongroupid";
        public const string FIELD_VARIABLERATEMAPREPORTPRESCRIPTIONID = "variableratemapreportprescriptionid";
        public const string FIELD_VARIABLERATEPRESCRIPTIONID = "variablerateprescriptionid";
    }
}
