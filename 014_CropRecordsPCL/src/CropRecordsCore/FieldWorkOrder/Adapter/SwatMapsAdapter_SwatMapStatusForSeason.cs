/*
 * Holds the SWAT map progress of one field for a season: a flag for each step, the names of who
 * did it, and the related maps data.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class SwatMapsAdapter_SwatMapStatusForSeason
    {
        public bool BuildSwatMapForThisField;
        public bool ReadyToBuildSwatMap;
        public bool BordersAndLayersMade;
        /// <summary>
        /// The name lists start empty, so callers can Add or Clear them without null checks.
        /// </summary>
        public List<string> BordersAndLayersByList = new List<string>();
        public bool GroundTruthKMZsMade;
        public List<string> GroundTruthKMZsMadeByList = new List<string>();
        public bool SwatMapsMade;
        public List<string> SwatMapsByList = new List<string>();
        public IFieldOperationSwatMapsData SwatMapsData;
    }
}
