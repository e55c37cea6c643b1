/*
 * Extension method that sets the qualification for one management type on one crop planting and
 * reports whether the server call succeeded.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync.StewardshipReport;

namespace CropRecordsPCL.ServerConnection.StewardshipReport
{
    public static class UpdateStewardshipManagementQualificationRequest
    {
        public static async Task<bool> UpdateStewardshipQualifications(this MELLAREXServerConnection serverConnection, Guid cropPlantingId, StewardshipManagementType managementType, StewardshipQualification qualification)
        {
            var request = new UpdateStewardshipManagementQualificationRequestDto { CropPlantingId = cropPlantingId, ManagementType = managementType, Qualification = qualification };
            var result = await serverConnection.SimpleServerRequest<UpdateStewardshipManagementQualificationRequestDto, UpdateStewardshipManagementQualificationResultDto>(request, CancellationToken.None).ConfigureAwait(false);

            // Only the call's success flag is returned; the result object is otherwise ignored, so
            // the caller gets no detail beyond true or false.
            return result.Success;
        }
    }
}
