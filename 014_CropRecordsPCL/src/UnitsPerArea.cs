/*
 * Holds an amount per unit of area, tagged with its area unit, and rescales it between acres,
 * hectares, square feet and square metres. ConvertToUOM carries the conversions. Addition uses it
 * to bring the right operand into the left operand's unit before summing. Multiplication by an
 * Area converts the area instead and returns a Cost.
 */
using System;

namespace CropRecordsPCL
{
    public class UnitsPerArea
    {
        /// <summary>
        /// With the parameterless constructor an instance starts as zero per acre.
        /// </summary>
        public Double Value = 0;
        public AreaUOM AreaUom = new AreaUOMAcre();

        public UnitsPerArea()
        {
        }

        public UnitsPerArea(double value, AreaUOM areaUom)
        {
            Value = value;
            AreaUom = areaUom;

        }

        public static Cost operator *(UnitsPerArea unitsPerArea, Area area)
        {
            // The area is brought into the rate's area unit before multiplying, so both factors
            // share one unit; the Cost carries only the number.
            Area hectArea = area.ConvertTo(unitsPerArea.AreaUom);

            return new Cost { Value = unitsPerArea.Value * hectArea.Value };
        }

        public static UnitsPerArea operator +(UnitsPerArea unitsPerArea1, UnitsPerArea unitsPerArea2)
        {
            // The sum takes the left operand's unit: 5 per ha plus 2 per acre becomes 5 + 4.94,
            // about 9.94 per hectare.
            UnitsPerArea unitsPerArea2UnitsPerArea1 = unitsPerArea2.ConvertToUOM(unitsPerArea1.AreaUom);
            return new UnitsPerArea(unitsPerArea1.Value + unitsPerArea2UnitsPerArea1.Value, unitsPerArea1.AreaUom);
        }

        public UnitsPerArea ConvertToUOM(AreaUOM newAreaUom)
        {
            // When the == comparison holds, the value is copied unchanged. Distinct instances of
            // the same unit type fall through the type checks below to the final copy.
            if (this.AreaUom == newAreaUom)
            {
                return new UnitsPerArea(Value, this.AreaUom);
            }


            if (this.AreaUom is AreaUOMAcre)
            {
                if (newAreaUom is AreaUOMHectare)
                {
                    // Per-acre times 2.4710538146717 gives per-hectare: 10 per acre becomes about
                    // 24.71 per hectare.
                    return new UnitsPerArea(Value * 2.4710538146717, newAreaUom);
                }
                if (newAreaUom is AreaUOMft2)
                {
                    return new UnitsPerArea(Value / 43560, newAreaUom);
                }
                if (newAreaUom is AreaUOMM2)
                {
                    return new UnitsPerArea(Value / 4046.8600000000, newAreaUom);
                }
            }
            else if (this.AreaUom is AreaUOMHectare)
            {
                if (newAreaUom is AreaUOMAcre)
                {
                    return new UnitsPerArea(Value / 2.4710538146717, newAreaUom);
                }
                if (newAreaUom is AreaUOMft2)
                {
                    return new UnitsPerArea(Value / 107639, newAreaUom);
                }
                if (newAreaUom is AreaUOMM2)
                {
                    return new UnitsPerArea(Value / 10000, newAreaUom);
                }
            }
            else if (this.AreaUom is AreaUOMft2)
            {
                if (newAreaUom is AreaUOMAcre)
                {
                    return new UnitsPerArea(Value * 43560, newAreaUom);
                }
                if (newAreaUom is AreaUOMHectare)
                {
                    return new UnitsPerArea(Value * 107639, newAreaUom);
                }
                if (newAreaUom is AreaUOMM2)
                {
                    return new UnitsPerArea(Value * 10.7639, newAreaUom);
                }
            }
            else if (this.AreaUom is AreaUOMM2)
            {
                if (newAreaUom is AreaUOMAcre)
                {
                    return new UnitsPerArea(Value * 4046.8600000000, newAreaUom);
                }
                if (newAreaUom is AreaUOMHectare)
                {
                    return new UnitsPerArea(Value * 10000, newAreaUom);
                }
                if (newAreaUom is AreaUOMft2)
                {
                    return new UnitsPerArea(Value / 10.7639, newAreaUom);
                }
            }

            // Any pair not listed keeps the value and this object's own unit, not the requested
            // one.
            return new UnitsPerArea(Value, AreaUom);

        }

    }
}
