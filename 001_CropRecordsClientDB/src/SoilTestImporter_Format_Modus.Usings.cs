using Newtonsoft.Json;
using ExcelDataReader;
using CropRecordsPCL.Models;
using Newtonsoft.Json.Serialization;
using System.Dynamic;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;
using Microsoft.Extensions.Logging;
using CropRecordsClientDB;
using Newtonsoft.Json.Converters;

namespace CropRecordsClientDB;

public partial class SoilTestImporter_Format_Modus : ISoilTestImporter_Format_Modus
{
}
