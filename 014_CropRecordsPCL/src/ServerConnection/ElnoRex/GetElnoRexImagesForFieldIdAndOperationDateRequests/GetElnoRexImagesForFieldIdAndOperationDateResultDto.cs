/*
 * Result holding a success flag and a list of ElnoRexImageBase items. The list starts empty rather
 * than null.
 */
using System.Collections.Generic;
using CropRecordsPCL.GIS.ElnoRex;

namespace CropRecordsPCL.ServerConnection.ElnoRex.GetElnoRexImagesForFieldIdAndOperationDateRequests;

public class GetElnoRexImagesForFieldIdAndOperationDateResultDto
{
    public bool Success;
    public List<ElnoRexImageBase> ElnoRexImages = new List<ElnoRexImageBase>();
}
