using CropRecordsCore;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
}
