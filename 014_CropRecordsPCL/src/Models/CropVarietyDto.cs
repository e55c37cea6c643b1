using System;

namespace CropRecordsPCL.Models
{
    /// <summary>
    /// Used for Dynamics planning
    /// </summary>
    public class CropVarietyDto : ICropVarietyProperties
    {
        /// <summary>
        /// These constants are not read by GetHashCode, which hashes only the variety id.
        /// </summary>
        private const int HashSeed = 61;
        private const int HashStep = 71;

        #region IProperties

        public string CropAndVarietyString { get; set; }
        public string CropAndVarietyString2 { get; set; }
        public Guid CropID { get; set; }
        public Guid CropVarietyID { get; set; }
        public string Description { get; set; }
        public bool Obsolete { get; set; }

        #endregion

        /// <summary>
        /// Overridded Equals operator
        /// </summary>
        /// <param name="obj">CropVarietyDto object to compare</param>
        /// <returns>boolean denoting difference</returns>
        public override bool Equals(object obj)
        {
            return CropVarietyID.Equals((obj as CropVarietyDto)?.CropVarietyID);
        }

        /// <summary>
        /// Standard Microsoft hashing function, but it only uses the Guid to make the hash code.
        /// See https://msdn.microsoft.com/en-us/library/system.object.gethashcode%28v=vs.110%29.aspx
        /// </summary>
        /// <returns>Hash code based only on the Guid of the object.</returns>
        public override int GetHashCode()
        {
            // Must stay consistent with Equals, which also compares only CropVarietyID, so both
            // can be used as dictionary or set keys.
            return CropVarietyID.GetHashCode();
        }

        public override string ToString()
        {
            // Returns null when CropAndVarietyString has not been set.
            return this.CropAndVarietyString;
        }
    }
}
