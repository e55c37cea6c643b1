/*
 * Models an application rate per unit of area. RatePerArea keeps the number, while a
 * RatePerAreaUnitOfMeasure subclass pairs a quantity unit with an area unit and knows how to
 * restate the rate for another area unit. Its ToString gives the same text that
 * BuildQuantityPerArea matches. Multiplying a rate by an Area converts the area to the rate's own
 * area unit, then scales a one-area quantity into a total.
 */
namespace CropRecordsPCL
{
    public class RatePerArea
    {
        public double Rate { get; set; }
        /// <summary>
        /// New instances default to lbs per acre.
        /// </summary>
        public RatePerAreaUnitOfMeasure RatePerAreaUnitOfMeasure { get; set; } = new LbsPerAcre();

        public RatePerArea()
        {
        }

        public RatePerArea(double rate, RatePerAreaUnitOfMeasure ratePerAreaUnitOfMeasure)
        {
            Rate = rate;
            RatePerAreaUnitOfMeasure = ratePerAreaUnitOfMeasure;
        }

        /// <summary>
        /// Example: 50 lbs/ac times 2 ac gives a Weight of 100 lb; the unit of measure must hold a
        /// weight or volume unit, otherwise QuantityForOneArea returns null and the scaling step
        /// throws NullReferenceException.
        /// </summary>
        public static Quantity operator *(RatePerArea ratePerArea, Area area)
        {
            var newArea = area.ConvertTo(ratePerArea.RatePerAreaUnitOfMeasure.AreaUom);
            // A fresh quantity is built on each call, so the rate itself is never changed.
            var quantity = ratePerArea.QuantityForOneArea();
            quantity.Value *= newArea.Value;
            return quantity;
        }

        // QUANTITY * ACRES GIVES QUANTITY
        public static Quantity operator *(Area area, RatePerArea ratePerArea)
        {
            // Lets the area come first; both orders give the same result.
            return ratePerArea * area;
        }

        // lb/acre -> lb

        private Quantity QuantityForOneArea()
        {
            // Turns the rate into the amount applied to exactly one area unit, so 50 lbs/ac gives
            // 50 lb.
            var unit = RatePerAreaUnitOfMeasure.QuantityUnit;
            if (unit is WeightUnit)
            {
                return new Weight(unit as WeightUnit, Rate);
            }

            if (unit is VolumeUnit)
            {
                return new Volume(unit as VolumeUnit, Rate);
            }
            return null;
        }

        public RatePerArea Clone()
        {
            // The copy shares the same unit-of-measure instance rather than getting a new one.
            return new RatePerArea
            {
                Rate = this.Rate,
                RatePerAreaUnitOfMeasure = this.RatePerAreaUnitOfMeasure
            };
        }


        public RatePerArea ConvertToAreaUOM(AreaUOM areaUOM)
        {
            // Returns null when the unit of measure has no rule for the target area unit.
            return RatePerAreaUnitOfMeasure.ConvertToNewArea(areaUOM, Rate);
        }
    }

    public abstract class RatePerAreaUnitOfMeasure
    {
        public QuantityUnit QuantityUnit { get; protected set; }

        /// <summary>
        /// Stays unknown unless a subclass constructor sets it.
        /// </summary>
        public AreaUOM AreaUom { get; protected set; } = new AreaUOMUnknown();

        public virtual RatePerArea ConvertToNewArea(AreaUOM areaUom, double rate)
        {
            // Subclasses without an override can't convert, so callers get null.
            return null;
        }

        /// <summary>
        /// Each read returns a new instance.
        /// </summary>
        public static RatePerAreaUnitOfMeasure DefaultForImperial => new LbsPerAcre();
        public static RatePerAreaUnitOfMeasure DefaultForMetric => new KgPerHectare();
    }

    public class UnknownRatePerAreaUnitOfMeasure : RatePerAreaUnitOfMeasure
    {
        public UnknownRatePerAreaUnitOfMeasure()
        {
            QuantityUnit = new UnknownWeightUnit();
            AreaUom = new AreaUOMUnknown();
        }


        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, double rate)
        {
            // Keeps the rate unchanged whatever area is asked for, because the units are unknown.
            return new RatePerArea()
            {
                Rate = rate,
                RatePerAreaUnitOfMeasure = new UnknownRatePerAreaUnitOfMeasure()
            };
        }

        public override string ToString()
        {
            return "unknown";
        }
    }

    public class LbsPerAcre : RatePerAreaUnitOfMeasure
    {
        public LbsPerAcre()
        {
            QuantityUnit = new Lbs();
            AreaUom = new AreaUOMAcre();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, double rate)
        {
            //if target area is acre ... ad is...
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea()
                {
                    Rate = rate,
                    RatePerAreaUnitOfMeasure = new LbsPerAcre()
                };
            }

            if (areaUom is AreaUOMHectare)
            {
                // A hectare is about 2.471 acres, so 10 lbs/ac becomes 24.71053815 lbs/ha; any
                // area unit other than acre or hectare gives null.
                return new RatePerArea()
                {
                    Rate = rate * 2.471053815,
                    RatePerAreaUnitOfMeasure = new LbsPerHectare()
                };
            }
            return null;
        }

        public override string ToString()
        {
            return "lbs/ac";
        }
    }

    public class LbsPerHectare : RatePerAreaUnitOfMeasure
    {
        public LbsPerHectare()
        {
            QuantityUnit = new Lbs();
            AreaUom = new AreaUOMHectare();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, double rate)
        {
            //if target area is acre ... ad is...
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea()
                {
                    Rate = rate,
                    RatePerAreaUnitOfMeasure = new LbsPerHectare()
                };
            }

            if (areaUom is AreaUOMAcre)
            {
                // The inverse of the acre-to-hectare step: 24.71053815 lbs/ha becomes 10 lbs/ac.
                return new RatePerArea()
                {
                    Rate = rate / 2.471053815,
                    RatePerAreaUnitOfMeasure = new LbsPerAcre()
                };
            }
            return null;
        }

        public override string ToString()
        {
            return "lbs/ha";
        }
    }

    public class LbsPerAcreActualN : RatePerAreaUnitOfMeasure
    {
        public LbsPerAcreActualN()
        {
            QuantityUnit = new Lbs();
            // Marks the pounds as actual nitrogen, which is the tag QuantityOfActualN.ConvertToLbs
            // checks before converting to product weight.
            QuantityUnit.QuantityOf = new QuantityOfActualN();
            AreaUom = new AreaUOMAcre();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, double rate)
        {
            //if target area is acre ... ad is...
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea()
                {
                    Rate = rate,
                    RatePerAreaUnitOfMeasure = new LbsPerAcreActualN()
                };
            }

            if (areaUom is AreaUOMHectare)
            {
                // Scales like LbsPerAcre but keeps the actual-N meaning in the hectare form.
                return new RatePerArea()
                {
                    Rate = rate * 2.471053815,
                    RatePerAreaUnitOfMeasure = new LbsPerHectareActualN()
                };
            }
            return null;
        }

        public override string ToString()
        {
            return "lbs/ac Actual N";
        }
    }
}
