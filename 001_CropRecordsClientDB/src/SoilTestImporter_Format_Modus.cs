
/*
 * Keeps the soil test importer passed to the constructor in a private property.
 */
namespace CropRecordsClientDB
{
    [CropRecordsPCL.SRDISingletonAsInterfaces]
    public partial class SoilTestImporter_Format_Modus : ISoilTestImporter_Format_Modus
    {
        /// <summary>
        /// Declared nullable, but the constructor assigns it from a non-nullable parameter.
        /// </summary>
        private ISoilTestImporter? _soilTestImporter { get; set; }

        public SoilTestImporter_Format_Modus(ISoilTestImporter soilTestImporter)
        {
            _soilTestImporter = soilTestImporter;
        }

    }
}
