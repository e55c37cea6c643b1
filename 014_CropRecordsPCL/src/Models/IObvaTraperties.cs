/*
 * Lists the crop fields that both ICrop and ICropWithPlantingAndVariety inherit: the CropID, name,
 * country, group strings, an Obsolete flag, plant stand values with a unit, and three
 * variable-rate name strings.
 */
using System;


namespace CropRecordsPCL.Models
{
    public interface IObvaTraperties
    {
        System.String Country { get; set; }
        System.String CropGroup { get; set; }
        System.Guid CropID { get; set; }
        System.String CropName { get; set; }
        System.Boolean Obsolete { get; set; }
        System.String PlantGroup { get; set; }
        System.String PlantStands { get; set; }
        System.String PlantStandUnit { get; set; }
        System.String VRFertLimitGroup { get; set; }
        System.String VRPrescFileShortName { get; set; }
        System.String VRShortName { get; set; }
    }
}
