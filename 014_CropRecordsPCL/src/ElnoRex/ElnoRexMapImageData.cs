/*
 * Plain field containers for detection map points, grouped into layers by model and detection
 * type, with each point carrying its coordinates and a percentage.
 */
namespace CropRecordsPCL.ElnoRex
{
    public class ElnoRexMapImageDataLayer
    {
        public string Model = "";
        public string DetectionType = "";
        public List<ElnoRexMapImageData> ElnoRexPoints = new List<ElnoRexMapImageData>(); 
    }

    public class ElnoRexMapImageData
    {
        public double Lat;
        public double Lon;
        public double Percentage;
        public Guid elnoRexImageID = Guid.Empty;
    }
}
