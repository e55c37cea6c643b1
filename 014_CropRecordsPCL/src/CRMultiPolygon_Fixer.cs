/*
 * Closes each ring of a multipolygon by applying the polygon fixer to it; an empty list is left
 * unchanged.
 */
namespace CropRecordsPCL
{
    public static class CRMultiPolygon_Fixer
    {
        public static void FixCRMultiPolygon(this CRMultiPolygon multiPolygon)
        {
            if (multiPolygon.Polygons.Count == 0)
            {
                return;
            }
            foreach (CRPolygon polygon in multiPolygon.Polygons)
            {
                polygon.FixCRPolygon();
            }
        }
    }
}
