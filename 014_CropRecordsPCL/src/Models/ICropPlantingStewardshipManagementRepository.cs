/*
 * Reads, checks, saves and deletes stewardship entries as DTOs, and lists combined qualifications
 * for a farm.
 */
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Models
{
    public interface ICropPlantingStewardshipManagementRepository
    {
        /// <summary>
        /// An entry is addressed by the planting Guid together with the management type.
        /// </summary>
        CropPlantingStewardshipManagementDto GetByIdAndType(Guid cropPlantingId, StewardshipManagementType managementType);
        bool Exists(CropPlantingStewardshipManagementDto cropPlantingStewardManagement);
        void Delete(CropPlantingStewardshipManagementDto cropPlantingStewardManagement);
        /// <summary>
        /// The farm-wide query returns combined qualification DTOs rather than single entries.
        /// </summary>
        List<CombinedCropPlantingStewardshipQualificationsDto> StewardshipQualificationsForFarm(Guid farmId);
        void Save(CropPlantingStewardshipManagementDto cropPlantingStewardManagement);
    }
}
