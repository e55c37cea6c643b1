/*
 * Pairs an equipment ID and name with a controller configuration; the constructor starts with an
 * empty ID and name and a fresh, non-null configuration.
 */
using System;

namespace CropRecordsClientDB.Models.VariableRate
{
    public class VR_Calculation_Equipment
    {
        public Guid EquipmentID { get; set; }
        public string EquipmentName { get; set; }
        public VR_Contoller_Config ControllerConfig { get; set; }

        public VR_Calculation_Equipment()

        {
            EquipmentID = Guid.Empty;
            EquipmentName = "";
            ControllerConfig = new VR_Contoller_Config();
        }
    }
}
