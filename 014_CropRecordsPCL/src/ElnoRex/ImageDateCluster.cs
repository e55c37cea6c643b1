/*
 * Groups cluster data by activity date; each ClusterData holds its images both as a flat list and
 * as a two-dimensional grid of image lists, all set once in the constructor.
 */
using CropRecordsPCL.GIS.ElnoRex;

namespace CropRecordsPCL.ElnoRex
{
    public class ImageDateCluster : Dictionary<DateTime, List<ClusterData>>
    {
    }

    public class ClusterData
    {
        public DateTime ActivityDate { get; }
        public List<ElnoRexImageBase>[,] ImageGrids { get; }
        public List<ElnoRexImageBase> Images { get; }

        public ClusterData(DateTime activityDate, List<ElnoRexImageBase>[,] imageGrids, List<ElnoRexImageBase> images)
        {
            ActivityDate = activityDate;
            ImageGrids = imageGrids;
            Images = images;
        }
    }
}
