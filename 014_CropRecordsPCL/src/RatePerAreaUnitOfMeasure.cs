/*
 * Defines concrete rate-per-area units, each pairing a quantity unit with a hectare or acre area
 * unit in its constructor and giving a display label through ToString. ConvertToNewArea
 * re-expresses a rate in another area unit. When the area unit is unchanged it wraps the same rate
 * in a fresh unit object. For the other area it scales by 2.471053815 acres per hectare. Any
 * unsupported area gives null. RatePerAreaUOMFactory maps a label string, ignoring case, back to a
 * unit object, and for every class shown here the ToString label is accepted by the factory and
 * yields the same class.
 */
using System;
using CropRecordsPCL.Helper;

namespace CropRecordsPCL
{
    public class LbsPerHectareActualN : RatePerAreaUnitOfMeasure
    {
        public LbsPerHectareActualN()
        {

            // The pounds are tagged with QuantityOfActualN, which is what sets this unit apart;
            // the other constructors in this file set no QuantityOf.
            QuantityUnit = new Lbs { QuantityOf = new QuantityOfActualN() };
            this.AreaUom = new AreaUOMHectare();
        }

        /// <summary>
        /// Dividing by 2.471053815 turns a per-hectare rate into a per-acre rate, because one
        /// hectare spans that many acres: 100 lbs/ha becomes about 40.47 lbs/ac. The Actual N tag
        /// is kept by switching to LbsPerAcreActualN.
        /// </summary>
        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new LbsPerHectareActualN() };
            }else if(areaUom is AreaUOMAcre)
            {
                return new RatePerArea
                {
                    Rate = rate / 2.471053815,
                    RatePerAreaUnitOfMeasure = new LbsPerAcreActualN()
                };
            }

            // Any area unit other than hectare or acre ends here, so callers must check the result
            // for null before using it.
            return null;
        }

        public override string ToString()
        {
            return "lbs/ha Actual N";
        }
    }

    public class KgPerHectare : RatePerAreaUnitOfMeasure
    {
        public KgPerHectare()
        {
            QuantityUnit = new Kilograms();
            this.AreaUom = new AreaUOMHectare();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMHectare)
            {
                // A new unit object is returned even when the area is unchanged, so the result
                // never shares its unit instance with this one.
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new KgPerHectare() };
            }
            else if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate / 2.471053815, RatePerAreaUnitOfMeasure = new KgPerAcre() };
            }

            return null;
        }

        public override string ToString()
        {
            return "kg/ha";
        }
    }

    public class TonnesPerHectare : RatePerAreaUnitOfMeasure
    {
        public TonnesPerHectare()
        {
            QuantityUnit = new Tonnes();
            this.AreaUom = new AreaUOMHectare();
        }

        /// <summary>
        /// Only hectares are supported; asking for acres returns null, unlike the kilogram, litre
        /// and gallon units, which convert both ways.
        /// </summary>
        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new TonnesPerHectare() };
            }
            return null;
        }

        public override string ToString()
        {
            return "t/ha";
        }
    }

    public class TonsPerAcre : RatePerAreaUnitOfMeasure
    {
        public TonsPerAcre()
        {
            QuantityUnit = new Tons();
            this.AreaUom = new AreaUOMAcre();
        }

        /// <summary>
        /// Only acres are supported; a hectare request returns null rather than converting tons to
        /// a per-hectare rate.
        /// </summary>
        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new TonsPerAcre() };
            }
            return null;
        }

        public override string ToString()
        {
            return "t/ac";
        }
    }

    public class KgPerAcre : RatePerAreaUnitOfMeasure
    {
        public KgPerAcre()
        {
            QuantityUnit = new Kilograms();
            this.AreaUom = new AreaUOMAcre();
        }

        /// <summary>
        /// Going from acres to hectares is the reverse of the hectare units above, so the factor
        /// multiplies instead of divides.
        /// </summary>
        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new KgPerAcre() };
            }
            else if (areaUom is AreaUOMHectare)
            {
                // For example, 40 kg/ac becomes about 98.84 kg/ha, because each hectare holds
                // 2.471053815 acres of product.
                return new RatePerArea { Rate = rate * 2.471053815, RatePerAreaUnitOfMeasure = new KgPerHectare() };
            }

            return null;
        }

        public override string ToString()
        {
            return "kg/ac";
        }
    }

    public class LitresPerAcre : RatePerAreaUnitOfMeasure
    {
        public LitresPerAcre()
        {
            QuantityUnit = new Litres();
            this.AreaUom = new AreaUOMAcre();
        }

        /// <summary>
        /// Only the area part changes; the quantity stays in litres, so L/ac pairs with L/ha and
        /// nothing else.
        /// </summary>
        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new LitresPerAcre() };
            }
            else if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate * 2.471053815, RatePerAreaUnitOfMeasure = new LitresPerHectare() };
            }

            return null;
        }

        public override string ToString()
        {
            return "L/ac";
        }
    }

    public class LitresPerHectare : RatePerAreaUnitOfMeasure
    {
        public LitresPerHectare()
        {
            QuantityUnit = new Litres();
            this.AreaUom = new AreaUOMHectare();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new LitresPerHectare() };
            }
            else if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate / 2.471053815, RatePerAreaUnitOfMeasure = new LitresPerAcre() };
            }

            return null;
        }

        public override string ToString()
        {
            return "L/ha";
        }
    }

    public class GallonsPerAcreImp : RatePerAreaUnitOfMeasure
    {
        public GallonsPerAcreImp()
        {
            QuantityUnit = new GallonsIMP();
            this.AreaUom = new AreaUOMAcre();
        }

        /// <summary>
        /// Imperial gallons stay imperial across the conversion; the US gallon classes below have
        /// their own matching pair, and neither family converts into the other.
        /// </summary>
        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new GallonsPerAcreImp() };
            }
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate * 2.471053815, RatePerAreaUnitOfMeasure = new GallonsPerHectareImp() };
            }

            return null;
        }

        public override string ToString()
        {
            return "gal/ac IMP";
        }
    }

    public class GallonsPerHectareImp : RatePerAreaUnitOfMeasure
    {
        public GallonsPerHectareImp()
        {
            QuantityUnit = new GallonsIMP();
            this.AreaUom = new AreaUOMHectare();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new GallonsPerHectareImp() };
            }
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate / 2.471053815, RatePerAreaUnitOfMeasure = new GallonsPerAcreImp() };
            }
            return null;
        }

        public override string ToString()
        {
            return "gal/ha IMP";
        }
    }

    public class GallonsPerAcreUS : RatePerAreaUnitOfMeasure
    {
        public GallonsPerAcreUS()
        {
            QuantityUnit = new GallonsUS();
            this.AreaUom = new AreaUOMAcre();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new GallonsPerAcreUS() };
            }
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate * 2.471053815, RatePerAreaUnitOfMeasure = new GallonsPerHectareUS() };
            }

            return null;
        }

        public override string ToString()
        {
            return "gal/ac US";
        }
    }

    public class GallonsPerHectareUS : RatePerAreaUnitOfMeasure
    {
        public GallonsPerHectareUS()
        {
            QuantityUnit = new GallonsUS();
            this.AreaUom = new AreaUOMHectare();
        }

        public override RatePerArea ConvertToNewArea(AreaUOM areaUom, Double rate)
        {
            if (areaUom is AreaUOMHectare)
            {
                return new RatePerArea { Rate = rate, RatePerAreaUnitOfMeasure = new GallonsPerHectareUS() };
            }
            if (areaUom is AreaUOMAcre)
            {
                return new RatePerArea { Rate = rate / 2.471053815, RatePerAreaUnitOfMeasure = new GallonsPerAcreUS() };
            }
            return null;
        }

        public override string ToString()
        {
            return "gal/ha US";
        }
    }

    public class RatePerAreaUOMFactory
    {
        /// <summary>
        /// Returns a unit object for a label; matching is an exact string comparison after
        /// lowercasing, so spacing or extra words defeat it.
        /// </summary>
        public static RatePerAreaUnitOfMeasure GetRatePerAreaUOM(string units)
        {
            // A null argument throws here, because ToLowerInvariant is called on it before any
            // comparison.
            units = units.ToLowerInvariant();
            // Each canonical label is lowercased the same way as the input, so mixed-case labels
            // such as "lbs/ha Actual N" still match; the extra aliases are written in lowercase
            // already and compared as they stand.
            if (units == "lbs/ac".ToLowerInvariant() || units == "lb/ac" || units == "lbs/acre")
            {
                return new LbsPerAcre();
            }
            if (units == "lbs/ha".ToLowerInvariant())
            {
                return new LbsPerHectare();
            }
            if (units == "lbs/ac Actual N".ToLowerInvariant())
            {
                return new LbsPerAcreActualN();
            }
            if (units == "lbs/ha Actual N".ToLowerInvariant())
            {
                return new LbsPerHectareActualN();
            }
            if (units == "kg/ac".ToLowerInvariant())
            {
                return new KgPerAcre();
            }
            if (units == "kg/ha".ToLowerInvariant())
            {
                return new KgPerHectare();
            }
            // Several spellings, with "imp" either before or after the area, all lead to the same
            // imperial unit; the US and per-hectare blocks below follow the same pattern.
            if (units == "gal/ac IMP".ToLowerInvariant() || units == "gal imp/acre" || units == "gal imp/ac" || units == "gal/ac imp")
            {
                return new GallonsPerAcreImp();
            }
            if (units == "gal/ac US".ToLowerInvariant() || units == "gal us/acre" || units == "gal us/ac" || units == "gal/ac us")
            {
                return new GallonsPerAcreUS();
            }
            if (units == "gal/ha US".ToLowerInvariant() || units == "gal us/hectare" || units == "gal us/ha" || units == "gal/ha us")
            {
                return new GallonsPerHectareUS();
            }
            if (units == "gal/ha IMP".ToLowerInvariant() || units == "gal imp/hectare" || units == "gal imp/ha" || units == "gal/ha imp")
            {
                return new GallonsPerHectareImp();
            }
            if (units == "L/ha".ToLowerInvariant())
            {
                return new LitresPerHectare();
            }
            if (units == "L/ac".ToLowerInvariant())
            {
                return new LitresPerAcre();
            }
            if (units == "t/ac".ToLowerInvariant())
            {
                return new TonsPerAcre();
            }
            if (units == "t/ha".ToLowerInvariant())
            {
                return new TonnesPerHectare();
            }
            // An unmatched label yields an UnknownRatePerAreaUnitOfMeasure rather than null, so
            // callers cannot rely on a null check to detect unsupported text.
            return new UnknownRatePerAreaUnitOfMeasure();
        }

    }
}
