/*
 * Returns a clone whose non-null values are reflected about definedPoint; both branches amount to
 * 2 * definedPoint - value, so with definedPoint 5 a value of 8 becomes 2 and a value of 3 becomes
 * 7. When disabled, the clone is returned unchanged and its low and high values are not
 * recomputed.
 */
using RenraTec.GIS.SurferGrid;
using CropRecordsPCL.GIS.SurferGrid;

namespace RenraTec.GIS.SurferGrid
{
    public static class GridMirror
    {
        public static Grid CloneAndMirrorDistributionAboutDefinedPoint(this Grid g, bool enabled, double definedPoint)
        {
			var gOut = GridCloner.Clone(g);
            if (enabled)
            {
                foreach (GridPoint p in gOut.Points)
                {
                    if (p.Value != g.NullValueFloat)
                    {
                        if (p.Value > definedPoint)
                        {
                            double origValue = p.Value;
                            p.Value = definedPoint - (origValue - definedPoint);
                        }
                        else
                        {
                            double origValue = p.Value;
                            p.Value = definedPoint + (definedPoint - origValue);
                        }
                    }
                }
                gOut.UpdateValueLowAndValueHigh();
            }
            return gOut;
        }
    }
}
