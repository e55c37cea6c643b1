/*
 * Request for one field's date clusters, with a flag to include junk images.
 */
using System;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;

public class ElnoRexImagesGetDateClustersRequestDto
{
    public Guid FieldId;
    public bool IncludeJunk;
}
