using System.Dynamic;
using CropRecordsPCL;
using CropRecordsPCL.Helper;

namespace CropRecordsClientDB
{
    public static partial class SoilTestExporter_Format_Modus
    {
    }
}
