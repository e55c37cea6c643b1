/*
 * Checks a multipolygon by requiring at least one polygon and then validating each in order. It
 * returns the first failure's message, or true with an empty message.
 */
namespace CropRecordsPCL
{
    public static class CRMultiPolygon_Validator
    {
        public static (bool, string) Validate(this CRMultiPolygon multiPolygon)
        {
            if (multiPolygon.Polygons.Count == 0)
            {
                return (false, "No Polygons");
            }
            foreach (CRPolygon polygon in multiPolygon.Polygons)
            {
                var (success, message) = polygon.Validate();
                if (!success)
                {
                    return (false, message);
                }
            }
            return (true, "");
        }
    }
}
