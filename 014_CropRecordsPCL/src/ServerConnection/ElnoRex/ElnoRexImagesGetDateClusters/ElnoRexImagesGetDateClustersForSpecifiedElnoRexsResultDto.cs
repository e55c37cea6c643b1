/*
 * Result mapping each date to a long count. The DateClusters map starts as an empty dictionary
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;

public class ElnoRexImagesGetDateClustersForSpecifiedElnoRexsResultDto
{
    public bool Success;
    public Dictionary<DateTime, long> DateClusters = new Dictionary<DateTime, long>();
}
