/*
 * Holds a built-in table of crop parameters and lets callers look crops up by name. CropType is a
 * plain record of coefficients, stage heights, rooting depths, salinity figures and stage lengths
 * for one crop. CropTypesLoader fills a static list of twenty such records the first time the
 * class is used and serves every lookup from that one shared list. All lookups compare the Crop
 * string exactly and case-sensitively. They differ only in what they give back when no name
 * matches: null, a fallback depth of 0.6, or false.
 */
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.WaterModel
{
    /// <summary>
    /// Holds one crop's parameter set. Objects are built only through the full constructor, and
    /// every property has a public setter. The instances handed out by CropTypesLoader are shared,
    /// so a change made through one caller is seen by every later lookup.
    /// </summary>
    public class CropType
    {
        /// <summary>
        /// This is the lookup key for every CropTypesLoader method, and FirstOrDefault returns only
        /// the first match. The twenty names in the table are all distinct. Two carry a suffix,
        /// "Alfalfa (new)" and "Alfalfa (established)", so a plain "Alfalfa" finds nothing.
        /// </summary>
        public string Crop { get; set; } = string.Empty;
        /// <summary>
        /// The NaN defaults on this and the other numeric properties never survive construction,
        /// because the only constructor assigns every one of them; NaN can remain only if a caller
        /// passes it in or sets it later. The initial Kcb is 0.15 for every crop except the two
        /// alfalfa entries, which use 0.30 for the new stand and 1.10 for the established one.
        /// </summary>
        public double ValueKcbIni { get; set; } = double.NaN;
        /// <summary>
        /// In every entry the mid value is the largest of the three Kcb values. It ranges from 0.95
        /// (Chickpea, Millet) up to 1.15 (Sugarbeet, Cotton, Corn and both alfalfa entries).
        /// </summary>
        public double ValueKcbMid { get; set; } = double.NaN;
        /// <summary>
        /// End values fall between 0.15 (Barley, Oats) and 1.10 (both alfalfa entries) and sit
        /// below the mid value in every entry.
        /// </summary>
        public double ValueKcbEnd { get; set; } = double.NaN;

        /// <summary>
        /// CropHeightInMeters reads the four stage heights and picks one by stage name. The initial
        /// height is 0.045 for every crop except the alfalfa entries, which use 0.09 for the new
        /// stand and 0.345 for the established one.
        /// </summary>
        public double HeightInitialStage { get; set; } = double.NaN;
        /// <summary>
        /// This is the height returned for "Crop Development Stage". It ranges from 0.285
        /// (Chickpea, Millet) to 0.345 (Cotton, Corn, both alfalfa entries), with Sugarbeet at 0.3.
        /// </summary>
        public double HeightCropDevelopmentStage { get; set; } = double.NaN;
        /// <summary>
        /// Equals HeightCropDevelopmentStage in every entry except Canola, where it rises from 0.33
        /// to 0.6; for the other crops the two middle stages report the same height.
        /// </summary>
        public double HeightMidSeasonStage { get; set; } = double.NaN;
        /// <summary>
        /// The tallest of the four heights in each entry, from 0.4 (DryBeans, Chickpea) to 2.0
        /// (Sunflower, Corn).
        /// </summary>
        public double HeightLateSeasonStage { get; set; } = double.NaN;

        /// <summary>
        /// Together with the next property this bounds the maximum rooting depth. In each entry the
        /// min is at or below the max, and Lentil has both at 0.6.
        /// </summary>
        public double RootingDepthMinOfMax { get; set; } = double.NaN;
        /// <summary>
        /// GetMaxRootDepth reports this value. It runs from 0.6 (Potato, Lentil) to 2 (Millet,
        /// Sorghum, both alfalfa entries).
        /// </summary>
        public double RootingDepthMaxOfMax { get; set; } = double.NaN;
        /// <summary>
        /// Values span 0.35 (Potato) to 0.65 (Cotton); Sugarbeet's 0.553 is the only entry given to
        /// three decimals.
        /// </summary>
        public double DepletionFactor { get; set; } = double.NaN;

        /// <summary>
        /// Paired with SlopePercentPerDSPerM. In the table it runs from 1.0 (DryBeans, Chickpea) to
        /// 8.0 (Canola, Barley), while the slope runs from 5.0 (Canola, Barley) to 29.0 (Lentil).
        /// </summary>
        public double ElectricalConductivityOfSaturatedSolutionDSPerM { get; set; } = double.NaN;
        /// <summary>
        /// Percent reduction in yield for each additional dS/m of salinity (ECe > 0.8) relative to
        /// non-saline conditions 
        /// </summary>
        public double SlopePercentPerDSPerM { get; set; } = double.NaN;
        /// <summary>
        /// The shown entries hold one of the codes "T", "MT", "MS" or "S". The value is kept as
        /// free text, and nothing here checks it against that set.
        /// </summary>
        public string RatingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive { get; set; } = string.Empty;

        /// <summary>
        /// Table values run from 0.25 (Oats) to 2.25 (Millet).
        /// </summary>
        public double SalinityYieldFactor { get; set; } = double.NaN; //s
        /// <summary>
        /// In every entry this is set exactly 0.1 below
        /// ElectricalConductivityOfSaturatedSolutionDSPerM, for example 1.7 and 1.6 for Potato, or
        /// 7.0 and 6.9 for Sugarbeet. Edit the two together when changing a row.
        /// </summary>
        public double AssumedEc { get; set; } = double.NaN; //m3/m3

        /// <summary>
        /// The four stage lengths are stored apart from SeasonTotalLength__Days, and nothing checks
        /// that they add up to it. For Potato, 25 + 30 + 45 + 30 = 130, which matches its total.
        /// Initial stages run from 10 days (alfalfa) to 50 (Sugarbeet).
        /// </summary>
        public double InitialStageDays { get; set; } = double.NaN; //P
        /// <summary>
        /// Development stage lengths run from 25 days (Chickpea, Peas, Barley, Oats, Wheat) to 50
        /// (Cotton).
        /// </summary>
        public double CropDevelopmentStageDays { get; set; } = double.NaN; //S
        /// <summary>
        /// The property name carries a double underscore that the constructor parameter lacks, and
        /// the constructor maps one to the other. Mid-season lengths run from 25 days (alfalfa) to
        /// 60 (Lentil, Soybeans, Barley, Oats, Wheat).
        /// </summary>
        public double MidSeasonDevelopmentStage__Days { get; set; } = double.NaN; //H
        /// <summary>
        /// Late-season lengths run from 10 days (alfalfa) to 50 (Corn).
        /// </summary>
        public double LateSeasonDevelopmentStage__Days { get; set; } = double.NaN; //L 
        /// <summary>
        /// Totals range from 75 days (both alfalfa entries) to 180 (Sugarbeet, Cotton).
        /// </summary>
        public double SeasonTotalLength__Days { get; set; } = double.NaN; //t



        /// <summary>
        /// Takes every field as a parameter, in the same order as the properties. The table uses
        /// named arguments, so reordering these parameters would not shift values between fields in
        /// LoadCropTypes, though renaming one would. No value is validated or range-checked.
        /// </summary>
        public CropType(

            string crop,
            double kcbIni,
            double kcbMid,
            double kcbEnd,

            double heightInitialStage,
            double heightCropDevelopmentStage,
            double heightMidSeasonStage,
            double heightLateSeasonStage,


            double rootingDepthMinOfMax,
            double rootingDepthMaxOfMax,
            double depletionFactor,

            double electricalConductivityOfSaturatedSolutionDSPerM,
            double slopePercentPerDSPerM,
            string ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive,

            double salinityYieldFactor,
            double assumedEc,

            double initialStageDays,
            double cropDevelopmentStageDays,
            double midSeasonDevelopmentStageDays,
            double lateSeasonDevelopmentStageDays,
            double seasonTotalLengthDays

            )
        {
            // Each parameter is copied one-to-one into the property of the same meaning; the
            // stage-day parameters go to the double-underscore property names.
            Crop = crop;
            ValueKcbIni = kcbIni;
            ValueKcbMid = kcbMid;
            ValueKcbEnd = kcbEnd;

            // CropHeightInMeters relies on this mapping, reading HeightInitialStage for "Initial
            // Stage" and so on. Swapping two of these assignments would swap the heights reported
            // for those stages.
            HeightInitialStage = heightInitialStage;
            HeightCropDevelopmentStage = heightCropDevelopmentStage;
            HeightMidSeasonStage = heightMidSeasonStage;
            HeightLateSeasonStage = heightLateSeasonStage;


            // GetMaxRootDepth reads only RootingDepthMaxOfMax; RootingDepthMinOfMax and
            // DepletionFactor are stored but not read by this class.
            RootingDepthMinOfMax = rootingDepthMinOfMax;
            RootingDepthMaxOfMax = rootingDepthMaxOfMax;
            DepletionFactor = depletionFactor;
            // The threshold, slope and rating are copied as given. The rating string is not
            // normalised, so "ms" and "MS" would be stored and compared as different values.
            ElectricalConductivityOfSaturatedSolutionDSPerM = electricalConductivityOfSaturatedSolutionDSPerM;
            SlopePercentPerDSPerM = slopePercentPerDSPerM;
            RatingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive = ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive;

            SalinityYieldFactor = salinityYieldFactor;
            AssumedEc = assumedEc;

            InitialStageDays = initialStageDays;
            CropDevelopmentStageDays = cropDevelopmentStageDays;
            MidSeasonDevelopmentStage__Days = midSeasonDevelopmentStageDays;
            LateSeasonDevelopmentStage__Days = lateSeasonDevelopmentStageDays;
            // Stored as passed, not recomputed from the four stage lengths above.
            SeasonTotalLength__Days = seasonTotalLengthDays;
        }
    }

    /// <summary>
    /// A non-static class used only through its static members, with all its state in the single
    /// CropTypes list. The CropTypes initializer calls LoadCropTypes when the class's static state
    /// is first touched. Because the property has a public setter, assigning a different list
    /// redirects every later lookup, and adding to or removing from the list changes what those
    /// lookups find.
    /// </summary>
    public class CropTypesLoader
    {
        /*
        1. Loads a static list of CropType objects.
        2. Creates lots of CropType objects.
        3. Each CropType object contains things like Kcb values, Rooting depth etc.
        4. Public methods to interact with the list of CropType objects.
         */

        public static List<CropType> CropTypes { get; set; } = LoadCropTypes();

        /// <summary>
        /// Scans the shared list in order, comparing names with exact, case-sensitive ==. An
        /// unlisted name such as "potato" or "Alfalfa" returns null, so callers must handle null or
        /// call ValidCropType first.
        /// </summary>
        public static CropType GetCropTypeByCropTypeName(string cropType)
        {
            // The ! only silences the nullable warning; it does not stop null from being returned.
            return CropTypes.FirstOrDefault(t => t.Crop == cropType)!;
        }

        /// <summary>
        /// Returns a number for any name, unlike GetCropTypeByCropTypeName.
        /// </summary>
        public static double GetMaxRootDepth(string cropType)
        {
            // When a name matches, its RootingDepthMaxOfMax is returned, so Millet gives 2. When
            // none does, ?. yields null and ?? substitutes 0.6, so an unknown crop reads as 0.6
            // rather than failing.
            return CropTypes.FirstOrDefault(t => t.Crop == cropType)?.RootingDepthMaxOfMax ?? 0.6;
        }

        /// <summary>
        /// Any stops at the first match; with no match it scans all entries and returns false.
        /// </summary>
        public static bool ValidCropType(string cropType)
        {
            // Uses the same exact comparison as the two lookups. A true result therefore means
            // GetCropTypeByCropTypeName returns a non-null crop for the same name, as long as the
            // list has not been replaced in between.
            return CropTypes.Any(t => t.Crop == cropType);
        }

        /// <summary>
        /// Builds a new list on each call, with twenty entries, each created with named arguments.
        /// The crop strings here are the keys every lookup must match, spelling, spacing and
        /// parentheses included.
        /// </summary>
        static List<CropType> LoadCropTypes()
        {
            /* References:
             *
             * 1. https://cran.r-project.org/web/packages/CropWat4R/vignettes/ETc_demo.pdf
             * 2. Page 11 of the Technical Documentation, Volume 2, which you can download here: https://swat.tamu.edu/media/1295975/srw_theoreticaldocu_2009_18.pdf
             * 3. Refer to Table 20:1, page 127 of http://agrilife.org/swmrd/files/2010/02/documentation.pdf 
             *
             * 1. Kcb, ini, Kcb, mid and Kcb, end values are adjusted from the FAO value (1) by +0.15 . 
             *
             * Notes about name changes.
             * 1. Lettuce became Faba - as indicated by the Kcb values.
             * 2. Spring Barley and Winter Barley became Barley.
             * 3. Corn Silage, Field Corn, Popcorn and Sweet Corn became Corn.
             * 4. Industrial Hemp became Flax.
             * 
             */

            var retval =
                new List<CropType>
                {
                    new CropType(//Fancy name: Potato
                        crop: "Potato",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.65,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 0.6,

                        rootingDepthMinOfMax: 0.40,
                        rootingDepthMaxOfMax: 0.6,
                        depletionFactor: 0.35,

                        electricalConductivityOfSaturatedSolutionDSPerM: 1.7, 
                        slopePercentPerDSPerM: 12.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 1.1,
                        assumedEc: 1.6,

                        initialStageDays: 25,
                        cropDevelopmentStageDays: 30,
                        midSeasonDevelopmentStageDays: 45,
                        lateSeasonDevelopmentStageDays: 30,
                        seasonTotalLengthDays: 130
                    ),


                    new CropType(//Fancy name: Sugarbeet
                        crop: "Sugarbeet",
                        kcbIni: 0.15,
                        kcbMid: 1.15,
                        kcbEnd: 0.50,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.3,
                        heightMidSeasonStage: 0.3,
                        heightLateSeasonStage: 0.5,


                        rootingDepthMinOfMax: 0.7,
                        rootingDepthMaxOfMax: 1,
                        depletionFactor: 0.553,

                        electricalConductivityOfSaturatedSolutionDSPerM: 7.0,
                        slopePercentPerDSPerM: 5.9,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "T",

                        salinityYieldFactor: 1.1,
                        assumedEc: 6.9,

                        initialStageDays: 50,
                        cropDevelopmentStageDays: 40,
                        midSeasonDevelopmentStageDays: 50,
                        lateSeasonDevelopmentStageDays: 40,
                        seasonTotalLengthDays: 180
                        ),
                    
                    new CropType(//Fancy name: DryBeans
                        crop: "DryBeans",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.25,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 0.4,


                        rootingDepthMinOfMax: 0.6,
                        rootingDepthMaxOfMax: 0.9,
                        depletionFactor: 0.45,

                        electricalConductivityOfSaturatedSolutionDSPerM: 1.0,
                        slopePercentPerDSPerM: 19.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "S",
                        

                        salinityYieldFactor: 1.15,
                        assumedEc: 0.9,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 30,
                        midSeasonDevelopmentStageDays: 40,
                        lateSeasonDevelopmentStageDays: 20,
                        seasonTotalLengthDays: 110
                    ),
                    new CropType(//Fancy name: Faba
                        crop: "Faba",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.20,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 0.8,

                        rootingDepthMinOfMax: 0.5,
                        rootingDepthMaxOfMax: 0.9,
                        depletionFactor: 0.45, 
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.5,
                        slopePercentPerDSPerM: 9.6,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 2.15,
                        assumedEc: 1.4,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 30,
                        midSeasonDevelopmentStageDays: 35,
                        lateSeasonDevelopmentStageDays: 15,
                        seasonTotalLengthDays: 100
                    ),
                    new CropType(//Fancy name: Chickpea
                        crop: "Chickpea",
                        kcbIni: 0.15,
                        kcbMid: 0.95,
                        kcbEnd: 0.25,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.285,
                        heightMidSeasonStage: 0.285,
                        heightLateSeasonStage: 0.4,


                        rootingDepthMinOfMax: 0.6,
                        rootingDepthMaxOfMax: 0.9,
                        depletionFactor: 0.50,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.0,
                        slopePercentPerDSPerM: 19.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "S",

                        salinityYieldFactor: 2.15,
                        assumedEc: 0.9,

                        initialStageDays: 35,
                        cropDevelopmentStageDays: 25,
                        midSeasonDevelopmentStageDays: 30,
                        lateSeasonDevelopmentStageDays: 20,
                        seasonTotalLengthDays: 110
                    ),
                    new CropType(//Fancy name: Lentil
                        crop: "Lentil",
                        kcbIni: 0.15,
                        kcbMid: 1.05,
                        kcbEnd: 0.20,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.315,
                        heightMidSeasonStage: 0.315,
                        heightLateSeasonStage: 0.5,


                        rootingDepthMinOfMax: 0.6,
                        rootingDepthMaxOfMax: 0.6,
                        depletionFactor: 0.50,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 3.2,
                        slopePercentPerDSPerM: 29.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 2.15,
                        assumedEc: 3.1,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 30,
                        midSeasonDevelopmentStageDays: 60,
                        lateSeasonDevelopmentStageDays: 40,
                        seasonTotalLengthDays: 150
                    ),
                    new CropType(//Fancy name: Peas
                        crop: "Peas",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.20,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 0.5,


                        rootingDepthMinOfMax: 0.6,
                        rootingDepthMaxOfMax: 0.8,
                        depletionFactor: 0.40,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.5,
                        slopePercentPerDSPerM: 14.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "S",

                        salinityYieldFactor: 2.15,
                        assumedEc: 1.4,

                        initialStageDays: 35,
                        cropDevelopmentStageDays: 25,
                        midSeasonDevelopmentStageDays: 30,
                        lateSeasonDevelopmentStageDays: 20,
                        seasonTotalLengthDays: 110
                    ),
                    new CropType(//Fancy name: Soybeans
                        crop: "Soybeans",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.30,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 0.8,


                        rootingDepthMinOfMax: 0.6,
                        rootingDepthMaxOfMax: 1.3,
                        depletionFactor: 0.50,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 5.0,
                        slopePercentPerDSPerM: 20.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MT",

                        salinityYieldFactor: 0.85,
                        assumedEc: 4.9,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 35,
                        midSeasonDevelopmentStageDays: 60,
                        lateSeasonDevelopmentStageDays: 25,
                        seasonTotalLengthDays: 140
                    ),
                    new CropType(//Fancy name: Cotton
                        crop: "Cotton",
                        kcbIni: 0.15,
                        kcbMid: 1.15,
                        kcbEnd: 0.50,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.345,
                        heightMidSeasonStage: 0.345,
                        heightLateSeasonStage: 1.4,

                        rootingDepthMinOfMax: 1.0,
                        rootingDepthMaxOfMax: 1.7,
                        depletionFactor: 0.65,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 7.7,
                        slopePercentPerDSPerM: 5.2,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "T",

                        salinityYieldFactor: 0.85,
                        assumedEc: 7.6,

                        initialStageDays: 30,
                        cropDevelopmentStageDays: 50,
                        midSeasonDevelopmentStageDays: 55,
                        lateSeasonDevelopmentStageDays: 45,
                        seasonTotalLengthDays: 180
                    ),
                    new CropType(//Fancy name: Flax (In Swat database as Innovate - page 11 of the documentation.)
                        crop: "Flax",
                        kcbIni: 0.15,
                        kcbMid: 1.05,
                        kcbEnd: 0.20,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.315,
                        heightMidSeasonStage: 0.315,
                        heightLateSeasonStage: 0.75,

                        rootingDepthMinOfMax: 1.0,
                        rootingDepthMaxOfMax: 1.1,
                        depletionFactor: 0.50,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.7,
                        slopePercentPerDSPerM: 12.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 0.85,
                        assumedEc: 1.6,

                        initialStageDays: 25,
                        cropDevelopmentStageDays: 35,
                        midSeasonDevelopmentStageDays: 50,
                        lateSeasonDevelopmentStageDays: 40,
                        seasonTotalLengthDays: 150
                    ),
                    new CropType(//Fancy name: Canola
                        crop: "Canola",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.25,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.6,
                        heightLateSeasonStage: 1.0,


                        rootingDepthMinOfMax: 1.0,
                        rootingDepthMaxOfMax: 1.5,
                        depletionFactor: 0.6,

                        electricalConductivityOfSaturatedSolutionDSPerM: 8.0,
                        slopePercentPerDSPerM: 5.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "T",

                        salinityYieldFactor: 1.25,
                        assumedEc: 7.9,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 35,
                        midSeasonDevelopmentStageDays: 40,
                        lateSeasonDevelopmentStageDays: 30,
                        seasonTotalLengthDays: 130
                    ),
                    new CropType(//Fancy name: Sunflower
                        crop: "Sunflower",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.25,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 2.0,


                        rootingDepthMinOfMax: 0.8,
                        rootingDepthMaxOfMax: 1.5,
                        depletionFactor: 0.45,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.7,
                        slopePercentPerDSPerM: 12.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 0.95,
                        assumedEc: 1.6,

                        initialStageDays: 25,
                        cropDevelopmentStageDays: 35,
                        midSeasonDevelopmentStageDays: 45,
                        lateSeasonDevelopmentStageDays: 25,
                        seasonTotalLengthDays: 130
                    ),
                    new CropType(//Fancy name: Barley
                        crop: "Barley",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.15,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 1.0,


                        rootingDepthMinOfMax: 1.0,
                        rootingDepthMaxOfMax: 1.2,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 8.0,
                        slopePercentPerDSPerM: 5.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "T",

                        salinityYieldFactor: 1.25,
                        assumedEc: 7.9,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 25,
                        midSeasonDevelopmentStageDays: 60,
                        lateSeasonDevelopmentStageDays: 30,
                        seasonTotalLengthDays: 135
                    ),
                    new CropType(//Fancy name: Oats
                        crop: "Oats",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.15,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 1.0,

                        rootingDepthMinOfMax: 1.0,
                        rootingDepthMaxOfMax: 1.2,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.7,
                        slopePercentPerDSPerM: 12.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 0.25,
                        assumedEc: 1.6,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 25,
                        midSeasonDevelopmentStageDays: 60,
                        lateSeasonDevelopmentStageDays: 30,
                        seasonTotalLengthDays: 135
                    ),
                    new CropType(//Fancy name: Wheat
                        crop: "Wheat",
                        kcbIni: 0.15,
                        kcbMid: 1.10,
                        kcbEnd: 0.30,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.33,
                        heightMidSeasonStage: 0.33,
                        heightLateSeasonStage: 1.0,


                        rootingDepthMinOfMax: 1.0,
                        rootingDepthMaxOfMax: 1.5,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 6.0,
                        slopePercentPerDSPerM: 7.1,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MT",

                        salinityYieldFactor: 0.9,
                        assumedEc: 5.9,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 25,
                        midSeasonDevelopmentStageDays: 60,
                        lateSeasonDevelopmentStageDays: 30,
                        seasonTotalLengthDays: 135
                    ),
                    new CropType(//Fancy name: Corn
                        crop: "Corn", 
                        kcbIni: 0.15,
                        kcbMid: 1.15,
                        kcbEnd: 0.50,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.345,
                        heightMidSeasonStage: 0.345,
                        heightLateSeasonStage: 2.0,

                        rootingDepthMinOfMax: 1.0,
                        rootingDepthMaxOfMax: 1.5,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.7,
                        slopePercentPerDSPerM: 12.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 1.25,
                        assumedEc: 1.6,

                        initialStageDays: 30,
                        cropDevelopmentStageDays: 40,
                        midSeasonDevelopmentStageDays: 50,
                        lateSeasonDevelopmentStageDays: 50,
                        seasonTotalLengthDays: 170
                    ),
                    new CropType(//Fancy name: Millet
                        crop: "Millet", 
                        kcbIni: 0.15,
                        kcbMid: 0.95,
                        kcbEnd: 0.20,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.285,
                        heightMidSeasonStage: 0.285,
                        heightLateSeasonStage: 1.5,


                        rootingDepthMinOfMax: 1,
                        rootingDepthMaxOfMax: 2,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 1.7,
                        slopePercentPerDSPerM: 12.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 2.25,
                        assumedEc: 1.6,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 30,
                        midSeasonDevelopmentStageDays: 55,
                        lateSeasonDevelopmentStageDays: 35,
                        seasonTotalLengthDays: 140
                    ),
                    new CropType(//Fancy name: Sorghum
                        crop: "Sorghum", 
                        kcbIni: 0.15,
                        kcbMid: 1.05,
                        kcbEnd: 0.35,

                        heightInitialStage: 0.045,
                        heightCropDevelopmentStage: 0.315,
                        heightMidSeasonStage: 0.315,
                        heightLateSeasonStage: 1.1,

                        rootingDepthMinOfMax: 1,
                        rootingDepthMaxOfMax: 2,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 6.8,
                        slopePercentPerDSPerM: 16.0,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MT",

                        salinityYieldFactor: 0.9,
                        assumedEc: 6.7,

                        initialStageDays: 20,
                        cropDevelopmentStageDays: 35,
                        midSeasonDevelopmentStageDays: 40,
                        lateSeasonDevelopmentStageDays: 30,
                        seasonTotalLengthDays: 130
                    ),
                    new CropType(//Fancy name: Alfalfa
                        crop: "Alfalfa (new)",
                        kcbIni: 0.30,
                        kcbMid: 1.15,
                        kcbEnd: 1.10,

                        heightInitialStage: 0.09,
                        heightCropDevelopmentStage: 0.345,
                        heightMidSeasonStage: 0.345,
                        heightLateSeasonStage: 0.7,

                        rootingDepthMinOfMax: 1,
                        rootingDepthMaxOfMax: 2,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 2.0,
                        slopePercentPerDSPerM: 7.3,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 1.1,
                        assumedEc: 1.9,

                        initialStageDays: 10,
                        cropDevelopmentStageDays: 30,
                        midSeasonDevelopmentStageDays: 25,
                        lateSeasonDevelopmentStageDays: 10,
                        seasonTotalLengthDays: 75
                    ),
                    new CropType(//Fancy name: Alfalfa
                        crop: "Alfalfa (established)",
                        kcbIni: 1.10,
                        kcbMid: 1.15,
                        kcbEnd: 1.10,

                        heightInitialStage: 0.345,
                        heightCropDevelopmentStage: 0.345,
                        heightMidSeasonStage: 0.345,
                        heightLateSeasonStage: 0.7,

                        rootingDepthMinOfMax: 1,
                        rootingDepthMaxOfMax: 2,
                        depletionFactor: 0.55,
                        
                        electricalConductivityOfSaturatedSolutionDSPerM: 2.0,
                        slopePercentPerDSPerM: 7.3,
                        ratingsTIsTolerantMtIsModeratelyTolerantMsIsModeratelySensitiveSIsSensitive: "MS",

                        salinityYieldFactor: 1.1,
                        assumedEc: 1.9,

                        initialStageDays: 10,
                        cropDevelopmentStageDays: 30,
                        midSeasonDevelopmentStageDays: 25,
                        lateSeasonDevelopmentStageDays: 10,
                        seasonTotalLengthDays: 75
                    ),
                };

            // The CropTypes initializer takes this list as its value without copying it, so
            // everyone using CropTypes works on this same instance.
            return retval;
        }
    }
}
