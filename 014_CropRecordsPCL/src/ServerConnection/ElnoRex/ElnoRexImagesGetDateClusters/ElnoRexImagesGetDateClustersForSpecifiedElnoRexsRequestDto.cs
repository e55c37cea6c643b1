/*
 * Request for per-date counts on one field, limited to the listed ElnoRex names. The name list has
 * no default and stays null unless it is set.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;

public class ElnoRexImagesGetDateClustersForSpecifiedElnoRexsRequestDto
{
    public Guid FieldId;
    public bool IncludeJunk;
    public List<string> ElnoRexNames { get; set; }
}
