/*
 * Central catalog of the program's fixed vocabulary: unit, role, folder, status, lab, prescription
 * and display texts kept as constants in nested static classes, many of them paired with a
 * collection built once when their class first initializes. The conversion helpers are pure
 * switches or string edits that map stored values to display or unit forms and back. They shrink
 * unit variants to a short form, turn application units into price units and back, turn period
 * tags into display names, and turn machine and sample-state texts into numbers. The pricing
 * converters reuse the outer gallon-formatting helper and read QuantityUnits and FertilizerUnits
 * across classes. Several collections depend on the textual order of static initializers, a few
 * are gathered by reflection over their class's own public const strings, and the fertilizer
 * liquid and granular lists are built lazily on first read and cached.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL
{
    public static class SwatConstants
    {
        /// <summary>
        /// Uppercases the gallon-system marker in a unit text using two whole-string,
        /// case-insensitive substring replacements: every "imp" becomes "IMP", then every "us"
        /// becomes "US". Trace: "gal us" → "gal US"; "imp gal" → "IMP gal"; "Gallons Us" → "Gallons
        /// US". Matching is by substring, not by word, so "us" or "imp" inside a longer word is
        /// uppercased too. The pricing converters pass it the lowercase gallon constants from
        /// QuantityUnits to get "gal US" and "gal IMP", which match FertilizerPricing.Units texts
        /// after their "$/" prefix. A null unit throws NullReferenceException.
        /// </summary>
        public static string FormatGallonUnitTypeToUpperCase(string unit)
        {
            return unit.Replace("imp", "IMP", StringComparison.OrdinalIgnoreCase).Replace("us", "US", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a price unit by prefixing "$/": "tonne" → "$/tonne", "gal US" → "$/gal US". Null
        /// and empty both give an empty string rather than a bare "$/". QuantityUnitFromPriceUnit
        /// strips the prefix again, so the two round-trip for any unit that doesn't itself start
        /// with '$', '/' or a space.
        /// </summary>
        public static string FormatAsPriceUnit(string unit)
        {
            return string.IsNullOrEmpty(unit) ? "" : $"$/{unit}";
        }

        /// <summary>
        /// Recovers a quantity unit by trimming every leading '$', '/' and space, in any order and
        /// count: "$/tonne" → "tonne", " $/gal US" → "gal US", "$$/L" → "L". Unlike
        /// FertilizerPricing.Units.ToUnitPer it needs no list of known units, so "$/bushel" gives
        /// "bushel" where ToUnitPer returns "$/bushel" unchanged. Null comes back as null and empty
        /// as empty. Only leading characters are trimmed, so "gal/ac" keeps its inner slash.
        /// </summary>
        public static string QuantityUnitFromPriceUnit(string priceUnit)
        {
            return string.IsNullOrEmpty(priceUnit) ? priceUnit : priceUnit.TrimStart('$', '/', ' ');
        }

        /// <summary>
        /// Collapses spelling variants of a quantity unit to one short form from QuantityUnits,
        /// using an exact, case-sensitive switch on the constant texts. Trace: "lbs" → "lb",
        /// "kilogram" → "kg", "tonnes" → "t", "oz." → "oz". Text that isn't listed comes back
        /// unchanged, including "Lbs", "US ton", "litre" and forms that are already short. None of
        /// the results is itself a case label, so calling the method on its own output returns the
        /// same text.
        /// </summary>
        public static string GetShortestUnitVariant(string unit)
        {
            // Null and empty both map to string.Empty, so a null input never reaches the switch
            // and the method never returns null.
            if (string.IsNullOrEmpty(unit))
            {
                return string.Empty;
            }

            switch (unit)
            {
                case QuantityUnits.Lbs:
                    return QuantityUnits.Lb;
                // A string switch needs distinct case texts, and the compiler rejects two labels
                // with the same constant value, so a new QuantityUnits variant whose text equals
                // an existing one won't build here.
                case QuantityUnits.Kgs:
                case QuantityUnits.Kilogram:
                case QuantityUnits.Kilogram2:
                    return QuantityUnits.Kg;
                // Each gallon spelling keeps its word order when shortened: "us gallons" → "us
                // gal" but "gallons us" → "gal us", so the two orders remain different texts after
                // this call.
                case QuantityUnits.UsGallons:
                    return QuantityUnits.UsGal;
                case QuantityUnits.GallonsUS:
                    return QuantityUnits.GalUs;
                case QuantityUnits.ImpGallons:
                    return QuantityUnits.ImpGal;
                case QuantityUnits.GallonsImp:
                    return QuantityUnits.GalImp;
                // Imperial "tons" shrinks to "ton" while metric "tonne" and "tonnes" shrink to
                // "t", which keeps the two weight systems apart. "US ton" has no case and passes
                // through as written.
                case QuantityUnits.Tons:
                    return QuantityUnits.Ton;
                case QuantityUnits.Tonne:
                case QuantityUnits.Tonnes:
                    return QuantityUnits.T;
                // Four ounce spellings, including the dotted "oz.", share the single result "oz".
                case QuantityUnits.OzDot:
                case QuantityUnits.Ozs:
                case QuantityUnits.Ounce:
                case QuantityUnits.Ounces:
                    return QuantityUnits.Oz;
                // Unlisted units pass through untouched rather than raising an error, so the
                // method can be applied to any unit text without checking it first.
                default:
                    return unit;
            }
        }

        /// <summary>
        /// String constants for farm address types and helpers.
        /// </summary>
        public static class Addresses
        {
            /// <summary>"Billing"</summary>
            public const string Billing = "Billing";
            /// <summary>"Office"</summary>
            public const string Office = "Office";
            /// <summary>"Shipping"</summary>
            public const string Shipping = "Shipping";

            /// <summary>All address types built from constants (Billing, Office, Shipping).</summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> All =
                typeof(Addresses)
                    .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
                    .Where(field => field != null
                        && field.IsLiteral
                        && !field.IsInitOnly
                        && field.FieldType == typeof(string))
                    .Select(field => (string)field.GetRawConstantValue()!)
                    .ToFrozenSet(StringComparer.Ordinal)!;
        }

        /// <summary>
        /// Builds the standard company and farm responsibility groups. Every property here is
        /// expression-bodied, so each read constructs new values instead of returning a cached
        /// instance; two reads of SoilTesting give two separate values with the same Title and Tag.
        /// </summary>
        public static class CompanyFarmResponsibilities
        {
            /// <summary>
            /// Each read builds a fresh frozen set from the four group properties, which themselves
            /// build fresh groups, so the result is never shared between callers. A frozen set
            /// doesn't promise to enumerate in the order of this list (sampling, testing, crop
            /// management, reports); sort the result if display order matters.
            /// </summary>
            public static System.Collections.Frozen.FrozenSet<CropRecordsPCL.Models.CompanyFarmResponsibilityGroup> StandardResponsibilities => 
                new List<CropRecordsPCL.Models.CompanyFarmResponsibilityGroup>
                {
                    SoilSampling,
                    SoilTesting,
                    CropManagement,
                    Reports,
                }
                .ToFrozenSet();

            /// <summary>
            /// Tag is a space-free form of Title, but both are separate literals, so editing one
            /// doesn't change the other.
            /// </summary>
            public static CropRecordsPCL.Models.CompanyFarmResponsibilityGroup SoilTesting => new()
            {
                Title = "Soil Tests",
                Tag = "SoilTests"
            };

            public static CropRecordsPCL.Models.CompanyFarmResponsibilityGroup SoilSampling => new()
            {
                Title = "Soil Sampling",
                Tag = "SoilSampling"
            };

            public static CropRecordsPCL.Models.CompanyFarmResponsibilityGroup CropManagement => new()
            {
                Title = "Crop Management",
                Tag = "CropManagement"
            };

            public static CropRecordsPCL.Models.CompanyFarmResponsibilityGroup Reports => new()
            {
                Title = "Reports",
                Tag = "Reports"
            };
        }

        /// <summary>
        /// Yield-goal unit texts and the sets they belong to. The class isn't static, but it has
        /// only constants and static members, so code uses it through the type name.
        /// </summary>
        public class CropUnits
        {
            /// <summary>
            /// Both defaults are aliases of constants declared below. Const initializers may refer
            /// forward, so this order works: DefaultMetricYieldGoalUnits is "tonnes/ha" and
            /// DefaultYieldGoalUnits is "bu/ac".
            /// </summary>
            public const string DefaultMetricYieldGoalUnits = TonnesPerHectare;

            public const string DefaultYieldGoalUnits = BushelsPerAcre;

            /// <summary>
            /// Per-acre texts spell out the quantity ("lbs", "tons", "tonnes", "bales"), and
            /// PoundsPerAcre has the same text as FertilizerUnits.LbsPerAcre. The sets below use
            /// the default case-sensitive comparer, so membership tests need these exact strings.
            /// </summary>
            public const string BushelsPerAcre = "bu/ac";
            public const string PoundsPerAcre = "lbs/ac";
            public const string TonsPerAcre = "tons/ac";
            public const string TonnesPerAcre = "tonnes/ac";
            public const string BalesPerAcre = "bales/ac";
            public const string KilogramsPerHectare = "kg/ha";
            public const string TonnesPerHectare = "tonnes/ha";
            public const string BalesPerHectare = "bales/ha";

            /// <summary>
            /// Picks the default by measurement system: true gives "tonnes/ha" and false gives
            /// "bu/ac".
            /// </summary>
            public static string GetDefaultYieldUnits(bool isMetric) => isMetric ? DefaultMetricYieldGoalUnits : DefaultYieldGoalUnits;

            /// <summary>
            /// The imperial set holds five per-acre units, including "tonnes/ac", so a metric
            /// weight per acre counts as an imperial yield unit here. No text belongs to both this
            /// set and MetricYieldGoalUnits.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> YieldGoalUnits =
                (new List<string>
                {
                    BushelsPerAcre,
                    PoundsPerAcre,
                    TonsPerAcre,
                    TonnesPerAcre,
                    BalesPerAcre
                }).ToFrozenSet();

            public static readonly System.Collections.Frozen.FrozenSet<string> MetricYieldGoalUnits =
                (new List<string>
                {
                KilogramsPerHectare,
                TonnesPerHectare,
                BalesPerHectare
                }).ToFrozenSet();

            /// <summary>
            /// Spans both systems: tons, tonnes and bales per acre or per hectare. Bushels, pounds
            /// and kilograms aren't in it, so Contains returns false for "bu/ac" and true for
            /// "bales/ha".
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> YieldGoalUnitsRequiringOneDecimalPlace =
                (new List<string>
                {
                    TonsPerAcre,
                    TonnesPerAcre,
                    BalesPerAcre,
                    TonnesPerHectare,
                    BalesPerHectare
                }).ToFrozenSet();
        }

        /// <summary>
        /// Area unit names in singular, plural and short forms, with sets that classify any of them
        /// by measurement system.
        /// </summary>
        public static class Areas
        {
            public const string Acre = "acre";
            public const string Acres = "acres";
            public const string AcresShort = "ac";

            public const string Hectares = "hectares";
            public const string Hectare = "hectare";
            public const string HectaresShort = "ha";

            /// <summary>
            /// Offers only the plural forms, one per system, so a value picked from this list is
            /// "acres" or "hectares", never "ac" or "ha".
            /// </summary>
            public static IReadOnlyList<string> SimplifiedList { get; } = [Acres, Hectares];

            /// <summary>
            /// Both sets use the default case-sensitive comparer: "ha", "hectare" and "hectares"
            /// are metric, but "Hectares" belongs to neither set, so normalize case before testing.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> MetricSet =
                new HashSet<string> { HectaresShort, Hectare, Hectares }.ToFrozenSet();
            public static readonly System.Collections.Frozen.FrozenSet<string> ImperialSet = 
                new HashSet<string> { Acre, Acres, AcresShort }.ToFrozenSet();
        }

        /// <summary>
        /// Default soil sampling depths for each measurement system, kept as four ordered strings
        /// D1 to D4 rather than as numbers.
        /// </summary>
        public static class FarmSoilSamplingDefault
        {
            public const string JsonVersion = "1.1";


            public static class MetricDefaults
            {
                public const string D1 = "10";
                public const string D2 = "30";
                public const string D3 = "60";
                public const string D4 = "90";
            }

            public static class ImperialDefaults
            {
                public const string D1 = "8";
                public const string D2 = "12";
                public const string D3 = "24";
                public const string D4 = "32";
            }

            /// <summary>
            /// Immutable lists keep insertion order, so index 0 is D1 and index 3 is D4: metric 10,
            /// 30, 60, 90 and imperial 8, 12, 24, 32. The values are numeric strings, so parse them
            /// before arithmetic or comparison. An ordinal string comparison puts "12" before "8".
            /// </summary>
            public static readonly System.Collections.Immutable.ImmutableList<string> DefaultDepthsMetric = [MetricDefaults.D1, MetricDefaults.D2, MetricDefaults.D3, MetricDefaults.D4];
            public static readonly System.Collections.Immutable.ImmutableList<string> DefaultDepthsImperial = [ImperialDefaults.D1, ImperialDefaults.D2, ImperialDefaults.D3, ImperialDefaults.D4];
        }

        /// <summary>
        /// Converts between fertilizer application units and the quantity units that prices are
        /// quoted per, and lists the price units offered for solid and liquid products.
        /// </summary>
        public class FertilizerPricing
        {
            /// <summary>
            /// Maps an application rate unit to the unit a price is quoted per, using an exact,
            /// case-sensitive switch. Trace: "lbs/ac" and "lbs/ac Actual N" → "tonne"; "gal/ac US"
            /// → "gal US"; "gal/ac IMP" → "gal IMP"; "kg/ha" → "kg"; "t/ha" → "tonne"; "L/ha" and
            /// "L/ac" → "L". Other texts, such as "lbs/ha" or "kg/ac", come back unchanged. Passed
            /// through FormatAsPriceUnit, the results become "$/tonne", "$/gal US", "$/gal IMP" or
            /// "$/L", all members of Units.All, while "kg" becomes "$/kg", which Units keeps
            /// private.
            /// </summary>
            public static string ApplicationUnitsToUnitPer(string applicationUnits)
            {
                // The liter arm matches literal texts equal to FertilizerUnits.LitersPerHectare
                // and LitersPerAcre rather than the constants themselves, so editing those
                // constants leaves this arm as it is. Calling ToUpper on QuantityUnits.L turns "l"
                // into "L", which matches the "$/L" price text.
                return applicationUnits switch
                {
                    FertilizerUnits.LbsPerAcre or FertilizerUnits.LbsPerAcreActualN => "tonne",
                    FertilizerUnits.GallonsPerAcreUS => FormatGallonUnitTypeToUpperCase(QuantityUnits.GalUs),
                    FertilizerUnits.GallonsPerAcreIMP => FormatGallonUnitTypeToUpperCase(QuantityUnits.GalImp),
                    FertilizerUnits.KgPerHectare => QuantityUnits.Kg,
                    FertilizerUnits.TonnesPerHectare => QuantityUnits.Tonne,
                    "L/ha" or "L/ac" => QuantityUnits.L.ToUpper(),
                    _ => applicationUnits,
                };
            }

            /// <summary>
            /// Price unit texts, the lists offered for each product form, and the reverse map back
            /// to a quantity unit.
            /// </summary>
            public class Units
            {
                /// <summary>
                /// Each text is "$/" plus a quantity unit, the same shape FormatAsPriceUnit
                /// produces, so FormatAsPriceUnit("gal US") equals DollarsPerGalUS.
                /// </summary>
                public const string DollarsPerTonne = "$/tonne";
                public const string DollarsPerTon = "$/ton";
                public const string DollarsPerGalUS = "$/gal US";
                public const string DollarsPerGalImp = "$/gal IMP";
                public const string DollarsPerL = "$/L";
                /// <summary>
                /// Default is an alias of DollarsPerTonne, so it compares equal to "$/tonne".
                /// </summary>
                public const string Default = DollarsPerTonne;

                /// <summary>
                /// Other available units ($/lb, $/kg) we probably don't need to support at this time
                /// </summary>
                public static IReadOnlyList<string> All { get; } = [DollarsPerTonne, DollarsPerTon, DollarsPerGalUS, DollarsPerGalImp, DollarsPerL];

                /// <summary>
                /// Solid products are offered only the weight prices "$/tonne" and "$/ton". These
                /// are also the first two entries of All, in the same order.
                /// </summary>
                public static IReadOnlyList<string> Solid { get; } = [DollarsPerTonne, DollarsPerTon];

                /// <summary>
                /// The per-pound and per-kilogram texts are private and are used only in
                /// ToUnitPer's switch. They are never offered through All or Solid, but they still
                /// convert when a caller passes them in.
                /// </summary>
                private const string DollarsPerLb = "$/lb";
                private const string DollarsPerKg = "$/kg";

                /// <summary>
                /// Liquids get every public price unit, volume prices included, and everything else
                /// gets the two weight units. Each call returns the same list instances.
                /// </summary>
                public static IReadOnlyList<string> ForProduct(bool isLiquid) => isLiquid ? All : Solid;

                /// <summary>
                /// Reverses a price unit by exact match: "$/lb" → "lb", "$/tonne" → "tonne",
                /// "$/ton" → "ton", "$/kg" → "kg", "$/gal IMP" → "gal IMP", "$/gal US" → "gal US",
                /// "$/L" → "L". Unmatched texts, such as "$/Tonne" or a bare "tonne", return
                /// unchanged, so the result may still carry a "$/" prefix. The gallon and liter
                /// arms build their output the same way ApplicationUnitsToUnitPer does, so both
                /// methods give identical texts for the same unit.
                /// </summary>
                public static string ToUnitPer(string priceUnit)
                {
                    return priceUnit switch
                    {
                        DollarsPerLb => QuantityUnits.Lb,
                        DollarsPerTonne => QuantityUnits.Tonne,
                        DollarsPerTon => QuantityUnits.Ton,
                        DollarsPerKg => QuantityUnits.Kg,
                        DollarsPerGalImp => FormatGallonUnitTypeToUpperCase(QuantityUnits.GalImp),
                        DollarsPerGalUS => FormatGallonUnitTypeToUpperCase(QuantityUnits.GalUs),
                        DollarsPerL => QuantityUnits.L.ToUpper(),
                        _ => priceUnit
                    };
                }
            }

            /// <summary>
            /// Product category texts; Fertilizer has the same text as YPPUnits.CategoryFertilizer,
            /// and Fertilizer and Mapping match FieldOperations.Descriptions.
            /// </summary>
            public static class ProductCategories
            {
                public const string Fertilizer = "Fertilizer";
                public const string Blend = "Blend";
                public const string Mapping = "Mapping";
            }
        }

        /// <summary>
        /// Fertilizer application unit texts grouped by measurement system (imperial, metric,
        /// mixed) and by product form (granular, liquid). The Imperial, Metric and Mixed lists
        /// together hold each entry of All exactly once, and Granular and Liquid split the same
        /// fourteen texts a second way.
        /// </summary>
        public static class FertilizerUnits
        {
            /// <summary>
            /// Standard YieldPrime unit: NH3, Granular
            /// </summary>
            public const string DefaultGranular = LbsPerAcre;
            /// <summary>
            /// Metric: NH3, Granular
            /// </summary>
            public const string DefaultMetricGranular = KgPerHectare;
            /// <summary>
            /// Standard YieldPrime unit: Liquid
            /// </summary>
            public const string DefaultLiquid = GallonsPerAcreUS;
            /// <summary>
            /// Metric: Liquid
            /// </summary>
            public const string DefaultMetricLiquid = LitersPerHectare;

            /// <summary>
            /// Returns the liquid units and builds them on first read, in the order imperial,
            /// metric, then mixed liquid: "gal/ac IMP", "gal/ac US", "L/ha", "L/ac", "gal/ha US",
            /// "gal/ha IMP". Later reads return the cached list.
            /// </summary>
            public static IReadOnlyList<string> Liquid
            {
                get
                {
                    // The cache starts as an empty array, so Count > 0 means the list has been
                    // built. This works because the three source lists aren't empty. Two threads
                    // reading at the same time may each build a list; the later assignment
                    // replaces the earlier one, and both hold the same texts.
                    if (_liquid.Count > 0)
                    {
                        return _liquid;
                    }

                    // The collection expression copies ImperialLiquid into a new List, so the
                    // AddRange calls below append to that copy and leave the shared source lists
                    // unchanged.
                    List<string> liquidList = [.. ImperialLiquid];
                    liquidList.AddRange(MetricLiquid);
                    liquidList.AddRange(MixedLiquid);
                    // Storing the built list is what lets later reads skip the rebuild; without
                    // this assignment every read would allocate a new list.
                    _liquid = liquidList;
                    return liquidList;
                }
            }

            /// <summary>
            /// Uses the same lazy pattern as Liquid over the granular lists, giving eight texts:
            /// "lbs/ac", "lbs/ac Actual N", "kg/ha", "t/ha", "lbs/ha", "lbs/ha Actual N", "kg/ac",
            /// "t/ac".
            /// </summary>
            public static IReadOnlyList<string> Granular
            {
                get
                {
                    if (_granular.Count > 0)
                    {
                        return _granular;
                    }

                    List<string> granularList = [.. ImperialGranular];
                    granularList.AddRange(MetricGranular);
                    granularList.AddRange(MixedGranular);
                    _granular = granularList;
                    return granularList;
                }
            }

            /// <summary>
            /// Standard YieldPrime unit: NH3, Liquid, Granular
            /// </summary>
            public const string LbsPerAcre = "lbs/ac";

            /// <summary>
            /// Standard YieldPrime unit: NH3, Liquid, Granular
            /// </summary>
            public const string LbsPerHectare = "lbs/ha";

            /// <summary>
            /// Standard YieldPrime unit: Liquid
            /// </summary>
            public const string LbsPerAcreActualN = "lbs/ac Actual N";

            /// <summary>
            /// Mixed: Liquid
            /// </summary>
            public const string LbsPerHectareActualN = "lbs/ha Actual N";

#pragma warning disable IDE1006 // Naming Styles - Naming Rule Violation: These names clash with other names after the first character is uppercased. Can't change now as used in DB.
            /// <summary>
            /// Metric: Liquid, Granular
            /// </summary>
            public const string KgPerAcre = "kg/ac";
            /// <summary>
            /// Metric: Liquid, Granular
            /// </summary>
            public const string KgPerHectare = "kg/ha";

            /// <summary>
            /// Standard YieldPrime unit: Liquid
            /// </summary>
            public const string GallonsPerAcreIMP = "gal/ac IMP";

            /// <summary>
            /// Standard YieldPrime unit: Liquid
            /// </summary>
            public const string GallonsPerAcreUS = "gal/ac US";

            /// <summary>
            /// Mixed: Liquid
            /// </summary>
            public const string GallonsPerHectareUS = "gal/ha US";
            /// <summary>
            /// Mixed: Liquid
            /// </summary>
            public const string GallonsPerHectareIMP = "gal/ha IMP";

            /// <summary>
            /// Metric: Liquid
            /// </summary>
            public const string LitersPerHectare = "L/ha";
            /// <summary>
            /// Metric: Liquid
            /// </summary>
            public const string LitersPerAcre = "L/ac";

            /// <summary>
            /// Mixed: Liquid, Granular
            /// </summary>
            public const string TonsPerAcre = "t/ac";
#pragma warning restore IDE1006 // Naming Styles

            /// <summary>
            /// Metric:Granular
            /// </summary>
            public const string TonnesPerHectare = "t/ha";

            /// <summary>
            /// Lists every application unit once, in declaration order. Unlike Liquid and Granular,
            /// it is built at type initialization and never changes afterwards.
            /// </summary>
            public static IReadOnlyList<string> All { get; } = [
                LbsPerAcre,
                LbsPerHectare,
                LbsPerAcreActualN,
                LbsPerHectareActualN,
                KgPerAcre,
                KgPerHectare,
                GallonsPerAcreIMP,
                GallonsPerAcreUS,
                GallonsPerHectareUS,
                GallonsPerHectareIMP,
                LitersPerHectare,
                LitersPerAcre,
                TonsPerAcre,
                TonnesPerHectare
            ];

            /// <summary>
            /// Imperial units are per acre, in pounds or gallons. The metric list uses kilograms,
            /// liters or tonnes and counts "L/ac" as metric even though it is per acre. Mixed holds
            /// the cross-system pairings, such as pounds per hectare and "t/ac".
            /// </summary>
            public static IReadOnlyList<string> Imperial { get; } =
            [
                LbsPerAcre,
                LbsPerAcreActualN,
                GallonsPerAcreIMP,
                GallonsPerAcreUS
            ];

            public static IReadOnlyList<string> Metric { get; } =
            [
                KgPerHectare,
                LitersPerHectare,
                LitersPerAcre,
                TonnesPerHectare
            ];

            public static IReadOnlyList<string> Mixed { get; } =
            [
                LbsPerHectare,
                LbsPerHectareActualN,
                KgPerAcre,
                GallonsPerHectareUS,
                GallonsPerHectareIMP,
                TonsPerAcre
            ];

            /// <summary>
            /// The granular sub-lists feed the Granular getter. The getter's read of _granular
            /// triggers the class's static initialization, and all initializers run then, so these
            /// lists are already filled when the getter copies them.
            /// </summary>
            public static IReadOnlyList<string> ImperialGranular { get; } =
            [
                LbsPerAcre,
                LbsPerAcreActualN
            ];

            public static IReadOnlyList<string> MetricGranular { get; } =
            [
                KgPerHectare,
                TonnesPerHectare
            ];

            public static IReadOnlyList<string> MixedGranular { get; } =
            [
                LbsPerHectare,
                LbsPerHectareActualN,
                KgPerAcre,
                TonsPerAcre
            ];

            /// <summary>
            /// The liquid sub-lists hold only gallon and liter units, each per acre or per hectare.
            /// </summary>
            public static IReadOnlyList<string> ImperialLiquid { get; } =
                [
                    GallonsPerAcreIMP,
                    GallonsPerAcreUS
                ];

            public static IReadOnlyList<string> MetricLiquid { get; } =
            [
                LitersPerHectare,
                LitersPerAcre
            ];

            public static IReadOnlyList<string> MixedLiquid { get; } =
            [
                GallonsPerHectareUS,
                GallonsPerHectareIMP
            ];

            /// <summary>
            /// Backing caches for Liquid and Granular. They start as empty arrays and are filled
            /// only by the getters, so their position at the end of the class doesn't affect the
            /// lists built above.
            /// </summary>
            private static IReadOnlyList<string> _liquid = Array.Empty<string>();
            private static IReadOnlyList<string> _granular = Array.Empty<string>();
        }

        // Define the individual roles that can be assigned to field work orders.
        public static class FieldWorkOrderRoles
        {
            /// <summary>
            /// Each role text equals its constant name, so SoilSampler is "SoilSampler"; All lists
            /// the two roles in this order.
            /// </summary>
            public const string SoilSampler = "SoilSampler";
            public const string SwatMapBuilder = "SwatMapBuilder";

            // Define a collection of roles that can be assigned to field work orders.
            public static IReadOnlyList<string> All { get; } = [SoilSampler, SwatMapBuilder];
        }

        /// <summary>
        /// Names of the folders used for file sync, with a set for membership checks.
        /// </summary>
        public static class FileSyncFolders
        {
            public const string MobileApp = "MobileApp";
            public const string ElnoRexDir = "ELNOREX";
            public const string ZoneMaps = "ZoneMaps";
            public const string PointData = "PointData";
            public const string ModData = "ModData";
            public const string MapsData = "MapsData";
            public const string ZoneOutputArchives = "ZoneOutputArchives";
            /// <summary>
            /// ZoneOutput contains a space ("Zone Output") and ElnoRexDir is all capitals
            /// ("ELNOREX"), while every other text equals its constant name, so folder comparisons
            /// must use these exact texts.
            /// </summary>
            public const string ZoneOutput = "Zone Output";
            public const string RxMods = "RxMods";

            /// <summary>
            /// Uses the default case-sensitive comparer, so "elnorex" isn't a member. The field is
            /// public static but not readonly, so its reference can be replaced at run time,
            /// although the frozen set itself can't be changed.
            /// </summary>
            public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>()
            {
                MobileApp,
                ElnoRexDir,
                ZoneMaps,
                PointData,
                ModData,
                MapsData,
                ZoneOutputArchives,
                ZoneOutput,
                RxMods
            }).ToFrozenSet();
        }

        public static class NoteAttachment
        {
            /// <summary>
            /// Matches case-insensitively by ordinal comparison, so ".JPG" and ".Pdf" are members.
            /// Entries carry the leading dot, which is the form Path.GetExtension returns. The set
            /// takes images, geo files and documents but leaves out FileExtensions.Image.Gif, so
            /// ".gif" fails this check.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> DefaultFileExtensions =
                new[]
                {
                    FileExtensions.Image.Bmp,
                    FileExtensions.Image.Jpg,
                    FileExtensions.Image.Jpeg,
                    FileExtensions.Image.Png,
                    FileExtensions.Geo.Kml,
                    FileExtensions.Geo.Kmz,
                    FileExtensions.Geo.Jgw,
                    FileExtensions.Document.Pdf,
                    FileExtensions.Document.Csv,
                    FileExtensions.Document.Xls,
                    FileExtensions.Document.Xlsx,
                    FileExtensions.Document.Doc,
                    FileExtensions.Document.Docx
                }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Machine controller names as constants, with a frozen set of all of them for validation.
        /// </summary>
        public class MachineControllers
        {
            public const string TwentyTwentyGen1_2 = "20/20 Gen 1/2";
            public const string TwentyTwentyGen3 = "20/20 Gen 3";
            public const string IntelliviewPlusII = "Intelliview Plus II";
            public const string X20 = "X20";
            public const string X35 = "X35";
            public const string JD_2600 = "2600";
            public const string G5 = "G5";
            public const string Rebel = "Rebel";
            public const string iCon = "iCon";
            public const string JD_4600 = "4600";
            public const string X30 = "X30";
            public const string XDPlus = "XD+";
            public const string Pro700 = "Pro 700";
            public const string Integra = "Integra";
            public const string IntelliviewIV = "Intelliview IV";
            public const string Touch800 = "Touch 800";
            public const string InCommand1200 = "InCommand 1200";
            public const string Viper4 = "Viper 4";
            public const string MavriX = "MavriX";
            public const string Pro1200 = "Pro 1200";
            public const string ViperPro = "Viper Pro";
            public const string MAX = "MAX";
            public const string MAX_Rebel_PreV3 = "MAX/Rebel (pre V3.1.3.4)";
            public const string MAX_Rebel_V3 = "MAX/Rebel (V3.1.3.4)";
            public const string InCommand800 = "InCommand 800";
            public const string JD_2630 = "2630";
            public const string TMX_XCN2050_FMX = "TMX/XCN-2050 (FMX+)";
            public const string TMX_XCN2050_PIQ = "TMX/XCN-2050 (PiQ)";
            public const string X40 = "X40";
            public const string FMX_FM1000 = "FMX/FM1000";
            public const string Touch1200 = "Touch 1200";
            public const string IntelliviewIII = "Intelliview III";
            public const string Viper4Plus = "Viper 4+";
            public const string JD_4640 = "4640";
            public const string GFX750_XCN1050 = "GFX-750/XCN-1050";
            public const string CFX_FM750 = "CFX/FM750";
            public const string CR7_CR12 = "CR7/CR12";
            public const string Pro600 = "Pro 600";
            public const string EnvizioPro = "Envizio Pro";
            public const string VarioTerminal = "Vario Terminal";
            public const string EcoTronicPlus = "EcoTronicPlus";

            /// <summary>
            /// The set repeats the constants' texts as literals instead of referring to the
            /// constants, so changing a constant's text leaves the set as it was; edit both
            /// together. It uses the default case-sensitive comparer, and a frozen set promises no
            /// enumeration order, so sort before display.
            /// </summary>
            public static System.Collections.Frozen.FrozenSet<string> AllMachineControllers = (new List<string> {
                "20/20 Gen 3",
                "20/20 Gen 1/2",
                "Intelliview Plus II",
                "X20",
                "X35",
                "2600",
                "4600",
                "2630",
                "4640",
                "G5",
                "Rebel",
                "iCon",
                "X30",
                "XD+",
                "Pro 700",
                "Integra",
                "Intelliview IV",
                "Touch 800",
                "InCommand 1200",
                "Viper 4",
                "MavriX",
                "Pro 1200",
                "Viper Pro",
                "MAX",
                "MAX/Rebel (pre V3.1.3.4)",
                "MAX/Rebel (V3.1.3.4)",
                "InCommand 800",
                "TMX/XCN-2050 (FMX+)",
                "TMX/XCN-2050 (PiQ)",
                "X40",
                "FMX/FM1000",
                "Touch 1200",
                "Intelliview III",
                "Viper 4+",
                "GFX-750/XCN-1050",
                "CFX/FM750",
                "CR7/CR12",
                "Pro 600",
                "Envizio Pro",
                "Vario Terminal",
                "EcoTronicPlus",
            }).ToFrozenSet();

            /// <summary>
            /// Interpolation choices as an enum, plus the set of its three members.
            /// </summary>
            public static class InterpolationOptions
            {
                public enum InterpolationOption
                {
                    /// <summary>
                    /// Numbering starts at 1, so default(InterpolationOption) is 0, which is not a
                    /// member. An unset value therefore isn't mistaken for Interpolated, and
                    /// All.Contains(default) is false.
                    /// </summary>
                    Interpolated = 1, Uninterpolated = 2, Custom = 3
                }

                public static readonly System.Collections.Frozen.FrozenSet<InterpolationOption> All =
                    (new HashSet<InterpolationOption>
                    {
                        InterpolationOption.Interpolated,
                        InterpolationOption.Uninterpolated,
                        InterpolationOption.Custom,
                    }).ToFrozenSet();
            }

            /// <summary>
            /// Shapefile formats with display names, lookups in both directions, and sets of the
            /// members and the names.
            /// </summary>
            public static class ShapefileFormats
            {
                /// <summary>
                /// The values are single bits, but the enum has no [Flags] attribute and the
                /// lookups handle only single members: BoxPolygons | ContourPolygons (3) isn't a
                /// key, so its name comes back as "Unknown Format".
                /// </summary>
                public enum ShapefileFormat
                {
                    BoxPolygons = 0x1, ContourPolygons = 0x2, ShapefileSprayer = 0x4, MapShot = 0x8
                }

                /// <summary>
                /// The one source of the display names. AllExportTypeNames below is built from it
                /// during type initialization, and static initializers run in textual order, so
                /// this field must stay above that one; if it moved below, reading Names.Values
                /// would hit a null reference.
                /// </summary>
                private static readonly Dictionary<ShapefileFormat, string> Names = new()
                {
                    { ShapefileFormat.BoxPolygons, "Box Polygons" },
                    { ShapefileFormat.ContourPolygons, "Contour Polygons" },
                    { ShapefileFormat.ShapefileSprayer, "Shapefile Sprayer" },
                    { ShapefileFormat.MapShot, "MapShot" },
                };

                /// <summary>
                /// Returns the display name of a member, or "Unknown Format" for any value not in
                /// Names, such as (ShapefileFormat)0 or the combination 3.
                /// </summary>
                public static string ShapefileFormatName(ShapefileFormat format)
                {
                    return !Names.TryGetValue(format, out string? name) ? "Unknown Format" : name;
                }

                /// <summary>
                /// Scans Names for a display name that equals the text exactly (ordinal,
                /// case-sensitive). Each key is cast to nullable first, so FirstOrDefault returns
                /// null when nothing matches, rather than (ShapefileFormat)0: "MapShot" → MapShot,
                /// "mapshot" → null, null → null.
                /// </summary>
                public static ShapefileFormat? ShapefileFormatValue(string name)
                {
                    return Names.Where(x => x.Value == name).Select(x => (ShapefileFormat?)x.Key).FirstOrDefault();
                }

                /// <summary>
                /// Membership set of the four members. It is built separately from Names, so a new
                /// member has to be added to both.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenSet<ShapefileFormat> All =
                    (new HashSet<ShapefileFormat>
                    {
                        ShapefileFormat.BoxPolygons,
                        ShapefileFormat.ContourPolygons,
                        ShapefileFormat.ShapefileSprayer,
                        ShapefileFormat.MapShot
                    }).ToFrozenSet();

                /// <summary>
                /// Holds the four display names from Names, such as "Box Polygons", copied once at
                /// type initialization; it uses the default case-sensitive comparer.
                /// </summary>
                public static System.Collections.Frozen.FrozenSet<string> AllExportTypeNames = Names.Values.ToList().ToFrozenSet();
            }

            /// <summary>
            /// Export formats as a bit-flag enum, with display names and lookups in both
            /// directions.
            /// </summary>
            public static class ExportFormats
            {
                /// <summary>
                /// [Flags] lets members combine and makes ToString list a combined value by name
                /// (for example "Shapefile, Csv"), but the name lookups below know only single
                /// members.
                /// </summary>
                [Flags]
                public enum ExportFormat
                {
                    /// <summary>
                    /// Each member is one distinct bit from 0x1 to 0x200, so a set of formats fits
                    /// in one value: Shapefile | Csv is 0x21 (33), and (value &amp;
                    /// ExportFormat.Csv) != 0 tests for CSV.
                    /// </summary>
                    Shapefile = 0x1, Taskdata = 0x2, GRX = 0x4, ZynxXML = 0x8, Other = 0x10,
                    Csv = 0x20, Sst = 0x40, Pbf = 0x80, Mipf = 0x100, AGNav = 0x200
                }

                /// <summary>
                /// Looks up the display name of a single format in All. A combined value such as
                /// Shapefile | Csv (0x21), or 0, isn't a key and gives "Unknown Format", so split a
                /// combination into its bits before calling.
                /// </summary>
                public static string ExportFormatName(ExportFormat format)
                {
                    return !All.TryGetValue(format, out string? name) ? "Unknown Format" : name;
                }

                /// <summary>
                /// Scans All for an exact, case-sensitive display-name match: "CSV" → Csv, "Zynx
                /// XML" → ZynxXML, "csv" → null. The nullable cast makes a failed search return
                /// null rather than (ExportFormat)0.
                /// </summary>
                public static ExportFormat? ExportFormatValue(string name)
                {
                    return All.Where(x => x.Value == name).Select(x => (ExportFormat?)x.Key).FirstOrDefault();
                }

                /// <summary>
                /// Each key is a single power of two: 1, 2, 4, ... 512.
                /// </summary>
                public static readonly Dictionary<ExportFormat, string> All = new()
                {
                    { ExportFormat.Shapefile, "Shapefile" },
                    { ExportFormat.Taskdata, "Taskdata" },
                    { ExportFormat.GRX, "GRX" },
                    { ExportFormat.ZynxXML, "Zynx XML" },
                    { ExportFormat.Other, "Other" },
                    { ExportFormat.Csv, "CSV" },
                    { ExportFormat.Sst, "SST" },
                    { ExportFormat.Pbf, "PBF" },
                    { ExportFormat.Mipf, "MIPF" },
                    { ExportFormat.AGNav, "AGNav" }
                };

                /// <summary>
                /// Built from All.Values, so this field must stay textually below All: static
                /// initializers run in order, and a null All would throw during type
                /// initialization. The methods above may sit anywhere, because they read All only
                /// when called.
                /// </summary>
                public static System.Collections.Frozen.FrozenSet<string> AllExportTypeNames = All.Values.ToList().ToFrozenSet();
            }

            /// <summary>
            /// A fixed rate multiplier and product Guid, kept together under IconNH3.
            /// </summary>
            public static class IconNH3
            {
                public const double RateMultiplier = 1.22;
                /// <summary>
                /// The Guid is parsed from its text once, at type initialization; compare product
                /// IDs against this field instead of parsing the text again.
                /// </summary>
                public static readonly Guid FertilizerID = new Guid("5baa4842-a62f-4a35-86cf-cf54d35225e2");
            }

            /// <summary>
            /// Placeholder tokens for export paths. Each token includes its braces and is plain
            /// text, so "{field}" isn't a substring of "{field-short}": replacing "{field}" first
            /// leaves "{field-short}" intact. Year uses uppercase "{YYYY}", while the other tokens
            /// are lowercase.
            /// </summary>
            public static class ExportPathTemplateItems
            {
                /// <summary>
                /// Template item for the controller name (e.g., "2600").
                /// </summary>
                public const string Controller = "{controller}";

                /// <summary>
                /// Template item for the full field name (e.g., "North40").
                /// </summary>
                public const string Field = "{field}";

                /// <summary>
                /// Template item for the shortened field name (e.g., "North40" -> "N40" -> "N").
                /// </summary>
                public const string FieldShort = "{field-short}";

                /// <summary>
                /// Template item for the full farm name (e.g., "JohnDeere").
                /// </summary>
                public const string Farm = "{farm}";

                /// <summary>
                /// Template item for the shortened farm name (e.g., "JohnDeere" -> "Jd" -> "J").
                /// </summary>
                public const string FarmShort = "{farm-short}";

                /// <summary>
                /// Template item for the file name without extension (e.g., "MapFile_SWAT MAP_Seed_2024_01_01_0_JohnDeere_2600_North_40.grx" -> "North_40").
                /// </summary>
                public const string File = "{file}";

                /// <summary>
                /// Template item for the current year (e.g., "2024").
                /// </summary>
                public const string Year = "{YYYY}";

                /// <summary>
                /// Template item indicating merged exports (e.g., "2600_Merged_Seed").
                /// </summary>
                public const string Merged = "{merged}";
            }
        }

        /// <summary>
        /// Season/period constants shared between Soil & Tissue Samples and Annual Valuation.
        /// Data values: "Spring", "Fall"
        /// Display names: "Jan-Jun" (spring), "July-Dec" (fall)
        /// </summary>
        public static class Periods
        {
            /// <summary>
            /// Data values and display names are separate constants. The converters below map
            /// between them and leave any other text untouched, so converting an unknown text in
            /// either direction returns it unchanged.
            /// </summary>
            public const string Fall = "Fall";
            public const string Spring = "Spring";
            public const string FallDisplayName = "July-Dec";
            public const string SpringDisplayName = "Jan-Jun";

            /// <summary>
            /// All lists only the data values, Fall first. Display names aren't members, so
            /// validate a value before sending it through FromDisplayName.
            /// </summary>
            public static IReadOnlyList<string> All { get; } = [Fall, Spring];

            /// <summary>
            /// Converts a stored DB value ("Tag") to its UI display name.
            /// </summary>
            public static string ToDisplayName(string dataValue) => dataValue switch
            {
                Spring => SpringDisplayName,
                Fall => FallDisplayName,
                _ => dataValue
            };

            /// <summary>
            /// Converts a UI display name to its stored DB value ("Tag").
            /// </summary>
            public static string FromDisplayName(string displayName) => displayName switch
            {
                SpringDisplayName => Spring,
                FallDisplayName => Fall,
                _ => displayName
            };

            /// <summary>
            /// Converts a composite "Period + Year" string (e.g. "Spring 2025" or "Fall 2025")
            /// to "DisplayName + Year" (e.g. "Jan-Jun 2025" or "July-Dec 2025").
            /// </summary>
            public static string SeasonYearToDisplay(string seasonYearData)
            {
                // Null and empty return as given, so null stays null instead of becoming an empty
                // string.
                if (string.IsNullOrEmpty(seasonYearData))
                {
                    return seasonYearData;
                }

                // Splitting on a single space keeps empty entries, so extra spacing changes the
                // count: " Spring 2025" and "Spring  2025" both split into three parts.
                var parts = seasonYearData.Split(' ');
                // Only input with exactly two parts is converted, and only the first part is
                // mapped: "Spring 2025" → "Jan-Jun 2025", "Winter 2025" → "Winter 2025", and
                // "Spring" or "Spring 2025 B" come back unchanged. The year part is copied without
                // being checked.
                return parts.Length == 2 ? $"{ToDisplayName(parts[0])} {parts[1]}" : seasonYearData;
            }

            /// <summary>
            /// Converts a composite "DisplayName + Year" string (e.g. "Jan-Jun 2025")
            /// to "DataValue + Year" (e.g. "Spring 2025").
            /// </summary>
            public static string SeasonYearFromDisplay(string seasonYearDisplay)
            {
                // Null and empty return as given, the same as in SeasonYearToDisplay.
                if (string.IsNullOrEmpty(seasonYearDisplay))
                {
                    return seasonYearDisplay;
                }

                // The same split rule applies here. The display names contain no spaces, so "July-Dec
                // 2025" still splits into two parts.
                var parts = seasonYearDisplay.Split(' ');
                // Mirrors the forward conversion: "July-Dec 2025" → "Fall 2025". As a result,
                // SeasonYearFromDisplay(SeasonYearToDisplay(s)) gives back s for any two-part
                // input whose first part is "Spring", "Fall", or not a display name at all.
                return parts.Length == 2 ? $"{FromDisplayName(parts[0])} {parts[1]}" : seasonYearDisplay;
            }

            /// <summary>
            /// Periods and Time Span constants shared between Soil & Tissue Samples and Annual Valuation.
            /// Data values: "Spring", "Fall"
            /// Display names: "Jan-Jun" (spring), "July-Dec" (fall)
            /// </summary>
            public static class Labels
            {
                /// <summary>
                /// Spring and Fall read the display-name constants, but every other label repeats
                /// the display text inside its own literal, so changing SpringDisplayName or
                /// FallDisplayName updates only these two labels.
                /// </summary>
                public static string Spring { get { return SpringDisplayName; } }
                public static string Fall { get { return FallDisplayName; } }
                /// <summary>
                /// The "This" and "Last" labels differ only in their leading word and use a
                /// possessive form. Each getter returns the same literal on every read.
                /// </summary>
                public static string ThisSpring { get { return "This Jan-Jun's"; } }
                public static string ThisFall { get { return "This July-Dec's"; } }
                public static string LastSpring { get { return "Last Jan-Jun's"; } }
                public static string LastFall { get { return "Last July-Dec's"; } }

                public static string SpringSwatMapArea { get { return "Jan-Jun SWAT Map Area"; } }
                public static string FallSwatMapArea { get { return "July-Dec SWAT Map Area"; } }

                public static string ThisSpringNewMappedAcres { get { return "This Jan-Jun's New Mapped Acres"; } }
                public static string ThisSpringNonBilledAcres { get { return "This Jan-Jun's Non-Billed Acres"; } }
                public static string ThisSpringDemoAcres { get { return "This Jan-Jun's Demo Acres"; } }
                public static string ThisFallNewMappedAcres { get { return "This July-Dec's New Mapped Acres"; } }
                public static string ThisFallNonBilledAcres { get { return "This July-Dec's Non-Billed Acres"; } }
                public static string ThisFallDemoAcres { get { return "This July-Dec's Demo Acres"; } }

                public static string LastSpringNewMappedAcres { get { return "Last Jan-Jun's New Mapped Acre"; } }
                public static string LastSpringNonBilledAcres { get { return "Last Jan-Jun's Non-Billed Acres"; } }
                public static string LastSpringDemoAcres { get { return "Last Jan-Jun's Demo Acres"; } }
                public static string LastFallNewMappedAcres { get { return "Last July-Dec's New Mapped Acres"; } }
                public static string LastFallNonBilledAcres { get { return "Last July-Dec's Non-Billed Acres"; } }
                public static string LastFallDemoAcres { get { return "Last July-Dec's Demo Acres"; } }

                // Yearly values
                public static string ThisYearSpringAnnualAcres { get { return "This Year's Jan-Jun Annual Acres"; } }
                public static string ThisYearFallAnnualAcres { get { return "This Year's July-Dec Annual Acres"; } }

                public static string SpringSwatMappedArea { get { return "Jan-Jun SWAT Mapped (Area)"; } }
                public static string SpringNonBilledArea { get { return "Jan-Jun NonBilled Area"; } }
                public static string SpringDemoArea { get { return "Jan-Jun Demo Area"; } }
                public static string FallSwatMappedArea { get { return "July-Dec SWAT Mapped Area"; } }
                public static string FallNonBilledArea { get { return "July-Dec Non-Billed Area"; } }
                public static string FallDemoArea { get { return "July-Dec Demo Area"; } }
            }

            /// <summary>
            /// Time span options with explicit values 0 to 3; default(TimeSpans) is Day, so an
            /// unset value reads as Day.
            /// </summary>
            public enum TimeSpans
            {
                Day = 0,
                Week = 1,
                Month = 2,
                Year = 3
            }
        }

        /// <summary>
        /// Price list category and owner texts, grouped in non-static classes that hold only
        /// constants.
        /// </summary>
        public class Pricing
        {
            public class PriceListCategories
            {
                public const string FertilityPlan = "Fertility Plan";
            }

            public class PriceListOwners
            {
                public const string Farm = "Farm";
                public const string Company = "Company";
            }
        }

        /// <summary>
        /// Farm contact role texts. The numbered roles are separate texts, so "Drill Operator 1"
        /// and "Drill Operator 2" are distinct members; All holds all nine roles.
        /// </summary>
        public static class FarmRoles
        {
            public const string MainContact = "Main Contact";
            public const string SprayerOperator1 = "Sprayer Operator 1";
            public const string SprayerOperator2 = "Sprayer Operator 2";
            public const string DrillOperator1 = "Drill Operator 1";
            public const string DrillOperator2 = "Drill Operator 2";
            public const string DrillOperator3 = "Drill Operator 3";
            public const string FileManagement = "File Management";
            public const string Consultant1 = "Consultant 1";
            public const string Consultant2 = "Consultant 2";

            /// <summary>
            /// Frozen set with the default case-sensitive comparer; the texts contain spaces and
            /// must match exactly.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> All = new[]
            {
                MainContact,
                SprayerOperator1,
                SprayerOperator2,
                DrillOperator1,
                DrillOperator2,
                DrillOperator3,
                FileManagement,
                Consultant1,
                Consultant2,
            }.ToFrozenSet();
        }

        /// <summary>
        /// Soil depth units, depth option lists for each system, and the names for how many depths
        /// are sampled, with a map from those names to their counts.
        /// </summary>
        public static class SoilDepths
        {
            /// <summary>
            /// The units are the abbreviations "in" and "cm", the same texts as
            /// Units.Lengths.Abbreviated.Inch and Centimeter.
            /// </summary>
            public const string DepthUnitImperial = "in";
            public const string DepthUnitMetric = "cm";

            public static readonly System.Collections.Frozen.FrozenSet<string> DepthUnits =
                new[]
                {
                    DepthUnitImperial,
                    DepthUnitMetric
                }.ToFrozenSet();

            public const string SingleDepth = "Single Depth";
            public const string DoubleDepth = "Double Depth";
            public const string TripleDepth = "Triple Depth";
            public const string QuadrupleDepth = "Quadruple Depth";

            /// <summary>
            /// Range(0, 43) yields 0 through 42, which doubles to 0, 2, 4, ... 84: forty-three even
            /// depths starting at "0". They are sorted as numbers before conversion to text, so
            /// "10" follows "8" in the list.
            /// </summary>
            public static readonly System.Collections.Immutable.ImmutableList<string> DepthOptionsImperial =
            [
                .. Enumerable.Range(0, 43)
                    .Select(i => i * 2)
                    .OrderBy(depth => depth)
                    .Select(depth => depth.ToString())
            ];

            /// <summary>
            /// Fourteen metric depths are sorted as numbers and then formatted with
            /// double.ToString(), which drops a zero fraction: 5.0 → "5", 7.5 → "7.5". Formatting
            /// uses the culture that is current when the class initializes, so under a
            /// comma-decimal culture the entry becomes "7,5". The list doesn't change after that.
            /// </summary>
            public static readonly System.Collections.Immutable.ImmutableList<string> DepthOptionsMetric =
            [
                .. new double[] { 5.0, 7.5, 10.0, 15.0, 20.0, 25.0, 30.0, 40.0, 45.0, 50.0, 60.0, 75.0, 90.0, 100.0 }
                    .OrderBy(depth => depth)
                    .Select(depth => depth.ToString())
            ];

            /// <summary>
            /// Depth-count names; NumberOfDepthsToInt maps each of them to its count.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> NumberOfDepths = new []
            {
                SingleDepth,
                DoubleDepth,
                TripleDepth,
                QuadrupleDepth
            }.ToFrozenSet();

            /// <summary>
            /// Maps a depth-count name to its number, for example "Triple Depth" → 3. Only the four
            /// names are keys, so the indexer throws KeyNotFoundException for any other text; use
            /// TryGetValue when the input may be something else.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenDictionary<string, int> NumberOfDepthsToInt = System.Collections.Frozen.FrozenDictionary.ToFrozenDictionary(new Dictionary<string, int>
            {
                { SingleDepth, 1 },
                { DoubleDepth, 2 },
                { TripleDepth, 3 },
                { QuadrupleDepth, 4 },
            });
        }

        /// <summary>
        /// Soil test property catalogs keyed by property name: report column order, number format,
        /// label and units. The class also holds report types, lab unit overrides, import type
        /// names and sample-method formats. The property maps share one key vocabulary and are
        /// case-sensitive, so keys such as "pH" and "PH_CaCl2" must be written exactly as shown.
        /// </summary>
        public static class SoilTests
        {
            /// <summary>
            /// Running column counter, set to 1 before the map below is built. Static initializers
            /// run in textual order, so this line must stay above the map. If it moved below,
            /// numbering would start from the field's default of 0, and the counter would then be
            /// reset to 1 afterwards.
            /// </summary>
            static int iColOrder = 1;
            /// <summary>
            /// Each entry takes the counter's current value and then increments it, so positions
            /// follow the listing: "NO3" is 1, "NO3_d3" 2, "NO3_d4" 3, and so on. Inserting a line
            /// renumbers every key after it, and reordering lines reorders report columns. A
            /// repeated key makes Dictionary.Add throw during type initialization. After that,
            /// every non-constant member of SoilTests throws TypeInitializationException.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenDictionary<string, int> ReportablePropertyColumnOrderMap =
                new Dictionary<string, int>{
                    { "NO3", iColOrder++ },
                    { "NO3_d3", iColOrder++ },
                    { "NO3_d4", iColOrder++ },
                    { "NO3_0_24in", iColOrder++ },
                    { "NO3_0_6", iColOrder++ },
                    { "NO3_6_24", iColOrder++ },
                    { "NO3_24in_below", iColOrder++ },
                    { "NO3SubSoil", iColOrder++ },
                    { "KCL_Nitrate", iColOrder++ },
                    { "KCL_Ammoniacal", iColOrder++ },
                    { "MacWEON", iColOrder++ },
                    { "WEOC", iColOrder++ },
                    { "H3A_Nitrate_ppm", iColOrder++ },
                    { "Recommended_N", iColOrder++ },
                    { "Organic_N_WEON", iColOrder++ },
                    { "Inorganic_N", iColOrder++ },
                    { "N_Mineralizable", iColOrder++ },
                    { "N_Category", iColOrder++ },
                    { "N_Volatilization", iColOrder++ },
                    { "Total_N", iColOrder++ },
                    { "Total_Est_N_Release", iColOrder++ },
                    { "Total_N_Percent", iColOrder++ },
                    { "NH4", iColOrder++ },
                    { "Carbonate_Percent", iColOrder++ },
                    { "Organic_Carbon", iColOrder++ },
                    { "WalkleyBlackOrganicMatter_Percent", iColOrder++ },
                    { "OMPercent", iColOrder++ },
                    { "OM_MIR", iColOrder++ },
                    { "Total_C_Percent", iColOrder++ },
                    { "POX_C_ppm", iColOrder++ },
                    { "pH", iColOrder++ },
                    { "pH_Buffer", iColOrder++ },
                    { "PH_CaCl2", iColOrder++ },
                    { "PH_Woodruff_Buffer", iColOrder++ },
                    { "PH_SubSoil", iColOrder++ },
                    { "PH_Buffer_Sikora_2", iColOrder++ },
                    { "pH_KCL", iColOrder++ },
                    { "pH_1To5Water", iColOrder++ },
                    { "P", iColOrder++ },
                    { "P_M3", iColOrder++ },
                    { "Recommended_P", iColOrder++ },
                    { "P_MK", iColOrder++ },
                    { "P_Colwell", iColOrder++ },
                    { "P_Olsen", iColOrder++ },
                    { "PBI_PCol", iColOrder++ },
                    { "IcP_P_M3", iColOrder++ },
                    { "Available_P2O5", iColOrder++ },
                    { "Inorganic_P_H3A", iColOrder++ },
                    { "Organic_P_H3A", iColOrder++ },
                    { "P_Percent_Rate", iColOrder++ },
                    { "P_SaturationPercent", iColOrder++ },
                    { "P_Kelowna", iColOrder++ },
                    { "P_Mehlich_2", iColOrder++ },
                    { "P_Mehlich_3", iColOrder++ },
                    { "Total_P_H3A", iColOrder++ },
                    { "Total_P_ppm", iColOrder++ },
                    { "P_Environmental_Risk_Index", iColOrder++ },
                    { "BrayP1_ppm", iColOrder++ },
                    { "BrayP2_ppm", iColOrder++ },
                    { "P_BSES", iColOrder++ },
                    { "K", iColOrder++ },
                    { "K_M3", iColOrder++ },
                    { "K_MEQ", iColOrder++ },
                    { "K_Colwell", iColOrder++ },
                    { "Recommended_K", iColOrder++ },
                    { "K_cmol", iColOrder++ },
                    { "K_H3A", iColOrder++ },
                    { "K_Percent", iColOrder++ },
                    { "Reserve_K", iColOrder++ },
                    { "K_MEQ_SatPaste", iColOrder++ },
                    { "S", iColOrder++ },
                    { "S_H3A", iColOrder++ },
                    { "S_M3", iColOrder++ },
                    { "Recommended_S", iColOrder++ },
                    { "S_ppm", iColOrder++ },
                    { "S_Value", iColOrder++ },
                    { "S_SubSoil_ppm", iColOrder++ },
                    { "S_SubSoil_lb", iColOrder++ },
                    { "S_KCL_ppm", iColOrder++ },
                    { "S_MCP_ppm", iColOrder++ },
                    { "Na_M3", iColOrder++ },
                    { "Na_MEQ", iColOrder++ },
                    { "Na_H3A", iColOrder++ },
                    { "Na_cmol", iColOrder++ },
                    { "Na_ppm", iColOrder++ },
                    { "Na_Percent", iColOrder++ },
                    { "Na_Sat", iColOrder++ },
                    { "Na_MEQ_SatPaste", iColOrder++ },
                    { "Total_Sodium", iColOrder++ },
                    { "Cl", iColOrder++ },
                    { "Cl_ppm", iColOrder++ },
                    { "Cl_SubSoil", iColOrder++ },
                    { "Zn", iColOrder++ },
                    { "Zn_M3", iColOrder++ },
                    { "Zn_Index", iColOrder++ },
                    { "Recommended_Zn", iColOrder++ },
                    { "Total_Zn_ppm", iColOrder++ },
                    { "Cu", iColOrder++ },
                    { "Cu_M3", iColOrder++ },
                    { "Mg_M3", iColOrder++ },
                    { "Mg_MEQ", iColOrder++ },
                    { "Mg_H3A", iColOrder++ },
                    { "Mg_cmol", iColOrder++ },
                    { "Magnesium_ppm", iColOrder++ },
                    { "Mg_Percent", iColOrder++ },
                    { "Mg_Sat", iColOrder++ },
                    { "Mg_MEQ_SatPaste", iColOrder++ },
                    { "Ca_M3", iColOrder++ },
                    { "Ca_cmol", iColOrder++ },
                    { "Ca_H3A", iColOrder++ },
                    { "Ca_MEQ", iColOrder++ },
                    { "Calcium_ppm", iColOrder++ },
                    { "Calcium_pH_Corrected_ppm", iColOrder++ },
                    { "Ca_Percent", iColOrder++ },
                    { "Ca_MEQ_SatPaste", iColOrder++ },
                    { "Ca_Sat", iColOrder++ },
                    { "Al_cmol", iColOrder++ },
                    { "Al_M3", iColOrder++ },
                    { "Al_H3A", iColOrder++ },
                    { "Aluminum_ppm", iColOrder++ },
                    { "Al_Percent", iColOrder++ },
                    { "Al_Sat_Percent", iColOrder++ },
                    { "Al_Percent_Rate", iColOrder++ },
                    { "Exchangeable_Al", iColOrder++ },
                    { "Total_Aluminum", iColOrder++ },
                    { "Fe_M3", iColOrder++ },
                    { "Fe_H3A", iColOrder++ },
                    { "Iron_ppm", iColOrder++ },
                    { "Total_Iron", iColOrder++ },
                    { "Mn", iColOrder++ },
                    { "Mn_M3", iColOrder++ },
                    { "Mn_Index", iColOrder++ },
                    { "B", iColOrder++ },
                    { "B_M3", iColOrder++ },
                    { "H_MEQ", iColOrder++ },
                    { "Exchangeable_H", iColOrder++ },
                    { "H_Percent", iColOrder++ },
                    { "Co", iColOrder++ },
                    { "Cr", iColOrder++ },
                    { "Ni", iColOrder++ },
                    { "Pb", iColOrder++ },
                    { "Mo_ppm", iColOrder++ },
                    { "Silicon_Supplementary", iColOrder++ },
                    { "Si_BSES", iColOrder++ },
                    { "ECE", iColOrder++ },
                    { "ECR", iColOrder++ },
                    { "EC_Sat_Paste", iColOrder++ },
                    { "CEC", iColOrder++ },
                    { "CEC_pH_Corrected", iColOrder++ },
                    { "Fe_and_Al_Factor", iColOrder++ },
                    { "Ca_Plus_Mg_Over_K", iColOrder++ },
                    { "Exch_Acid_KCl", iColOrder++ },
                    { "Ca_Colon_Mg", iColOrder++ },
                    { "Mg_Colon_K", iColOrder++ },
                    { "Na_Colon_K", iColOrder++ },
                    { "KperMg", iColOrder++ },
                    { "CN_Ratio", iColOrder++ },
                    { "Salinity", iColOrder++ },
                    { "SalinitySubSoil", iColOrder++ },
                    { "Bicarb", iColOrder++ },
                    { "Acid_Sat", iColOrder++ },
                    { "Exchangeable_Acidity", iColOrder++ },
                    { "Recommended_Lime", iColOrder++ },
                    { "Recommended_Lime_Type", iColOrder++ },
                    { "ExcessLime", iColOrder++ },
                    { "Excess_Lime_Rating", iColOrder++ },
                    { "ExcessLime_SubSoil", iColOrder++ },
                    { "Density", iColOrder++ },
                    { "Texture", iColOrder++ },
                    { "Texture2", iColOrder++ },
                    { "Sand_Percent", iColOrder++ },
                    { "Silt_Percent", iColOrder++ },
                    { "Gravel_Percent", iColOrder++ },
                    { "Clay_Percent", iColOrder++ },
                    { "Clay_MIR", iColOrder++ },
                    { "SoilColour", iColOrder++ },
                    { "PermanentWiltingPoint_Percent", iColOrder++ },
                    { "SoilMoisture_Percent", iColOrder++ },
                    { "H2O_Nitrate", iColOrder++ },
                    { "H2O_Ammoniacal_SubSoil", iColOrder++ },
                    { "H2O_Ammoniacal_d3", iColOrder++ },
                    { "H2O_Ammoniacal", iColOrder++ },
                    { "BaseSaturation", iColOrder++ },
                    { "BaseSaturation_pH_Corrected", iColOrder++ },
                    { "T_Value", iColOrder++ },
                    { "Grass_Tetany_Risk_Index", iColOrder++ },
                    { "VAST", iColOrder++ },
                    { "SLAN", iColOrder++ },
                    { "Solvita", iColOrder++ },
                    { "Gfi", iColOrder++ },
                    { "WETK", iColOrder++ },
                    { "GTRI", iColOrder++ },
                    { "TDS", iColOrder++ },
                    { "TKN", iColOrder++ },
                    { "SAR", iColOrder++ },
                    { "CropStage", iColOrder++ },
                }.ToFrozenDictionary();

            /// <summary>
            /// DefaultFormat is the standard fixed-point specifier with no decimals:
            /// 12.346.ToString("F0") is "12", while "F1" gives "12.3" and "F2" gives "12.35".
            /// </summary>
            public const string DefaultFormat = "F0";
            /// <summary>
            /// NoFormat holds "N/A" rather than a fixed-point specifier; NotAvailable below carries
            /// the same text.
            /// </summary>
            public const string NoFormat = "N/A";

            /// <summary>
            /// Display format for each property, mostly "F0", "F1" or "F2". Some entries instead
            /// hold NoFormat, "?", an empty string, "ppm CO2" or Meq's "meq", so check a value
            /// before passing it to ToString. Meq is a const declared further down, and const
            /// references don't depend on declaration order.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenDictionary<string, string> ReportablePropertyUnitsFormats =
                new Dictionary<string, string> {
                    { "NO3", DefaultFormat },
                    { "NO3_d3", DefaultFormat },
                    { "NO3_d4", DefaultFormat },
                    { "NO3_0_24in", DefaultFormat },
                    { "NO3_0_6", "F1" },
                    { "NO3_6_24", "F1" },
                    { "NO3_24in_below", DefaultFormat },
                    { "NO3SubSoil", DefaultFormat },
                    { "H3A_Nitrate_ppm", "F1" },
                    { "Recommended_N", DefaultFormat },
                    { "Organic_N_WEON", "F1" },
                    { "Inorganic_N", "F1" },
                    { "N_Mineralizable", NoFormat },
                    { "N_Category", NoFormat },
                    { "N_Volatilization", NoFormat },
                    { "Total_N", "F1" },
                    { "Total_Est_N_Release", "F1" },
                    { "Total_N_Percent", "F1" },
                    { "NH4", "F1" },
                    { "P", DefaultFormat },
                    { "P_M3", DefaultFormat },
                    { "Recommended_P", DefaultFormat },
                    { "P_MK", DefaultFormat },
                    { "P_Colwell", DefaultFormat },
                    { "P_Olsen", DefaultFormat },
                    { "PBI_PCol", DefaultFormat },
                    { "IcP_P_M3", DefaultFormat },
                    { "Available_P2O5", DefaultFormat },
                    { "Inorganic_P_H3A", DefaultFormat },
                    { "Organic_P_H3A", DefaultFormat },
                    { "P_Percent_Rate", "F1" },
                    { "P_SaturationPercent", DefaultFormat },
                    { "P_Kelowna", DefaultFormat },
                    { "P_Mehlich_2", DefaultFormat },
                    { "P_Mehlich_3", DefaultFormat },
                    { "Total_P_H3A", DefaultFormat },
                    { "Total_P_ppm", DefaultFormat },
                    { "P_Environmental_Risk_Index", DefaultFormat },
                    { "P_BSES", DefaultFormat },
                    { "K", DefaultFormat },
                    { "K_M3", DefaultFormat },
                    { "K_MEQ", DefaultFormat },
                    { "K_Colwell", DefaultFormat },
                    { "Recommended_K", DefaultFormat },
                    { "K_cmol", DefaultFormat },
                    { "K_H3A", DefaultFormat },
                    { "K_Percent", "F1" },
                    { "Reserve_K", DefaultFormat },
                    { "K_MEQ_SatPaste", DefaultFormat },
                    { "S", DefaultFormat },
                    { "S_H3A", "F1" },
                    { "S_M3", "F1" },
                    { "Recommended_S", DefaultFormat },
                    { "S_ppm", "F1" },
                    { "S_Value", DefaultFormat },
                    { "S_SubSoil_ppm", "F1" },
                    { "S_SubSoil_lb", DefaultFormat },
                    { "Na_M3", DefaultFormat },
                    { "Na_MEQ", DefaultFormat },
                    { "Na_H3A", DefaultFormat },
                    { "Na_cmol", DefaultFormat },
                    { "Na_ppm", DefaultFormat },
                    { "Na_Percent", "F1" },
                    { "Na_Sat", DefaultFormat },
                    { "Na_MEQ_SatPaste", DefaultFormat },
                    { "Total_Sodium", DefaultFormat },
                    { "Mg_M3", DefaultFormat },
                    { "Mg_MEQ", DefaultFormat },
                    { "Mg_H3A", DefaultFormat },
                    { "Mg_cmol", DefaultFormat },
                    { "Magnesium_ppm", DefaultFormat },
                    { "Mg_Percent", "F1" },
                    { "Mg_Sat", "F1" },
                    { "Mg_MEQ_SatPaste", DefaultFormat },
                    { "Ca_M3", DefaultFormat },
                    { "Ca_cmol", DefaultFormat },
                    { "Ca_H3A", DefaultFormat },
                    { "Ca_MEQ", DefaultFormat },
                    { "Calcium_ppm", DefaultFormat },
                    { "Calcium_pH_Corrected_ppm", DefaultFormat },
                    { "Ca_Percent", "F1" },
                    { "Ca_MEQ_SatPaste", DefaultFormat },
                    { "Ca_Sat", "F1" },
                    { "Al_cmol", DefaultFormat },
                    { "Al_M3", DefaultFormat },
                    { "Al_H3A", DefaultFormat },
                    { "Aluminum_ppm", DefaultFormat },
                    { "Al_Percent", "F1" },
                    { "Al_Sat_Percent", "F1" },
                    { "Al_Percent_Rate", "F1" },
                    { "Exchangeable_Al", DefaultFormat },
                    { "Total_Aluminum", DefaultFormat },
                    { "Zn", "F1" },
                    { "Zn_M3", "F1" },
                    { "Zn_Index", NoFormat },
                    { "Recommended_Zn", "F1" },
                    { "Total_Zn_ppm", "F1" },
                    { "Fe_M3", DefaultFormat },
                    { "Fe_H3A", "F1" },
                    { "Iron_ppm", "F1" },
                    { "Total_Iron", "F1" },
                    { "Mn", "F1" },
                    { "Mn_M3", DefaultFormat },
                    { "Mn_Index", NoFormat },
                    { "B", "F1" },
                    { "B_M3", "F1" },
                    { "H_MEQ", DefaultFormat },
                    { "Exchangeable_H", DefaultFormat },
                    { "H_Percent", "F1" },
                    { "Co", "F2" },
                    { "Cr", "F2" },
                    { "Ni", "F2" },
                    { "Pb", "F2" },
                    { "Mo_ppm", "F2" },
                    { "Cl", DefaultFormat },
                    { "Cl_ppm", "F1" },
                    { "Cl_SubSoil", NoFormat },
                    { "Cu", "F1" },
                    { "Cu_M3", "F1" },
                    { "Silicon_Supplementary", DefaultFormat },
                    { "Si_BSES", DefaultFormat },
                    { "ECE", "F2" },
                    { "ECR", "F2" },
                    { "EC_Sat_Paste", "F2" },
                    { "CEC", "F1" },
                    { "CEC_pH_Corrected", "F1" },
                    { "Fe_and_Al_Factor", DefaultFormat },
                    { "Ca_Plus_Mg_Over_K", DefaultFormat },
                    { "Exch_Acid_KCl", DefaultFormat },
                    { "Ca_Colon_Mg", DefaultFormat },
                    { "Mg_Colon_K", DefaultFormat },
                    { "Na_Colon_K", DefaultFormat },
                    { "S_KCL_ppm", DefaultFormat },
                    { "S_MCP_ppm", DefaultFormat },
                    { "KperMg", DefaultFormat },
                    { "CN_Ratio", DefaultFormat },
                    { "Salinity", "F2" },
                    { "SalinitySubSoil", "F2" },
                    { "Bicarb", "F2" },
                    { "Acid_Sat", DefaultFormat },
                    { "Exchangeable_Acidity", DefaultFormat },
                    { "Carbonate_Percent", DefaultFormat },
                    { "Organic_Carbon", "F2" },
                    { "WalkleyBlackOrganicMatter_Percent", DefaultFormat },
                    { "OMPercent", "F2" },
                    { "OM_MIR", DefaultFormat },
                    { "Total_C_Percent", DefaultFormat },
                    { "POX_C_ppm", DefaultFormat },
                    { "pH", "F2" },
                    { "pH_Buffer", "F2" },
                    { "PH_CaCl2", "F2" },
                    { "PH_Woodruff_Buffer", "F2" },
                    { "PH_SubSoil", "F2" },
                    { "PH_Buffer_Sikora_2", "F2" },
                    { "pH_KCL", "F2" },
                    { "pH_1To5Water", "F2" },
                    { "BrayP1_ppm", DefaultFormat },
                    { "BrayP2_ppm", DefaultFormat },
                    { "Recommended_Lime", "?" },
                    { "Recommended_Lime_Type", "?" },
                    { "ExcessLime", "?" },
                    { "Excess_Lime_Rating", "?" },
                    { "ExcessLime_SubSoil", "?" },
                    { "Density", "?" },
                    { "Texture", "" },
                    { "Texture2", "" },
                    { "Sand_Percent", "F1" },
                    { "Silt_Percent", "F1" },
                    { "Gravel_Percent", "F1" },
                    { "Clay_Percent", "F1" },
                    { "Clay_MIR", "F1" },
                    { "SoilColour", "" },
                    { "SoilMoisture_Percent", "F1" },
                    { "H2O_Nitrate", DefaultFormat },
                    { "H2O_Ammoniacal_SubSoil", DefaultFormat },
                    { "H2O_Ammoniacal_d3", DefaultFormat },
                    { "H2O_Ammoniacal", DefaultFormat },
                    { "BaseSaturation", Meq },
                    { "BaseSaturation_pH_Corrected", Meq },
                    { "KCL_Nitrate", DefaultFormat },
                    { "KCL_Ammoniacal", DefaultFormat },
                    { "MacWEON", DefaultFormat },
                    { "WEOC", DefaultFormat },
                    { "T_Value", DefaultFormat },
                    { "Grass_Tetany_Risk_Index", DefaultFormat },
                    { "VAST", DefaultFormat },
                    { "SLAN", DefaultFormat },
                    { "Solvita", "ppm CO2" },
                    { "Gfi", DefaultFormat },
                    { "WETK", DefaultFormat },
                    { "GTRI", DefaultFormat },
                    { "TDS", DefaultFormat },
                    { "TKN", DefaultFormat },
                    { "SAR", DefaultFormat },
                    { "PermanentWiltingPoint_Percent", "F1" },
                    { "CropStage", DefaultFormat },
                }.ToFrozenDictionary();

            /// <summary>
            /// Declared nullable and readonly, but it holds "N/A", the same text as NoFormat.
            /// </summary>
            public static readonly string? NotAvailable = NoFormat;

            /// <summary>
            /// Short report labels for each property. The labels aren't unique: "K_MEQ",
            /// "K_Colwell" and "K_cmol" all give "K", and "NO3_0_6" and "NO3" both give "NO3", so a
            /// label can't be mapped back to a single key.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenDictionary<string, string> ReportablePropertyLabelMap =
                new Dictionary<string, string> {
                    { "NO3", "NO3" },
                    { "NO3_d3", "NO3 - D3" },
                    { "NO3_d4", "NO3 - D4" },
                    { "NO3_0_24in", "NO3 0 - 24in" },
                    { "NO3_0_6", "NO3" },
                    { "NO3_6_24", "NO3 - D2" },
                    { "NO3_24in_below", "NO3 - D3" },
                    { "NO3SubSoil", "NO3 SubSoil" },
                    { "H3A_Nitrate_ppm", "NO3 H3A" },
                    { "Recommended_N", "N Rec." },
                    { "Organic_N_WEON", "WEON" },
                    { "Inorganic_N", "Inorganic N" },
                    { "N_Mineralizable", "N Min." },
                    { "N_Category", "N Cat." },
                    { "N_Volatilization", "N Vol." },
                    { "Total_N", "Total N" },
                    { "Total_Est_N_Release", "Total Est. N Release" },
                    { "Total_N_Percent", "Total N" },
                    { "NH4", "NH4" },
                    { "P", "P" },
                    { "P_M3", "P M3" },
                    { "Recommended_P", "P Rec." },
                    { "P_MK", "P MK" },
                    { "P_Colwell", "P Colwell" },
                    { "P_Olsen", "P Olsen" },
                    { "PBI_PCol", "PBI" },
                    { "IcP_P_M3", "P M3 ICP" },
                    { "Available_P2O5", "Available P2O5" },
                    { "Inorganic_P_H3A", "Inorganic P H3A" },
                    { "Organic_P_H3A", "Organic P H3A" },
                    { "P_Percent_Rate", "P % Rate" },
                    { "P_SaturationPercent", "P Saturation " },
                    { "P_Kelowna", "P Kelowna" },
                    { "P_Mehlich_2", "P M2" },
                    { "P_Mehlich_3", "P M3" },
                    { "Total_P_H3A", "Total P" },
                    { "Total_P_ppm", "Total P" },
                    { "P_Environmental_Risk_Index", "P Envir. Risk" },
                    { "P_BSES", "P BSES" },
                    { "K", "K" },
                    { "K_M3", "K M3" },
                    { "K_MEQ", "K" },
                    { "K_Colwell", "K" },
                    { "Recommended_K", "K Rec." },
                    { "K_cmol", "K" },
                    { "K_H3A", "K H3A" },
                    { "K_Percent", "K" },
                    { "Reserve_K", "Reserve K" },
                    { "K_MEQ_SatPaste", "K" },
                    { "S", "S" },
                    { "S_H3A", "S H3A" },
                    { "S_M3", "S M3" },
                    { "Recommended_S", "S Rec." },
                    { "S_ppm", "S" },
                    { "S_Value", "S Value" },
                    { "S_SubSoil_ppm", "S SubSoil" },
                    { "S_SubSoil_lb", "S SubSoil" },
                    { "Na_M3", "Na M3" },
                    { "Na_MEQ", "Na" },
                    { "Na_H3A", "Na H3A" },
                    { "Na_cmol", "Na" },
                    { "Na_ppm", "Na" },
                    { "Na_Percent", "Na" },
                    { "Na_Sat", "Na" },
                    { "Na_MEQ_SatPaste", "Na" },
                    { "Total_Sodium", "Total Na" },
                    { "Mg_M3", "Mg M3" },
                    { "Mg_MEQ", "Mg" },
                    { "Mg_H3A", "Mg H3A" },
                    { "Mg_cmol", "Mg" },
                    { "Magnesium_ppm", "Mg" },
                    { "Mg_Percent", "Mg" },
                    { "Mg_Sat", "Mg" },
                    { "Mg_MEQ_SatPaste", "Mg" },
                    { "Ca_M3", "Ca M3" },
                    { "Ca_cmol", "Ca" },
                    { "Ca_H3A", "Ca H3A" },
                    { "Ca_MEQ", "Ca" },
                    { "Calcium_ppm", "Ca" },
                    { "Calcium_pH_Corrected_ppm", "Ca" },
                    { "Ca_Percent", "Ca" },
                    { "Ca_MEQ_SatPaste", "Ca" },
                    { "Ca_Sat", "Ca" },
                    { "Al_cmol", "Al" },
                    { "Al_M3", "Al M3" },
                    { "Al_H3A", "Al H3A" },
                    { "Aluminum_ppm", "Al" },
                    { "Al_Percent", "Al" },
                    { "Al_Sat_Percent", "Al" },
                    { "Al_Percent_Rate", "Al" },
                    { "Exchangeable_Al", "Exch. Al" },
                    { "Total_Aluminum", "Total Al" },
                    { "Zn", "Zn" },
                    { "Zn_M3", "Zn M3" },
                    { "Zn_Index", "Zn Index" },
                    { "Recommended_Zn", "Zn Rec." },
                    { "Total_Zn_ppm", "Total Zn" },
                    { "Fe_M3", "Fe M3" },
                    { "Fe_H3A", "Fe H3A" },
                    { "Iron_ppm", "Fe" },
                    { "Total_Iron", "Total Fe" },
                    { "Mn", "Mn" },
                    { "Mn_M3", "Mn M3" },
                    { "Mn_Index", "Mn Index" },
                    { "B", "B" },
                    { "B_M3", "B M3" },
                    { "H_MEQ", "H" },
                    { "Exchangeable_H", "Exch. H" },
                    { "H_Percent", "H" },
                    { "Co", "Co" },
                    { "Cr", "Cr" },
                    { "Ni", "Ni" },
                    { "Pb", "Pb" },
                    { "Mo_ppm", "Mo" },
                    { "Cl", "Cl" },
                    { "Cl_ppm", "Cl" },
                    { "Cl_SubSoil", "Cl SubSoil" },
                    { "Cu", "Cu" },
                    { "Cu_M3", "Cu M3" },
                    { "Silicon_Supplementary", "Silicon" },
                    { "Si_BSES", "Silicon BSES" },
                    { "ECE", "ECe" },
                    { "ECR", "ECR" },
                    { "EC_Sat_Paste", "EC Sat. Paste" },
                    { "CEC", "CEC" },
                    { "CEC_pH_Corrected", "CEC" },
                    { "Fe_and_Al_Factor", "Fe | Al Factor" },
                    { "Ca_Plus_Mg_Over_K", "Ca + Mg/K" },
                    { "Exch_Acid_KCl", "Exch. Acid KCl" },
                    { "Ca_Colon_Mg", "Ca:Mg" },
                    { "Mg_Colon_K", "Mg:K" },
                    { "Na_Colon_K", "Na:K" },
                    { "S_KCL_ppm", "S KCL ppm" },
                    { "S_MCP_ppm", "S MCP ppm" },
                    { "KperMg", "K:Mg" },
                    { "CN_Ratio", "C:N" },
                    { "Salinity", "EC" },
                    { "SalinitySubSoil", "EC" },
                    { "Bicarb", "Bicarb" },
                    { "Acid_Sat", "Acid Sat" },
                    { "Exchangeable_Acidity", "Exch. Acidity" },
                    { "Carbonate_Percent", "CCE" },
                    { "Organic_Carbon", "SOC" },
                    { "WalkleyBlackOrganicMatter_Percent", "OM - WB" },
                    { "OMPercent", "OM" },
                    { "OM_MIR", "OM" },
                    { "Total_C_Percent", "Total C" },
                    { "POX_C_ppm", "POXC" },
                    { "pH", "pH" },
                    { "pH_Buffer", "BpH" },
                    { "PH_CaCl2", "pH" },
                    { "PH_Woodruff_Buffer", "BpH" },
                    { "PH_SubSoil", "pH SubSoil" },
                    { "PH_Buffer_Sikora_2", "BpH" },
                    { "pH_KCL", "pH" },
                    { "pH_1To5Water", "pH 1:5" },
                    { "BrayP1_ppm", "P Bray1" },
                    { "BrayP2_ppm", "P Bray2" },
                    { "Recommended_Lime", "Lime Rec." },
                    { "Recommended_Lime_Type", "Lime Type Rec." },
                    { "ExcessLime", "Exc. Lime" },
                    { "Excess_Lime_Rating", "Exc. Lime Rating" },
                    { "ExcessLime_SubSoil", "Exc. Lime SubSoil" },
                    { "Density", "Density" },
                    { "Texture", "Texture" },
                    { "Texture2", "Texture2" },
                    { "Sand_Percent", "Sand" },
                    { "Silt_Percent", "Silt" },
                    { "Gravel_Percent", "Gravel" },
                    { "Clay_Percent", "Clay" },
                    { "Clay_MIR", "Clay" },
                    { "SoilColour", "Soil Colour" },
                    { "SoilMoisture_Percent", "Soil Moisture" },
                    { "H2O_Nitrate", "NO3" },
                    { "H2O_Ammoniacal_SubSoil", "NH4-N subsoil" },
                    { "H2O_Ammoniacal_d3", "NH4-N D3" },
                    { "H2O_Ammoniacal", "NH4-N" },
                    { "BaseSaturation", "Base Sat." },
                    { "BaseSaturation_pH_Corrected", "Base Sat." },
                    { "KCL_Nitrate", "NO3" },
                    { "KCL_Ammoniacal", "NH4-N" },
                    { "MacWEON", "Mac WEON" },
                    { "WEOC", "WEOC" },
                    { "T_Value", "T Value" },
                    { "Grass_Tetany_Risk_Index", "Grass Tetany Risk Index" },
                    { "VAST", "VAST" },
                    { "SLAN", "SLAN" },
                    { "Solvita", "Solvita" },
                    { "Gfi", "Gfi" },
                    { "WETK", "WETK" },
                    { "GTRI", "GTRI" },
                    { "TDS", "TDS" },
                    { "TKN", "TKN" },
                    { "SAR", "SAR" },
                    { "PermanentWiltingPoint_Percent", "PWP" },
                    { "CropStage", "Crop Stage" },
                }.ToFrozenDictionary();

            /// <summary>
            /// The markers are "?" for unknown units, "" for no units, and "multiple" for
            /// CollidingUnits. The units map below writes "?" and "" as literals that equal these
            /// constants, so comparing a map value with UnknownUnits or NoUnits works.
            /// </summary>
            public const string UnknownUnits = "?";
            public const string NoUnits = "";
            public const string CollidingUnits = "multiple";

            /// <summary>
            /// Private unit texts used only inside this class. Percent here is "%", while
            /// SoilTestUnits.Percent is "percent", and dS_m equals
            /// SoilTestUnits.DeciSiemensPerMeter, so the two classes' unit texts don't fully agree.
            /// </summary>
            private const string Percent = "%";
            private const string Index = "Index";
            private const string Meq = "meq";
            private const string dS_m = "dS/m";
            private const string h20 = "H2O";
            private const string CaCl = "CaCl";
            private const string KCl = "KCl";
            private const string Mg_Kg = "mg/kg";
            private const string Mg_L = "mg/L";

            /// <summary>
            /// Units for each property. Besides concentrations and percentages, the pH keys map to
            /// the texts "H2O", "CaCl" or "KCl" instead of a measurement unit, and several keys map
            /// to "?" or "". NO3 is "lbs" here, which differs from the "ppm" that each
            /// LabOverrideUnits map gives for it.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenDictionary<string, string> ReportablePropertyUnitsMap =
                new Dictionary<string, string> {
                    { "NO3", "lbs" },
                    { "NO3_d3", "?" },
                    { "NO3_d4", "?" },
                    { "NO3_0_24in", "?" },
                    { "NO3_0_6", "ppm" },
                    { "NO3_6_24", "ppm" },
                    { "NO3_24in_below", "?" },
                    { "NO3SubSoil", "?" },
                    { "H3A_Nitrate_ppm", "ppm" },
                    { "Recommended_N", "lbs" },
                    { "Organic_N_WEON", "ppm" },
                    { "Inorganic_N", "ppm" },
                    { "N_Mineralizable", "" },
                    { "N_Category", "" },
                    { "N_Volatilization", "" },
                    { "Total_N", "ppm" },
                    { "Total_Est_N_Release", "ppm" },
                    { "Total_N_Percent", Percent },
                    { "NH4", "ppm" },
                    { "P", "ppm" },
                    { "P_M3", "ppm" },
                    { "Recommended_P", "lbs" },
                    { "P_MK", "ppm" },
                    { "P_Colwell", "ppm" },
                    { "P_Olsen", "ppm" },
                    { "PBI_PCol", "ppm" },
                    { "IcP_P_M3", "ppm" },
                    { "Available_P2O5", "ppm" },
                    { "Inorganic_P_H3A", "ppm" },
                    { "Organic_P_H3A", "ppm" },
                    { "P_Percent_Rate", "?" },
                    { "P_SaturationPercent", Percent },
                    { "P_Kelowna", "ppm" },
                    { "P_Mehlich_2", "ppm" },
                    { "P_Mehlich_3", "ppm" },
                    { "Total_P_H3A", "ppm" },
                    { "Total_P_ppm", "ppm" },
                    { "P_Environmental_Risk_Index", Index },
                    { "P_BSES", Mg_Kg },
                    { "K", "ppm" },
                    { "K_M3", "ppm" },
                    { "K_MEQ", Meq },
                    { "K_Colwell", "ppm" },
                    { "Recommended_K", "lbs" },
                    { "K_cmol", "cmol" },
                    { "K_H3A", "ppm" },
                    { "K_Percent", Percent },
                    { "Reserve_K", "lbs" },
                    { "K_MEQ_SatPaste", Meq },
                    { "S", "lbs" },
                    { "S_H3A", "ppm" },
                    { "S_M3", "ppm" },
                    { "Recommended_S", "lbs" },
                    { "S_ppm", "ppm" },
                    { "S_Value", "?" },
                    { "S_SubSoil_ppm", "ppm" },
                    { "S_SubSoil_lb", "lbs" },
                    { "Na_M3", "ppm" },
                    { "Na_MEQ", Meq },
                    { "Na_H3A", "ppm" },
                    { "Na_cmol", "cmol" },
                    { "Na_ppm", "ppm" },
                    { "Na_Percent", Percent },
                    { "Na_Sat", Percent },
                    { "Na_MEQ_SatPaste", Meq },
                    { "Total_Sodium", "?" },
                    { "Mg_M3", "ppm" },
                    { "Mg_MEQ", Meq },
                    { "Mg_H3A", "ppm" },
                    { "Mg_cmol", "cmol" },
                    { "Magnesium_ppm", "ppm" },
                    { "Mg_Percent", Percent },
                    { "Mg_Sat", Percent },
                    { "Mg_MEQ_SatPaste", Meq },
                    { "Ca_M3", "ppm" },
                    { "Ca_cmol", "cmol" },
                    { "Ca_H3A", "ppm" },
                    { "Ca_MEQ", Meq },
                    { "Calcium_ppm", "ppm" },
                    { "Calcium_pH_Corrected_ppm", "ppm" },
                    { "Ca_Percent", Percent },
                    { "Ca_MEQ_SatPaste", Meq },
                    { "Ca_Sat", Percent },
                    { "Al_cmol", "cmol" },
                    { "Al_M3", "ppm" },
                    { "Al_H3A", "ppm" },
                    { "Aluminum_ppm", "ppm" },
                    { "Al_Percent", Percent },
                    { "Al_Sat_Percent", Percent },
                    { "Al_Percent_Rate", Percent },
                    { "Exchangeable_Al", "cmol" },
                    { "Total_Aluminum", "?" },
                    { "Zn", "ppm" },
                    { "Zn_M3", "ppm" },
                    { "Zn_Index", "?" },
                    { "Recommended_Zn", "lbs" },
                    { "Total_Zn_ppm", "ppm" },
                    { "Fe_M3", "ppm" },
                    { "Fe_H3A", "ppm" },
                    { "Iron_ppm", "ppm" },
                    { "Total_Iron", "ppm" },
                    { "Mn", "ppm" },
                    { "Mn_M3", "ppm" },
                    { "Mn_Index", "?" },
                    { "B", "ppm" },
                    { "B_M3", "ppm" },
                    { "H_MEQ", Meq },
                    { "Exchangeable_H", "cmol" },
                    { "H_Percent", Percent },
                    { "Co", "ppm" },
                    { "Cr", "ppm" },
                    { "Ni", "ppm" },
                    { "Pb", "ppm" },
                    { "Mo_ppm", "ppm" },
                    { "Cl", "lbs" },
                    { "Cl_ppm", "ppm" },
                    { "Cl_SubSoil", "?" },
                    { "Cu", "ppm" },
                    { "Cu_M3", "ppm" },
                    { "Silicon_Supplementary", "?" },
                    { "Si_BSES", Mg_Kg },
                    { "ECE", dS_m },
                    { "ECR", Percent },
                    { "EC_Sat_Paste", dS_m },
                    { "CEC", Meq },
                    { "CEC_pH_Corrected", Meq },
                    { "Fe_and_Al_Factor", "" },
                    { "Ca_Plus_Mg_Over_K", "" },
                    { "Exch_Acid_KCl", "" },
                    { "Ca_Colon_Mg", "" },
                    { "Mg_Colon_K", "" },
                    { "Na_Colon_K", "" },
                    { "S_KCL_ppm", "ppm" },
                    { "S_MCP_ppm", "ppm" },
                    { "KperMg", "" },
                    { "CN_Ratio", "" },
                    { "Salinity", dS_m },
                    { "SalinitySubSoil", dS_m },
                    { "Bicarb", "?" },
                    { "Acid_Sat", "?" },
                    { "Exchangeable_Acidity", "cmol" },
                    { "Carbonate_Percent", Percent },
                    { "Organic_Carbon", Percent },
                    { "WalkleyBlackOrganicMatter_Percent", Percent },
                    { "OMPercent", Percent },
                    { "OM_MIR", Percent },
                    { "Total_C_Percent", Percent },
                    { "POX_C_ppm", "ppm" },
                    { "pH", h20 },
                    { "pH_Buffer", h20 },
                    { "PH_CaCl2", CaCl },
                    { "PH_Woodruff_Buffer", "?" },
                    { "PH_SubSoil", "?" },
                    { "PH_Buffer_Sikora_2", "?" },
                    { "pH_KCL", KCl },
                    { "pH_1To5Water", h20 },
                    { "BrayP1_ppm", "ppm" },
                    { "BrayP2_ppm", "ppm" },
                    { "Recommended_Lime", "?" },
                    { "Recommended_Lime_Type", "?" },
                    { "ExcessLime", "?" },
                    { "Excess_Lime_Rating", "?" },
                    { "ExcessLime_SubSoil", "?" },
                    { "Density", "?" },
                    { "Texture", "" },
                    { "Texture2", "" },
                    { "Sand_Percent", Percent },
                    { "Silt_Percent", Percent },
                    { "Gravel_Percent", Percent },
                    { "Clay_Percent", Percent },
                    { "Clay_MIR", Percent },
                    { "SoilColour", "" },
                    { "SoilMoisture_Percent", Percent },
                    { "H2O_Nitrate", "ppm" },
                    { "H2O_Ammoniacal_SubSoil", "ppm" },
                    { "H2O_Ammoniacal_d3", "ppm" },
                    { "H2O_Ammoniacal", "ppm" },
                    { "BaseSaturation", Meq },
                    { "BaseSaturation_pH_Corrected", Meq },
                    { "KCL_Nitrate", "ppm" },
                    { "KCL_Ammoniacal", "ppm" },
                    { "MacWEON", "ppm" },
                    { "WEOC", "ppm" },
                    { "T_Value", "?" },
                    { "Grass_Tetany_Risk_Index", "?" },
                    { "VAST", "?" },
                    { "SLAN", "?" },
                    { "Solvita", "ppm CO2" },
                    { "Gfi", "?" },
                    { "WETK", "?" },
                    { "GTRI", "?" },
                    { "TDS", Mg_L },
                    { "TKN", "?" },
                    { "SAR", "?" },
                    { "PermanentWiltingPoint_Percent", Percent },
                    { "CropStage", "" },
                }.ToFrozenDictionary();

            /// <summary>
            /// Depth category texts. They are static fields, neither constant nor readonly, so they
            /// can be reassigned and can't be used as switch case labels.
            /// </summary>
            public static class Depths
            {
                public static string Standard = "Standard";
                public static string SubSoil = "Sub-soil";
            }

            /// <summary>
            /// Built-in soil test report formats, with lookups by name and Id. The three format
            /// fields must stay above All, and All must stay above the three collections built from
            /// it. Static initializers run in textual order, so moving a field up would put nulls
            /// into All or make format.Name throw NullReferenceException.
            /// </summary>
            public static class ReportTypes
            {
                /// <summary>
                /// Guid.Parse runs at type initialization, and each format carries a fixed Id that
                /// AllIds collects.
                /// </summary>
                public static readonly CropRecordsPCL.Reports.SoilTestReportFormatProperties Default = new CropRecordsPCL.Reports.SoilTestReportFormatProperties(
                    "Default", 
                    "", 
                    System.Guid.Parse("8b6a5cda-742b-4cbd-8cc8-57179cb75e76"));
                public static readonly CropRecordsPCL.Reports.SoilTestReportFormatProperties Format2 = new CropRecordsPCL.Reports.SoilTestReportFormatProperties(
                    "Format 2", 
                    "Format2", 
                    System.Guid.Parse("0ccb15bc-80e4-44c7-81f3-1fef0cd4c50b"));
                public static readonly CropRecordsPCL.Reports.SoilTestReportFormatProperties EvdaRa = new CropRecordsPCL.Reports.SoilTestReportFormatProperties(
                    "EvdaRa Labs", 
                    "EvdaRa", 
                    System.Guid.Parse("98317f72-7aef-475e-851a-05f4f080d816"));

                /// <summary>
                /// All is a mutable List, while AllDict, AllIds and AllStaticReportTypeNames are
                /// snapshots taken from it once, so anything added to All later doesn't appear in
                /// the three derived collections.
                /// </summary>
                public static readonly List<CropRecordsPCL.Reports.SoilTestReportFormatProperties> All = [
                    Default,
                    Format2,
                    EvdaRa
                ];

                /// <summary>
                /// Keyed by each format's Name with the default case-sensitive comparer, so a
                /// lookup must use the name exactly as the format gives it.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenDictionary<string, CropRecordsPCL.Reports.SoilTestReportFormatProperties> AllDict = All.ToFrozenDictionary(format => format.Name);

                public static readonly System.Collections.Frozen.FrozenSet<System.Guid> AllIds = All.Select(format => format.Id).ToFrozenSet();

                public static readonly System.Collections.Frozen.FrozenSet<string> AllStaticReportTypeNames = All.Select(format => format.Name).ToFrozenSet();
            }

            /// <summary>
            /// Unit overrides for each lab name. Each of the seven maps holds one entry, "NO3" →
            /// "ppm", where ReportablePropertyUnitsMap gives "lbs". Other keys have no override,
            /// and looking them up finds nothing.
            /// </summary>
            public static class LabOverrideUnits
            {
                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> Element =
                    new Dictionary<string, string>
                    {
                        { "NO3", "ppm" },
                    }.ToFrozenDictionary();

                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> Element2 =
                    new Dictionary<string, string>
                    {
                        { "NO3", "ppm" },
                    }.ToFrozenDictionary();

                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> NutriScan =
                    new Dictionary<string, string>
                    {
                        { "NO3", "ppm" },
                    }.ToFrozenDictionary();

                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> NutriScan2 =
                    new Dictionary<string, string>
                    {
                        { "NO3", "ppm" },
                    }.ToFrozenDictionary();

                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> NutriScan3 =
                    new Dictionary<string, string>
                    {
                        { "NO3", "ppm" },
                    }.ToFrozenDictionary();

                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> PEIAnalytical =
                    new Dictionary<string, string>
                    {
                        { "NO3", "ppm" },
                    }.ToFrozenDictionary();

                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> MidwesternLabs =
                    new Dictionary<string, string>
                    {
                        { "NO3", "ppm" },
                    }.ToFrozenDictionary();
            }

            /// <summary>
            /// Import type texts. Several differ from their constant names by containing spaces or
            /// parentheses, so compare against the texts rather than anything derived from the
            /// names.
            /// </summary>
            public static class ImportTypes
            {
                public const string AandL = "AandL";
                public const string AandL2 = "AandL2";
                public const string AandL3 = "AandL3";
                public const string AandL4 = "AandL4";
                public const string AgSource = "AgSource";
                public const string AgSource2 = "Ag Source 2";
                public const string Eldafen = "Eldafen";
                public const string EldafenCustom = "Eldafen Custom";
                public const string EldafenWithDepth = "EldafenWDepth";
                public const string APAL = "APAL";
                public const string APAL2 = "APAL2";
                public const string APAL3 = "APAL3";
                public const string APAL4 = "APAL4";
                public const string APAL5 = "APAL5";
                public const string CSBP = "CSBP";
                public const string EFarmingSolutions = "EFarmingSolutions";
                public const string Element = "Element";
                public const string Element2 = "Element 2";
                public const string GreatSoilsAgri = "Great Soils Agri";
                public const string Harris = "Harris";
                public const string MidwestLabs = "MidwestLaboratories";
                public const string Modus = "Modus";
                public const string EvdaRa = "EvdaRa";
                public const string EvdaRa2 = "EvdaRa";
                public const string EvdaRa3 = "EvdaRa3";
                public const string EvdaRa4 = "EvdaRa4";
                public const string EvdaRa5 = "EvdaRa4";
                public const string NutrientAdvantage = "Nutrient Advantage";
                public const string NutriScan = "NutriScan";
                public const string NutriScan2 = "NutriScan2";
                public const string NutriScan3 = "NutriScan3";
                public const string NviroTek = "NviroTek";
                public const string PEIAnalytical = "PEIAnalytical";
                public const string RadicleAgronomics = "RadicleAgronomics";
                public const string SARSI_A = "SASRI (A)";
                public const string SARSI_B = "SASRI (B)";
                public const string ServiTech = "ServiTech";
                public const string ServiTech2 = "ServiTech2";
                public const string SGSAgrifood1 = "SGSAgrifood1";
                public const string SGSAgrifood2 = "SGSAgrifood2";
                public const string SGSAgrifood3 = "SGSAgrifood3";
                public const string SGSNitrate = "SGS Nitrate Test";
                public const string SGSSouthAfrica = "SGS South Africa";
                public const string SynergyAG = "SynergyAG";
                public const string SynergyAG2 = "SynergyAG2";
                public const string SynergyAG3 = "SynergyAG3";
                public const string VRMR = "VRMR";
                public const string WardLaboratories = "WardLaboratories";
                public const string WardLaboratoriesV2 = "WardLaboratoriesV2";
                public const string Waypoint = "Waypoint";
            }

            public static class SampleMethod
            {
                public static class Format
                {
                    /// <summary>
                    /// Default is the empty string and M3 is "F0", the same text as
                    /// SoilTests.DefaultFormat.
                    /// </summary>
                    public const string Default = "";
                    public const string M3 = "F0";
                }
            }
        }

        /// <summary>
        /// Canonical unit values for soil test properties. 
        /// Use these constants instead of hardcoded magic strings throughout the application.
        /// </summary>
        public static class SoilTestUnits
        {
            /// <summary>
            /// Parts per million - used for most nutrients and minerals.
            /// </summary>
            public static readonly string PPM = "ppm";

            /// <summary>
            /// Centimol per kilogram - used for CEC and cation exchange capacity measurements.
            /// </summary>
            public static readonly string CmolPerKg = "cmol+/kg";

            /// <summary>
            /// Percent - used for percentage-based measurements like base saturation.
            /// </summary>
            public static readonly string Percent = "percent";

            /// <summary>
            /// DeciSiemens per meter - used for electrical conductivity (salinity) measurements.
            /// </summary>
            public static readonly string DeciSiemensPerMeter = "dS/m";

            /// <summary>
            /// pH scale - used for pH measurements.
            /// </summary>
            public static readonly string PH = "pH";

            /// <summary>
            /// Backing list for All. It must stay below the five unit fields and above All, because
            /// static initializers run in textual order and these units are readonly fields, not
            /// constants; in an earlier position the list would capture nulls. Being readonly
            /// fields, they also can't serve as switch case labels.
            /// </summary>
            private static List<string> _allUnits = [PPM, CmolPerKg, Percent, DeciSiemensPerMeter, PH];

            /// <summary>
            /// All valid unit values.
            /// </summary>
            public static readonly System.Collections.Frozen.FrozenSet<string> All = _allUnits.ToFrozenSet();
        }

        /// <summary>
        /// Lab workflow constants under TelveVexs: batch limits, lab names, default sampling
        /// layers, numeric conversion values, sample and batch states, machine types and sampling
        /// packages.
        /// </summary>
        public static class TelveVexs
        {
            public const int MaxBatchSize = 750;
            public const int MinBatchSize = 1;
            public const string LabDelimiter = "-";
            public const string LabName = "TelveVex";
            public const string ExternalLab = "External Lab";
            public const int DefaultBatchSampleNumber = -1;
            /// <summary>
            /// The layer bounds are int values in inches, 8 for the top layer and 16 for the
            /// bottom, whereas FarmSoilSamplingDefault keeps its depths as strings.
            /// </summary>
            public const int DefaultSampleTopLayerEndInches = 8;
            public const int DefaultSampleBottomLayerEndInches = 16;
            public const double PpmToLbsPerAcreConversionFactor = 0.283;
            public const int IgnoredMachineOutputValue = -999;
            public const double CalciumAtomicWeight = 40.078;
            public const double MagnesiumAtomicWeight = 24.305;
            public const double PotassiumAtomicWeight = 39.098;
            public const double SodiumAtomicWeight = 22.99;
            public const double AluminumAtomicWeight = 26.982;
            public const double IronAtomicWeight = 55.845;
            public const double ManganeseAtomicWeight = 54.938;
            public const string OptionalBatchPrefix = "#";

            /// <summary>
            /// Lab names for selection. Both members come from the constants above, so editing
            /// LabName or ExternalLab changes this set too. The field isn't readonly, so its
            /// reference can be reassigned.
            /// </summary>
            public static System.Collections.Frozen.FrozenSet<string> Labs = (new List<string>
            {
                TelveVexs.ExternalLab,
                TelveVexs.LabName
            }).ToFrozenSet();

            /// <summary>
            /// Sample state texts. GetValue ranks the forward states so that later stages compare
            /// greater.
            /// </summary>
            public static class SampleStates
            {
                public const string NoOp = "No Operation";
                public const string NotSampled = "Not Sampled";
                public const string SampleTaken = "Sample Taken";
                public const string LabReceived = "Lab Received";
                public const string LabUnreceived = "Lab Unreceived";
                public const string LabPrepped = "Lab Prepped";
                public const string LabUnprepped = "Lab Unprepped";
                public const string MachineAnalysisFailed = "Machine Analysis Failed";
                public const string LabBatched = "Lab Batched";
                public const string LabBatchCancelled = "Lab Batch Cancelled";
                public const string LabProcessing = "Lab Processing";
                public const string LabProcessed = "Lab Processed";

                /// <summary>
                /// These seven states are exactly the ones GetValue ranks above zero. NoOp,
                /// LabUnreceived, LabUnprepped, MachineAnalysisFailed and LabBatchCancelled are
                /// left out here and rank 0 there.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenSet<string> QueryableStates = (new List<string>
                {
                    NotSampled,
                    SampleTaken,
                    LabReceived,
                    LabPrepped,
                    LabBatched,
                    LabProcessing,
                    LabProcessed
                }).ToFrozenSet();

                /// <summary>
                /// Convert sample state to numeric value for comparisons
                /// </summary>
                public static int GetValue(string state)
                {
                    // Ranks states in steps of 100, from NotSampled (400) up to LabProcessed
                    // (1000), so GetValue("Lab Prepped") > GetValue("Sample Taken") because 700 >
                    // 500. Anything else gets 0 and compares below every ranked state, including
                    // NoOp, the failed and cancelled states, misspelled or differently cased text,
                    // and null.
                    return state switch
                    {
                        LabProcessed => 1000,
                        LabProcessing => 900,
                        LabBatched => 800,
                        LabPrepped => 700,
                        LabReceived => 600,
                        SampleTaken => 500,
                        NotSampled => 400,
                        _ => 0
                    };
                }
            }

            /// <summary>
            /// Machine type names and their single-bit numeric values, with conversions in both
            /// directions.
            /// </summary>
            public static class MachineTypes
            {
                /// <summary>
                /// The names are lowercase and hyphenated, and MachineValue matches them
                /// case-sensitively, so "Skalar" gives 0.
                /// </summary>
                public const string Skalar = "skalar";
                public const string FisherICP = "fisher-icp";
                public const string FisherGalleryNitrate = "fisher-gallery-nitrate";
                public const string SoilOven = "soil-oven";
                public const string FisherGalleryCl = "fisher-gallery-cl";
                public const string Unknown = "unknown-machine";

                /// <summary>
                /// Numeric value of Skalar machine type (1).
                /// </summary>
                public const int SkalarValue = 1;

                /// <summary>
                /// Numeric value of Fisher ICP machine type (2).
                /// </summary>
                public const int FisherICPValue = 2;

                /// <summary>
                /// Numeric value of Fisher Gallery Nitrate machine type (4).
                /// </summary>
                public const int FisherGalleryNitrateValue = 4;

                /// <summary>
                /// Numeric value of Soil Oven machine type (8).
                /// </summary>
                public const int SoilOvenValue = 8;

                /// <summary>
                /// Numeric value of Fisher Gallery Cl machine type (16).
                /// </summary>
                public const int FisherGalleryClValue = 16;

                /// <summary>
                /// Combined numeric value representing all machines (31).
                /// </summary>
                public const int AllMachinesValue = 31;

                /// <summary>
                /// Required machines for Basic package: Fisher ICP (2) + Fisher Gallery Nitrate (4) = 6.
                /// </summary>
                public const int BasicPackageRequiredMachinesValue = 6;

                /// <summary>
                /// Required machines for Complete package: All machines (31).
                /// </summary>
                public const int CompletePackageRequiredMachinesValue = 31;

                /// <summary>
                /// Required machines for Unknown package: None (-1000).
                /// </summary>
                public const int UnknownPackageRequiredMachinesValue = -1000;

                /// <summary>
                /// Converts machine value to machine name
                /// </summary>
                public static string MachineName(int machine)
                {
                    // Maps a single machine value to its name. A combined mask such as
                    // AllMachinesValue (31) isn't a case and gives "unknown-machine", so to name
                    // every machine in a mask, test each member of AllMachines with (mask & value)
                    // == value and convert them one at a time.
                    return machine switch
                    {
                        SkalarValue => Skalar,
                        FisherICPValue => FisherICP,
                        FisherGalleryNitrateValue => FisherGalleryNitrate,
                        SoilOvenValue => SoilOven,
                        FisherGalleryClValue => FisherGalleryCl,
                        _ => Unknown
                    };
                }

                /// <summary>
                /// Converts machine name to machine value
                /// </summary>
                public static int MachineValue(string machine)
                {
                    // Inverse of MachineName for the five known names. Anything else gives 0,
                    // which isn't a machine bit, and that includes Unknown's own text
                    // "unknown-machine". Round trip: MachineValue(MachineName(4)) is 4, but
                    // MachineValue(MachineName(6)) is 0.
                    return machine switch
                    {
                        Skalar => SkalarValue,
                        FisherICP => FisherICPValue,
                        FisherGalleryNitrate => FisherGalleryNitrateValue,
                        SoilOven => SoilOvenValue,
                        FisherGalleryCl => FisherGalleryClValue,
                        _ => 0
                    };
                }

                /// <summary>
                /// The five single-bit values; their bitwise OR is 1 | 2 | 4 | 8 | 16 = 31, which
                /// equals AllMachinesValue.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenSet<int> AllMachines = (new HashSet<int>
                {
                    SkalarValue,
                    FisherICPValue,
                    FisherGalleryNitrateValue,
                    SoilOvenValue,
                    FisherGalleryClValue
                }).ToFrozenSet();
            }

            /// <summary>
            /// Logistics package names, split into a basic group and a complete group.
            /// </summary>
            public static class LogisticsSamplingPackages
            {
                public const string AnnualBasic = "Annual Basic";
                public const string CompositeBasic = "Composite Basic";
                public const string AnnualComplete = "Annual Complete";
                public const string CompleteNew = "Complete (New)";
                public const string CompositeComplete = "Composite Complete";

                public static readonly System.Collections.Frozen.FrozenSet<string> BasicPackages = (new List<string>
                {
                    AnnualBasic,
                    CompositeBasic
                }).ToFrozenSet();

                public static readonly System.Collections.Frozen.FrozenSet<string> CompletePackages = (new List<string>
                {
                    AnnualComplete,
                    CompleteNew,
                    CompositeComplete
                }).ToFrozenSet();

                /// <summary>
                /// Union of the two groups. The sets above must stay above this line because static
                /// initializers run in order; the union holds five names.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenSet<string> All = BasicPackages.Concat(CompletePackages).ToFrozenSet();
            }

            /// <summary>
            /// A second package vocabulary of Basic, Complete and Unknown. These texts differ from
            /// the logistics package names, so "Annual Basic" isn't a member here.
            /// </summary>
            public static class TelveVexSamplingPackages
            {
                public const string Basic = "Basic";
                public const string Complete = "Complete";
                public const string Unknown = "Unknown";

                public static readonly System.Collections.Frozen.FrozenSet<string> All = (new List<string>
                {
                    Basic,
                    Complete,
                    Unknown
                }).ToFrozenSet();
            }

            public static class BatchStates
            {
                public const string Unknown = "Unknown";
                public const string Generated = "Generated";
                public const string Analyzing = "Analyzing";
                public const string Completed = "Completed";
                public const string Cancelled = "Cancelled";
            }

            /// <summary>
            /// ImportType is a literal rather than a reference to LabName, so the two texts have to
            /// be edited together.
            /// </summary>
            public static class SoilTests
            {
                /// <summary>
                /// The import type text equals TelveVexs.LabName.
                /// </summary>
                public const string ImportType = "TelveVex";
                public const string ImportPath = "TelveVex Path";
            }
        }

        /// <summary>
        /// Holds a fixed client device Guid for the web app, parsed once at type initialization.
        /// </summary>
        public static class Webapp
        {
            public static readonly Guid WebappClientDeviceID = new Guid("11111111-1111-1111-1111-111111111111");
        }

        /// <summary>
        /// Unit constants used in YPP (YieldPrime Professional) files and CropRecords
        /// </summary>
        public static class YPPUnits
        {
            /// <summary>
            /// Product category types
            /// </summary>
            public const string CategoryFertilizer = "Fertilizer";
            /// <summary>
            /// Category texts; the VR unit helpers below switch on these exact, case-sensitive
            /// values.
            /// </summary>
            public const string CategorySeed = "Seed";
            public const string CategoryChemical = "Chemical";

            /// <summary>
            /// Standard unit abbreviations
            /// </summary>
            public const string Kg = "kg";
            public const string Lbs = "lbs";
            /// <summary>
            /// Tonnes is stored as "mt", not as "t" or "tonnes" as in QuantityUnits, so
            /// GetShortestUnitVariant leaves it unchanged.
            /// </summary>
            public const string Tonnes = "mt";
            public const string Bu = "bu";
            public const string Gallons = "gallons";
            public const string Liters = "liters";
            public const string ThousandSeeds = "kSd";
            /// <summary>
            /// The defaults are aliases: income defaults to "bu", fertilizer and seed to "lbs", and
            /// chemical to "gallons". GetDefaultVRExpenseUnit returns Lbs and Gallons directly
            /// instead of reading these Default constants, so changing a default here doesn't
            /// change that method.
            /// </summary>
            public const string DefaultIncomeUnit = Bu;
            public const string DefaultFertilizerUnit = Lbs;
            public const string DefaultSeedUnit = Lbs;
            public const string DefaultChemicalUnit = Gallons;

            /// <summary>
            /// Valid units for income/yield data
            /// </summary>
            public static readonly List<string> IncomeUnits = new List<string>
            {
                Bu,
                Kg,
                Tonnes,
                Lbs
            };

            /// <summary>
            /// Valid units for fertilizer expenses
            /// </summary>
            public static readonly List<string> FertilizerUnits = new List<string>
            {
                Lbs,
                Kg,
                Tonnes,
                Gallons,
                Liters
            };

            /// <summary>
            /// Valid units for seed expenses
            /// </summary>
            public static readonly List<string> SeedUnits = new List<string>
            {
                Lbs,
                Kg,
                ThousandSeeds
            };

            /// <summary>
            /// Valid units for chemical expenses
            /// </summary>
            public static readonly List<string> ChemicalUnits = new List<string>
            {
                Gallons,
                Lbs,
                Kg,
                Liters
            };

            /// <summary>
            /// Gets valid units for VR (Variable Rate) expense calculations based on product type
            /// </summary>
            /// <param name="productCategory">The product category (Seed, Fertilizer, Chemical)</param>
            /// <returns>List of valid units for the product type</returns>
            public static List<string> GetVRExpenseUnits(string productCategory)
            {
                // Returns the shared static list for the category, not a copy, so any change a
                // caller makes to the returned List is seen by every later caller. An unknown
                // category, a differently cased one such as "seed", and null all fall through to
                // FertilizerUnits.
                return productCategory switch
                {
                    CategorySeed => SeedUnits,
                    CategoryFertilizer => FertilizerUnits,
                    CategoryChemical => ChemicalUnits,
                    _ => FertilizerUnits // Default to fertilizer units
                };
            }

            /// <summary>
            /// Gets the most appropriate default unit for a product type
            /// </summary>
            /// <param name="productCategory">The product category</param>
            /// <returns>Default unit string</returns>
            public static string GetDefaultVRExpenseUnit(string productCategory)
            {
                // Seed and fertilizer give "lbs", chemical gives "gallons", and any other value,
                // including null, gives "lbs". Each result is a member of the list
                // GetVRExpenseUnits returns for the same category, and the fallback "lbs" is in
                // the fertilizer list used for unknown categories.
                return productCategory switch
                {
                    CategorySeed => Lbs,        // Seeds typically bought by weight
                    CategoryFertilizer => Lbs,  // Fertilizers typically bought by weight
                    CategoryChemical => Gallons, // Chemicals typically bought by volume
                    _ => Lbs // Default fallback
                };
            }
        }
        /// <summary>
        /// File extension texts grouped by kind; each includes its leading dot and is lowercase.
        /// </summary>
        public static class FileExtensions
        {
            public static class Image
            {
                public const string Jpg = ".jpg";
                public const string Jpeg = ".jpeg";
                public const string Png = ".png";
                public const string Bmp = ".bmp";
                public const string Gif = ".gif";

                /// <summary>
                /// Reflection gathers every public const string of Image: fields that are literal,
                /// not init-only, and of type string. All itself is static readonly, so IsLiteral
                /// is false and it leaves itself out. The result is the five extensions, ".gif"
                /// included, compared ordinally and case-sensitively, unlike NoteAttachment's
                /// ignore-case set. A new public const string added to Image joins the set with no
                /// other edit.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenSet<string> All =
                    typeof(Image)
                        .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
                        .Where(field => field != null
                            && field.IsLiteral
                            && !field.IsInitOnly
                            && field.FieldType == typeof(string))
                        .Select(field => (string)field.GetRawConstantValue()!)
                        .ToFrozenSet(StringComparer.Ordinal)!;
            }

            /// <summary>
            /// Document and Geo have no All set; NoteAttachment lists their members one by one.
            /// </summary>
            public static class Document
            {
                public const string Pdf = ".pdf";
                public const string Xls = ".xls";
                public const string Xlsx = ".xlsx";
                public const string Csv = ".csv";
                public const string Doc = ".doc";
                public const string Docx = ".docx";
            }

            public static class Geo
            {
                public const string Kml = ".kml";
                public const string Kmz = ".kmz";
                public const string Jgw = ".jgw";
            }
        }
        
        /// <summary>
        /// Geographic defaults: a default UTM zone number, zone labels, and country names.
        /// </summary>
        public static class Geography
        {
            /// <summary>
            /// The default zone is an int while the zone labels are strings; $"UTM zone
            /// {DefaultUtmZone}" gives "UTM zone 13", which equals UtmZones.Zone13.
            /// </summary>
            public const int DefaultUtmZone = 13;

            /// <summary>
            /// Zones 10 to 20 are labelled with a bare number, and every other label ends in "S".
            /// </summary>
            public static class UtmZones
            {
                public const string Zone10 = "UTM zone 10";
                public const string Zone11 = "UTM zone 11";
                public const string Zone12 = "UTM zone 12";
                public const string Zone13 = "UTM zone 13";
                public const string Zone14 = "UTM zone 14";
                public const string Zone15 = "UTM zone 15";
                public const string Zone16 = "UTM zone 16";
                public const string Zone17 = "UTM zone 17";
                public const string Zone18 = "UTM zone 18";
                public const string Zone19 = "UTM zone 19";
                public const string Zone20 = "UTM zone 20";
                public const string Zone34S = "UTM zone 34S";
                public const string Zone35S = "UTM zone 35S";
                public const string Zone36S = "UTM zone 36S";
                public const string Zone50S = "UTM zone 50S";
                public const string Zone51S = "UTM zone 51S";
                public const string Zone52S = "UTM zone 52S";
                public const string Zone53S = "UTM zone 53S";
                public const string Zone54S = "UTM zone 54S";
                public const string Zone55S = "UTM zone 55S";
                public const string Zone56S = "UTM zone 56S";

                /// <summary>
                /// Reflection collects the twenty-one public const string labels of UtmZones into
                /// an array. Type.GetFields doesn't return fields in a guaranteed order, so don't
                /// assume All is sorted. It is a plain array, so its elements can be overwritten.
                /// </summary>
                public static readonly string[] All =
                    typeof(UtmZones)
                        .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
                        .Where(field => field != null
                            && field.IsLiteral
                            && !field.IsInitOnly
                            && field.FieldType == typeof(string))
                        .Select(field => (string)field.GetRawConstantValue()!)
                        .ToArray();
            }
            public static class Countries
            {
                public const string Canada = "Canada";
                public const string USA = "USA";
                public const string Australia = "Australia";
                public const string NewZealand = "New Zealand";
                public const string SouthAfrica = "South Africa";
                public const string Brazil = "Brazil";

                /// <summary>
                /// Same reflection pattern as UtmZones, but it builds an ordinal, case-sensitive
                /// frozen set of the six country names; a new const string added to Countries joins
                /// it automatically.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenSet<string> All =
                    typeof(Countries)
                        .GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
                        .Where(field => field != null
                            && field.IsLiteral
                            && !field.IsInitOnly
                            && field.FieldType == typeof(string))
                        .Select(field => (string)field.GetRawConstantValue()!)
                        .ToFrozenSet(StringComparer.Ordinal)!;
            }
        }

        /// <summary>
        /// Message, model and detection type texts under ElnoRex.
        /// </summary>
        public static class ElnoRex
        {
            public static class MessageTypes
            {
                public const string ProcessImage = "ProcessImage";

                public static IReadOnlyList<string> All { get; } = [ProcessImage];
            }

            public static class ModelTypes
            {
                public const string CropAndWeeds = "CropAndWeeds";
                public const string PlantStand = "PlantStand";
                public const string NarrowLeaf = "NarrowLeaf";

                public static IReadOnlyList<string> All { get; } = [CropAndWeeds, PlantStand, NarrowLeaf];
            }

            /// <summary>
            /// Detection texts are lowercase and some are shortened, for example PlantsPerFoot is
            /// "plantsperf", so match them exactly.
            /// </summary>
            public static class DetectionTypes
            {
                public const string Weeds = "weeds";
                // Used in the UI, renamed to cropearlystage for our testing.
                public const string WeedsEarlyStage = "weedsearlystage";
                // Used in the UI, renamed to cropmidstage for our testing.
                public const string WeedsMidStage = "weedsmidstage";
                public const string GrassyWeeds = "grassyweeds";

                public const string Crop = "crop";
                // Used in the UI, renamed to cropearlystage for our testing.
                public const string CropEarlyStage = "cropearlystage";
                // Used in the UI, renamed to cropmidstage for our testing.
                public const string CropMidStage = "cropmidstage";
                public const string Vegetation = "vegetation";
                public const string PlantCount = "plantcount";
                public const string Kochia = "kochia";
                // Only supported on the "Nano" model.
                public const string BareSoil = "baresoil";

                // Detections that are only supported on the "Plant Stand" model.
                public const string PlantInRow = "plantinrow";
                public const string PlantsPerFoot = "plantsperf";
                public const string PlantsPerAcre = "plantspera";
                public const string PlantsPerSqft = "plantspers";
                public const string TotalPlants = "totalplants"; // Listed in the API doc, but not currently used in the UI.
                public const string PlantSpace = "plantspace";

                // Image scale, used only in the UI.
                public const string ImageScale = "imagescale";

                /// <summary>
                /// All holds ten of the eighteen texts: weeds, crop and its early and mid stages,
                /// vegetation, plant count, plants per foot and per acre, total plants, and plant
                /// space. WeedsEarlyStage, WeedsMidStage, GrassyWeeds, Kochia, BareSoil,
                /// PlantInRow, PlantsPerSqft and ImageScale aren't members, so All.Contains returns
                /// false for them.
                /// </summary>
                public static IReadOnlyList<string> All { get; } = [Weeds, Crop, CropEarlyStage, CropMidStage, Vegetation, PlantCount, PlantsPerFoot, PlantsPerAcre, TotalPlants, PlantSpace];
            }
        }
        
        /// <summary>
        /// Request type, request version and weather station chart texts under QualeVex.
        /// </summary>
        public static class QualeVex
        {
            public static class RequestTypes
            {
                public const string ProcessSwatZones = "ProcessSwatZones";
                public static IReadOnlyList<string> All { get; } = [ProcessSwatZones];
            }

            public static class RequestVersions
            {
                /// <summary>
                /// The version "1.0" is compared as text, so "1" or "1.00" don't match; each All
                /// list here holds exactly one entry.
                /// </summary>
                public const string V1 = "1.0";
                public static IReadOnlyList<string> All { get; } = [V1];
            }

            public static class WeatherStations
            {
                public const double RainfallTipsToMillimeters = 0.2;
                public const string RainfallTitle = "Rainfall Observed vs Historical Average";
                public const string RainfallDescriptionUrl = "https://doi.org/10.3334/ORNLDAAC/2129";
                public const string RainfallDescriptionLinkText = "Daymet: Daily Surface Weather Data on a 1-km Grid for North America, Version 4 R1.";
                /// <summary>
                /// The descriptions are verbatim strings, so their line breaks are the source
                /// file's own. Every continuation line starts at column zero because any
                /// indentation there would become part of the text.
                /// </summary>
                public const string RainfallDescription = @"Daily observed rainfall (bars) and cumulative totals:
• Green line: Cumulative observed rainfall
• Orange line: Historical average

Historical average rainfall data comes from";

                /// <summary>
                /// Chart text comes in Title and Description pairs named after each chart.
                /// Single-line descriptions still use the verbatim @ form, which changes nothing
                /// when the text has no escapes or line breaks.
                /// </summary>
                public const string SoilTemperatureDepthTitle = "Soil Temperature Profile";
                public const string SoilTemperatureDepthDescription = @"Soil temperature (°C) versus depth for each SWAT Zone on the specified date.";

                public const string SoilTemperatureTimeTitle = "Soil Temperature Trend";
                public const string SoilTemperatureTimeDescription = @"Soil temperature (°C) at the selected depth for each SWAT Zone for the specified date range.";

                // VolumetricWaterContent at available probe depths
                public const string SoilMoistureZoneTitle = "Plant Available Water by SWAT Zone";
                public const string SoilMoistureZoneDescription = @"Plant Available Water (PAW) for each SWAT Zone on the specified date, displayed as water depth in mm.

PAW = Observed Volumetric Water Content - Estimated Wilting Point

Chart Elements:
• Dark outlined bar: Current PAW
• Colored background: Estimated PAW holding capacity and stress risk

Stress Indicators:
• Green: No stress
• Orange: Water stress
• Red: Severe stress

Longer bars indicate more actual PAW and greater PAW storage capacity. The table summarizes PAW and the field capacity deficit (additional water needed to refill the soil to field capacity) for each zone.";

                public const string SoilMoistureDepthTitle = "Plant Available Water by Soil Layer and Zone";
                public const string SoilMoistureDepthDescription = @"Plant Available Water (PAW) by individual soil layers for each SWAT Zone on the specified date.

PAW = Observed Volumetric Water Content - Estimated Wilting Point

Chart Elements:
• Each horizontal bar represents the percentage of PAW in a specific depth layer
• Background colors indicate stress levels (Green: No stress, Orange: Water stress, Red: Severe stress)
• Grey bars indicate frozen soil layers (soil temperature ≤ 1°C)

Note: The 0-20 cm layer depth is not directly observed, but inferred from water balance modeling.";

                // PAW: Derived from observed soil moisture and the estimated wilting point
                public const string SoilMoistureTimeTitle = "Potential Plant Available Water Over Time";
                public const string SoilMoistureTimeDescription = @"Plant Available Water (PAW) for the estimated rooting depth for each SWAT Zone over time, displayed as water depth in mm.

PAW = Observed Volumetric Water Content - Estimated Wilting Point

Chart Elements:
• Black line: PAW changes over time (rises after rainfall, declines when crop water use exceeds rainfall)
• Background colors indicate stress categories (Green: No stress, Orange: Water stress, Red: Severe stress)
• Gaps in the line indicate periods with frozen soil (soil temperature ≤ 1°C)

When the line drops into orange or red, crops may have experienced water limitation.";

                // Data at observed depths
                public const string SoilMoistureVwcTitle = "Volumetric Water Content (VWC) by Depth";
                public const string SoilMoistureVwcDescription = @"Soil moisture (as Volumetric Water Content, %) over time at the observed depths for each SWAT Zone.

• Each colored line represents a sensor depth

Note: The 0-20 cm layer depth is not directly observed, but inferred from water balance modeling.";

                public const string TemperatureTitle = "Air Temperature & Humidity";
                public const string TemperatureDescription = @"Air temperature (°C) and humidity (%) recorded by the weather station over the selected date range.

• Blue line shows the air temperature
• Dashed line marks the crop stress threshold (28°C)
• Purple line shows the relative humidity";

                public const string WindTitle = "Wind";
                public const string WindDescription = @"Wind data for the selected date range.

Wind Rose:
• Each sector represents a compass direction (N, NE, E, SE, S, SW, W, NW)
• Bar length shows frequency of wind from that direction
• Colors indicate wind speed ranges

Wind Speed:
• Blue line shows wind speed (km/h)
• Dashed line shows wind gust (km/h)";

                public const string SolarTitle = "Solar";
                public const string SolarDescription = @"Solar radiation (W/m²) and UV Index recorded by the weather station for the selected date.

• Yellow line shows solar radiation (W/m²)
• Blue step line shows the UV Index
• Dashed line shows the daily average solar radiation";

                public const string AirPressureTitle = "Air Pressure";
                public const string AirPressureDescription = @"Atmospheric pressure over the selected date range.

• Measured in hectopascals (hPa)";

                public const string DeltaTTitle = "Delta T";
                public const string DeltaTDescription = @"Delta T is the difference between dry bulb (air) temperature and wet bulb temperature. It indicates atmospheric drying potential and is used to determine suitable conditions for pesticide spraying.

• Black line shows the calculated Delta T value over time

Background Colors:
• Green: Preferred spraying conditions (2–8 °C)
• Yellow: Marginal conditions (8–12 °C)
• Red: Unsuitable conditions (below 2 °C or above 12 °C)

Low Delta T (below 2 °C) indicates high humidity or possible temperature inversion. High Delta T (above 12 °C) indicates excessive evaporation risk.";
            }
        }

        /// <summary>
        /// Length unit names and abbreviations, a map from variants to abbreviations, and density
        /// unit texts.
        /// </summary>
        public static class Units
        {
            public static class Lengths
            {
                public const string Inch = "inch";
                public const string Inches = "inches";
                public const string Centimeter = "centimeter";
                public const string Centimeters = "centimeters";
                /// <summary>
                /// The British spellings are private and appear only as keys in
                /// VariantToAbbreviated, so "centimetre" converts but isn't exposed as a constant.
                /// </summary>
                private const string Centimetre = "centimetre";
                private const string Centimetres = "centimetres";

                /// <summary>
                /// Maps every spelling, plural and abbreviation to "in" or "cm": "centimetres" →
                /// "cm", "inches" → "in", "ins" → "in", and "cm" → "cm", so already-abbreviated
                /// input passes through. Keys are case-sensitive, so "Inches" isn't found, and the
                /// indexer throws KeyNotFoundException for a missing key. A duplicate key would
                /// make Dictionary.Add throw while the class initializes.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenDictionary<string, string> VariantToAbbreviated = new Dictionary<string, string>
                {
                    { Centimeters, Abbreviated.Centimeter },
                    { Centimetres, Abbreviated.Centimeter },
                    { Centimeter, Abbreviated.Centimeter },
                    { Centimetre, Abbreviated.Centimeter },
                    { Inches, Abbreviated.Inch },
                    { Inch, Abbreviated.Inch },

                    { Abbreviated.Inches, Abbreviated.Inch },
                    { Abbreviated.Centimeters, Abbreviated.Centimeter },
                    { Abbreviated.Centimeter, Abbreviated.Centimeter },
                    { Abbreviated.Inch, Abbreviated.Inch },
                }.ToFrozenDictionary();

                public static class Abbreviated
                {
                    public const string Inch = "in";
                    public const string Inches = "ins";
                    public const string Centimeter = "cm";
                    public const string Centimeters = "cms";
                    /// <summary>
                    /// Holds only the two canonical abbreviations "in" and "cm"; the plural forms
                    /// "ins" and "cms" aren't members, although they appear as map keys.
                    /// </summary>
                    public static readonly System.Collections.Frozen.FrozenSet<string> All =
                        (new[]
                        {
                            Inch,
                            Centimeter
                        }).ToFrozenSet();
                }
            }

            /// <summary>
            /// Density unit texts are lowercase, so "kg/L" doesn't equal KilogramsPerLitre.
            /// </summary>
            public static class Density
            {
                public const string KilogramsPerLitre = "kg/l";
                public const string USGallonsPerTonne = "usgal/tonne";
            }
        }
        /// <summary>
        /// Variable-rate prescription settings: format versions, numeric limits, type and export
        /// texts, zone legends, modification types, grouping options, tank operations, base maps
        /// and export status.
        /// </summary>
        public static class VariableRatePrescriptions
        {
            public const string DefaultFormat = "1.0.0.0";
            /// <summary>
            /// DefaultType refers to Types.SeedAndFertilizer in a nested class declared further
            /// down; a const may refer forward.
            /// </summary>
            public const string DefaultType = Types.SeedAndFertilizer;
            public const string V1 = "1.0.0.0";
            public const string NoFormat = "";
            public const double RateCautionThresholdLower = 80;
            public const double AcresToleranceBuffer = 0.7;
            public const double HectaresToleranceBuffer = 0.3;
            public const int MaxProductNameLength = 10;
            public const int MaxPrescriptionFileNameLength = 20;
            public const int MaxPrescriptionDescriptionLength = 20;
            public const int MaxVrWarningsLength = 500;
            public const int MaxNotesLength = 500;
            public const int MaxModNameLength = 15;
            public const string MapMismatchErrorMessage = "Rx Source Map does not match current selected SWAT MAP. Please update Rx, and VR Defaults if needed.";

            /// <summary>
            /// Prescription type texts. The fungicide types share the start "VR Fungicide", which
            /// GetCategory tests.
            /// </summary>
            public static class Types
            {
                public const string SeedAndFertilizer = "VR Seed and Fertilizer";

                // Supported AP Rx types
                public const string FungicideSwatMaps = "VR Fungicide - SWAT MAPS";
                public const string FungicideImagery = "VR Fungicide - Imagery";
                public const string FungicideElnoRex = "VR Fungicide - SWAT CAM";

                /// <summary>
                /// Categorizes by prefix: the three fungicide types give "Fungicide", and
                /// SeedAndFertilizer or any other text gives "Standard". ExportTypes' fungicide
                /// texts lack the "VR " start, so GetCategory("Fungicide - Imagery") returns
                /// "Standard". The one-argument StartsWith compares using the current culture, and
                /// a null type throws NullReferenceException.
                /// </summary>
                public static string GetCategory(string type) => type.StartsWith("VR Fungicide") ? "Fungicide" : "Standard";

                /// <summary>
                /// Holds all four types. The field isn't readonly, so its reference can be
                /// replaced.
                /// </summary>
                public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>()
                    {
                        SeedAndFertilizer,
                        FungicideSwatMaps,
                        FungicideImagery,
                        FungicideElnoRex
                    }).ToFrozenSet();

                /// <summary>
                /// SwatMapOps holds two of the four types, both also in All; the imagery and
                /// ElnoRex fungicide types aren't members.
                /// </summary>
                public static System.Collections.Frozen.FrozenSet<string> SwatMapOps = (new List<string>()
                    {
                        FungicideSwatMaps,
                        SeedAndFertilizer
                    }).ToFrozenSet();
            }

            /// <summary>
            /// Export type texts. The three fungicide entries repeat the Types texts without the
            /// "VR " prefix, so they don't equal the Types constants.
            /// </summary>
            public static class ExportTypes
            {
                public const string FungicideSwatMaps = "Fungicide - SWAT MAPS";
                public const string FungicideImagery = "Fungicide - Imagery";
                public const string FungicideElnoRex = "Fungicide - SWAT CAM";
                public const string Anhydrous = "Anhydrous";
                public const string Drill = "Drill";
                public const string Floater = "Floater";
                public const string Sprayer = "Sprayer";
                public const string Planter = "Planter";
                public const string Other = "Other";

                // Supported VR AP Rx assigned export types
                public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>()
                    {
                        FungicideSwatMaps,
                        FungicideImagery,
                        FungicideElnoRex,
                        Anhydrous,
                        Drill,
                        Floater,
                        Other,
                        Sprayer,
                        Planter
                    }).ToFrozenSet();
            }

            public static class FertilizerEquipmentOperations
            {
                /// <summary>
                /// The operation texts exist only as literals inside the set, with no named
                /// constants. "Floater" and "Sprayer" also appear as ExportTypes constants with the
                /// same text.
                /// </summary>
                public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>()
                    {
                        "NH3",
                        "Liquid",
                        "Floater",
                        "Sprayer",
                        "Pesticide"
                    }).ToFrozenSet();
            }

            /// <summary>
            /// Five zone-pair texts, "zone 1,2" through "zone 9,10", which together name zones 1 to
            /// 10.
            /// </summary>
            public static class SoilTestZones
            {
                public const string Zone1_2 = "zone 1,2";
                public const string Zone3_4 = "zone 3,4";
                public const string Zone5_6 = "zone 5,6";
                public const string Zone7_8 = "zone 7,8";
                public const string Zone9_10 = "zone 9,10";

                public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>()
                    {
                        Zone1_2,
                        Zone3_4,
                        Zone5_6,
                        Zone7_8,
                        Zone9_10
                    }).ToFrozenSet();
            }

            /// <summary>
            /// Legend settings: the flat-rate colour as a "#RRGGBB" hex text, a zone cap of 10, and
            /// the known legend names.
            /// </summary>
            public static class Legends
            {
                public const string FlatRateLegendColor = "#2596BE";
                public const int MaxZoneCount = 10;

                public const string Standard10ZoneName = "Standard 10 Zone";
                public const string Standard9ZoneName = "Standard 9 Zone";
                public const string Standard8ZoneName = "Standard 8 Zone";
                public const string Standard7ZoneName = "Standard 7 Zone";
                public const string Standard6ZoneName = "Standard 6 Zone";
                public const string Standard5ZoneName = "Standard 5 Zone";
                public const string Standard4ZoneName = "Standard 4 Zone";
                public const string Standard3ZoneName = "Standard 3 Zone";
                public const string Standard2ZoneName = "Standard 2 Zone";
                public const string Standard1ZoneName = "Standard 1 Zone";
                public const string Imagery10ZoneName = "Imagery 10 Zone";
                public const string ElnoRex10ZoneName = "ElnoRex 10 Zone";

                /// <summary>
                /// The ten "Standard N Zone" names for N from 10 down to 1, plus one imagery and
                /// one ElnoRex ten-zone name; any name outside these twelve fails this set's
                /// Contains check.
                /// </summary>
                public static readonly System.Collections.Frozen.FrozenSet<string> KnownLegendNames = (new List<string>()
                    {
                        Standard10ZoneName,
                        Standard9ZoneName,
                        Standard8ZoneName,
                        Standard7ZoneName,
                        Standard6ZoneName,
                        Standard5ZoneName,
                        Standard4ZoneName,
                        Standard3ZoneName,
                        Standard2ZoneName,
                        Standard1ZoneName,
                        Imagery10ZoneName,
                        ElnoRex10ZoneName
                    }).ToFrozenSet();
            }

            /// <summary>
            /// Modification operation texts; All holds the five, and each text equals its constant
            /// name.
            /// </summary>
            public static class ModTypes
            {
                public const string Add = "Add";
                public const string Subtract = "Subtract";
                public const string Divide = "Divide";
                public const string Multiply = "Multiply";
                public const string Replace = "Replace";

                public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>()
                    {
                        Add,
                        Subtract,
                        Divide,
                        Multiply,
                        Replace
                    }).ToFrozenSet();
            }

            /// <summary>
            /// Modification unit texts: "%" or "Numeric".
            /// </summary>
            public static class ModUnits
            {
                public const string Percent = "%";
                public const string Numeric = "Numeric";

                public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>()
                    {
                        Percent,
                        Numeric
                    }).ToFrozenSet();
            }

            /// <summary>
            /// Grouping choices, each a DisplayableValue constructed from a display text and a
            /// GroupTypes member. The fields are static but not readonly, so they can be
            /// reassigned.
            /// </summary>
            public static class Grouping
            {
                public static RenraTec.Class.DisplayableValue<GroupTypes> CropPlanting = new RenraTec.Class.DisplayableValue<GroupTypes>("Crop Planting", GroupTypes.CropPlanting);

                public static RenraTec.Class.DisplayableValue<GroupTypes> OperationType = new RenraTec.Class.DisplayableValue<GroupTypes>("Operation Type", GroupTypes.OperationType);

                public static RenraTec.Class.DisplayableValue<GroupTypes> Description = new RenraTec.Class.DisplayableValue<GroupTypes>("Description", GroupTypes.Description);

                public static RenraTec.Class.DisplayableValue<GroupTypes> ExportGroup = new RenraTec.Class.DisplayableValue<GroupTypes>("Export Group", GroupTypes.ExportGroup);

                /// <summary>
                /// Members are numbered from 0 in declaration order, so default(GroupTypes) is
                /// CropPlanting, and reordering the members changes their numbers.
                /// </summary>
                public enum GroupTypes
                {
                    CropPlanting,
                    OperationType,
                    Description,
                    ExportGroup
                }
            }

            // V1 schema
            public static class DataV1
            {
                /// <summary>
                /// Tank operation texts for the V1 data schema. All holds all six, and None is the
                /// text "None", not null or empty.
                /// </summary>
                public static class TankOperations
                {
                    public const string None = "None";
                    public const string Seed = "Seed";
                    public const string Fertilizer = "Fertilizer";
                    public const string Blank = "Blank";
                    public const string Inoculant = "Inoculant";
                    public const string Pesticide = "Pesticide";

                    public static System.Collections.Frozen.FrozenSet<string> All = (new List<string>
                        {
                            None,
                            Seed,
                            Fertilizer,
                            Blank,
                            Inoculant,
                            Pesticide
                        }).ToFrozenSet();
                }
            }
            /// <summary>
            /// Base map names, the numeric Values enum they describe, and the defaults used for new
            /// maps.
            /// </summary>
            public static class BaseMaps
            {
                public static class Names
                {
                    public const string SwatMap = "SWAT MAP";
                    public const string ElnoRex = "SWAT CAM";
                    public const string None = "None";
                    public const string Imagery = "Imagery";

                    /// <summary>
                    /// Maps an enum value to its name with a switch over the four members. Any
                    /// other number cast to Values, such as (Values)7, gives "Unknown", which isn't
                    /// one of the Names constants.
                    /// </summary>
                    public static string LookUp(Values value)
                    {
                        return value switch
                        {
                            Values.SwatMap => Names.SwatMap,
                            Values.ElnoRex => Names.ElnoRex,
                            Values.None => Names.None,
                            Values.Imagery => Names.Imagery,
                            _ => "Unknown",
                        };
                    }
                }

                /// <summary>
                /// None is 0, so default(Values) equals NotSetDefault.
                /// </summary>
                public enum Values
                {
                    None = 0,
                    SwatMap = 1,
                    ElnoRex = 2,
                    Imagery = 3
                }

                /// <summary>
                /// Basemap used when creating new rx maps
                /// </summary>
                public const Values NotSetDefault = Values.None;

                /// <summary>
                /// Default basemap used when creating new rx maps
                /// </summary>
                public const Values CreationDefault = Values.SwatMap;
            }

            /// <summary>
            /// Export status values numbered 0 to 3; the default is None.
            /// </summary>
            public static class ExportStatus
            {
                public enum Values
                {
                    None = 0,
                    InputRequired = 1,
                    Exporting = 2,
                    Exported = 3
                }
            }

            /// <summary>
            /// The rates are negative numbers written as strings and compared as text, so
            /// "-10000.0" doesn't equal Off.
            /// </summary>
            public static class RateConstants
            {
                public const string Off = "-10000";
                public const string On = "-10001";
            }

            public static class YieldDefaults
            {
                public const string DefaultFormat = "1.0.0.0";
                public const string V1 = "1.0.0.0";
                public const string NoFormat = "";
            }
        }

        public static class ConversionFactors
        {
            public const double KilogramsPerLitreToGallonsPerTonne = 264.172;
            public const double GallonsPerTonneToKilogramsPerLitre = 264.172;
        }

        /// <summary>
        /// File name stems for field maps. Some equal a FieldMapLabels text (Elevation,
        /// Depressions, Topography, "Electrical Conductivity"), but the two classes are separate,
        /// so editing one doesn't change the other.
        /// </summary>
        public static class FieldMapFileNames
        {
            // Elevation
            public const string Elevation = "Elevation";
            public const string Lidar = "Lidar";
            public const string FlowAccumulation = "FlowAccumulation";
            public const string ElectricalConductivity = "Electrical Conductivity";
            public const string Depressions = "Depressions";
            public const string Topography = "Topography";
            public const string BRANELOR = "BRANELOR";
        }

        public static class FieldMapLabels
        {
            public const string Elevation = "Elevation";
            public const string ElectricalConductivity = "Electrical Conductivity";
            public const string Depressions = "Depressions";
            public const string WaterFlow = "Water Flow";
            public const string Topography = "Topography";
            public const string SwatMaps = "SWAT MAPS";
        }

        public static class FieldOperations
        {
            /// <summary>
            /// Field operation description texts; Fertilizer and Mapping share their texts with
            /// FertilizerPricing.ProductCategories.
            /// </summary>
            public static class Descriptions
            {
                public const string Spray = "Spray";
                public const string Fertilizer = "Fertilizer";
                public const string Harvest = "Harvest";
                public const string Seeding = "Seeding";
                public const string Mapping = "Mapping";
                public const string FieldWork = "Field Work";
                public const string GroundTruthing = "Ground Truthing";
            }
        }

        public static class FieldRegionTypes
        {
            public const string FieldBorder = "Field Border";
            public const string TempFieldBorder = "Temporary Field Border";
        }

        public static class FileSource
        {
            public const string S3 = "S3";
            public const string Local = "Local";
        }

        public static class FilestreamContentTypes
        {
            /// <summary>
            /// Csv includes a charset parameter, so compare against this full text, or parse the
            /// media type before comparing it with "text/csv".
            /// </summary>
            public const string Csv = "text/csv;charset=utf-8";
            public const string Pdf = "application/pdf";
        }

        public static class Products
        {
            public static class Types
            {
                /// <summary>
                /// These are plain string literals, so they stay as written even if a type with a
                /// matching name is renamed.
                /// </summary>
                public const string Blend = "IBlendProperties";
                public const string Fertilizer = "IFertilizerProperties";
                public const string BlendFertilizer = "IBlendFertilizerProperties";
                public const string Unknown = "Unknown";
            }
        }

        /// <summary>
        /// Quantity unit spellings. GetShortestUnitVariant maps the plural and long forms to short
        /// ones, while USTon, Litre, Litres, Each, Ppm and Cmol have no mapping there and pass
        /// through unchanged.
        /// </summary>
        public static class QuantityUnits
        {
            public const string Lb = "lb";
            public const string Lbs = "lbs";
            public const string Kg = "kg";
            public const string Kgs = "kgs";
            public const string Kilogram = "kilogram";
            public const string Kilogram2 = "kilogram2";
            /// <summary>
            /// These lowercase gallon texts are what FormatGallonUnitTypeToUpperCase turns into the
            /// "US" and "IMP" display forms, for example "gal us" → "gal US".
            /// </summary>
            public const string UsGal = "us gal";
            public const string UsGallons = "us gallons";
            public const string GalUs = "gal us";
            public const string GallonsUS = "gallons us";
            public const string ImpGal = "imp gal";
            public const string ImpGallons = "imp gallons";
            public const string GalImp = "gal imp";
            public const string GallonsImp = "gallons imp";
            public const string Ton = "ton";
            public const string Tons = "tons";
            /// <summary>
            /// USTon is the only mixed-case text in this class.
            /// </summary>
            public const string USTon = "US ton";
            public const string T = "t"; // SGS ELISA Tons
            public const string Tonne = "tonne";
            public const string Tonnes = "tonnes";
            public const string Ounce = "ounce";
            public const string Ounces = "ounces";
            public const string Oz = "oz";
            public const string OzDot = "oz.";
            public const string Ozs = "ozs";
            /// <summary>
            /// L is the lowercase "l"; the fertilizer pricing converters uppercase it to "L" before
            /// returning it.
            /// </summary>
            public const string L = "l";
            public const string Litre = "litre";
            public const string Litres = "litres";
            public const string Each = "each";
            public const string Ppm = "ppm";
            public const string Cmol = "cmol";
        }

        /// <summary>
        /// Members take implicit values from 0, so default(SoilSampleStatus) is Pending. Inserting
        /// a member shifts every later value, which matters wherever these values are stored as
        /// numbers.
        /// </summary>
        public enum SoilSampleStatus
        {
            Pending,
            Overdue,
            Received,
            Unknown,
            // the states of the soil sampling screens: a farm not yet sampled, and a field's samples
            Planned,
            NotSampled,
            SamplesReceivedOnTime,
            SamplesOverdue,
            SamplesWaitingOnLab
        }

        /// <summary>
        /// Soil survey polygon sources, and a short-typed marker value for an unset layer property.
        /// </summary>
        public static class SoilSurvey
        {
            public enum PolygonSource
            {
                CanSIS,
                SKSIS
            }

            public const short UnsetLayerProperty = -9;
        }

        /// <summary>
        /// Weather data sources; Unknown is member 0, so an unset value reads as Unknown.
        /// </summary>
        public static class Weather
        {
            public enum DataSources
            {
                Unknown,
                Pessl,
                FallbackData,
                QualeVexProbePrototype,
                Interpolation
            }
        }

        /// <summary>
        /// Weed severity groupings based on percentage of weed coverage. Higher percentage means higher severity.
        /// </summary>
        public static class WeedObservations
        {
            /// <summary>
            /// The abbreviations parallel SeverityLevels member for member. Moderate is the
            /// lowercase "mod", while the other four use capital letters.
            /// </summary>
            public static class AbbreviatedSeverities
            {
                public const string Severe = "SV";
                public const string Moderate = "mod";
                public const string Light = "L";
                public const string VeryLight = "VL";
                public const string VirtuallyNone = "VN";
            }

            /// <summary>
            /// Weed name texts keep their case, with two lowercase names and "Light Weeds" in title
            /// case, so match them exactly.
            /// </summary>
            public static class CommonWeedNames
            {
                public const string WildOats = "wild oats";
                public const string Cleavers = "cleavers";
                public const string LightWeeds = "Light Weeds";
            }

            public static class SeverityLevels
            {
                public const string Severe = "Severe";
                public const string Moderate = "Moderate";
                public const string Light = "Light";
                public const string VeryLight = "Very Light";
                public const string VirtuallyNone = "Virtually None";
            }

            public static class WeedGroupNames
            {
                public const string Annuals = "Annuals";
                public const string WinterAnnualsPerennials = "Winter Annuals / Perennials";
            }

            /// <summary>
            /// Weed type texts. WeedGroupNames holds separate free-text group labels, and nothing
            /// in this class links a weed type to a group.
            /// </summary>
            public static class WeedTypes
            {
                public const string GrassyAnnual = "Grassy Annual";
                public const string BroadleafAnnual = "Broadleaf Annual";
                public const string WinterAnnual = "Winter Annual";
                public const string Perennial = "Perennial";
                public const string Biennial = "Biennial";
            }
        }
    }
}
