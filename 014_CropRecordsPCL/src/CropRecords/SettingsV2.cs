namespace CropRecords
{
    /// <summary>
    /// The program's own settings that the core reads, one shared instance.
    /// </summary>
    public sealed class SettingsV2
    {
        public static SettingsV2 Default { get; } = new SettingsV2();

        /// <summary>
        /// The display format for soil test values in reports; null keeps each nutrient's own
        /// format.
        /// </summary>
        public string SoilTestReportFormat_Version { get; set; }
    }
}
