/*
 * One ring, stored as a mutable list of points that starts empty.
 */
namespace CropRecordsPCL
{
    public class CRPolygon
    {
        public List<SRVectorD2> Points{ get; set; } = new List<SRVectorD2>();
    }
}
