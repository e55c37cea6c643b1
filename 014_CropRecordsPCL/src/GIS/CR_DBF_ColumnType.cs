/*
 * DBF column kinds; UnKnown is last, so the default value is Character.
 */
using NetTopologySuite.IO;

namespace CropRecordsPCL.GIS;

public enum CR_DBF_ColumnType
{
    Character,
    Number,
    Logical,
    Date,
    Memo,
    FloatingPoint,
    Binary,
    General,
    Picture,
    Currency,
    DateTime,
    Integer,
    VariField,
    Variant,
    TimeStamp,
    Double,
    UnKnown
}
