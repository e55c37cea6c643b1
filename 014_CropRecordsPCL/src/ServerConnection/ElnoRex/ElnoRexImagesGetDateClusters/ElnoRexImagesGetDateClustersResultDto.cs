/*
 * Result with a date-to-count map and a MapDates list of date pairs. Both collections start empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.ServerConnection.ElnoRex.ElnoRexImagesGetDateClusters;

public class ElnoRexImagesGetDateClustersResultDto
{
    public bool Success;
    public Dictionary<DateTime, long> DateClusters = new Dictionary<DateTime, long>();
    public List<(DateTime, DateTime)> MapDates = new List<(DateTime, DateTime)>();
}
