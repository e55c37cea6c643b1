/*
 * Typed double wrapper built on ValueOf, created with From and read through Value.
 */
using ValueOf;

namespace CropRecordsPCL.WaterModel;

public class TotalEvaporableWaterInMillimetersTEW : ValueOf<double, TotalEvaporableWaterInMillimetersTEW>
{
}
