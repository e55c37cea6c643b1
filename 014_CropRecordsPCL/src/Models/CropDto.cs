using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Used for Dynamics planning
    /// </summary>
    public class CropDto : IObvaTraperties
    {
        /// <summary>
        /// Plain carrier of IObvaTraperties values; all strings default to null.
        /// </summary>
        public string Country { get; set; }
        public string CropGroup { get; set; }
        public Guid CropID { get; set; }
        public string CropName { get; set; }
        public bool Obsolete { get; set; }
        public string PlantGroup { get; set; }
        public string PlantStands { get; set; }
        public string PlantStandUnit { get; set; }
        public string VRFertLimitGroup { get; set; }
        public string VRPrescFileShortName { get; set; }
        public string VRShortName { get; set; }
    }
}
