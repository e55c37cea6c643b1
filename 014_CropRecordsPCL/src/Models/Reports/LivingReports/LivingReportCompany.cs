/*
 * Holds one company's this-year and last-year totals for a living report: fields mapped, demo
 * counts, Rx file counts and several area measures. Each area measure is stored as two parts, an
 * acres-only part and a hectares-only part. A read-only property sums the two through
 * ConvertAndCombine, so every combined figure the report reads is in acres. LoadFromDataRow fills
 * the parts from a DataRow, optionally with a column-name prefix, and turns DBNull into 0.
 * ClearObject sets the identity, count and area fields back to their initial values so an instance
 * can be reused.
 */
using System.Data;

namespace CropRecordsPCL.Models.Reports.LivingReports
{
    /// <summary>
    /// The front end assumes these are in acres. 
    /// Keep them as acres all the way.
    /// </summary>
    public class LivingReportCompany
    {
        /// <summary>
        /// Set from the row with a direct cast, so it has no DBNull fallback, unlike the numeric
        /// fields.
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;
        public string CompanyName { get; set; } = string.Empty;
        /// <summary>
        /// Read from the row but not consulted by any combined property, which converts the
        /// hectares part regardless of this value.
        /// </summary>
        public string AcresUnit { get; set; } = string.Empty;

        /// <summary>
        /// Counts of fields, loaded from int columns; a DBNull column yields 0.
        /// </summary>
        public int ThisYearFieldsMapped { get; set; } = 0;
        public int LastYearFieldsMapped { get; set; } = 0;

        /// <summary>
        /// Computed on every read, not stored. With 100 in the acres-only part and 10 in the
        /// hectares-only part, this returns about 100 + 24.71 = 124.71 acres.
        /// </summary>
        public double ThisSpringNewMappedAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisSpringNewMappedAcresOnly, ThisSpringNewMappedHectaresOnly);
        public double ThisFallNewMappedAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisFallNewMappedAcresOnly, ThisFallNewMappedHectaresOnly);
        public double ThisSpringNonBilledAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisSpringNonBilledAcresOnly, ThisSpringNonBilledHectaresOnly);
        public double ThisFallNonBilledAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisFallNonBilledAcresOnly, ThisFallNonBilledHectaresOnly);
        public double ThisSpringDemoAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisSpringDemoAcresOnly, ThisSpringDemoHectaresOnly);
        public double ThisFallDemoAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisFallDemoAcresOnly, ThisFallDemoHectaresOnly);
        public double LastSpringNewMappedAcres => LivingReportCompany_Manager.ConvertAndCombine(LastSpringNewMappedAcresOnly, LastSpringNewMappedHectaresOnly);
        public double LastFallNewMappedAcres => LivingReportCompany_Manager.ConvertAndCombine(LastFallNewMappedAcresOnly, LastFallNewMappedHectaresOnly);
        public double LastSpringNonBilledAcres => LivingReportCompany_Manager.ConvertAndCombine(LastSpringNonBilledAcresOnly, LastSpringNonBilledHectaresOnly);
        public double LastFallNonBilledAcres => LivingReportCompany_Manager.ConvertAndCombine(LastFallNonBilledAcresOnly, LastFallNonBilledHectaresOnly);
        public double LastSpringDemoAcres => LivingReportCompany_Manager.ConvertAndCombine(LastSpringDemoAcresOnly, LastSpringDemoHectaresOnly);
        public double LastFallDemoAcres => LivingReportCompany_Manager.ConvertAndCombine(LastFallDemoAcresOnly, LastFallDemoHectaresOnly);

        /// <summary>
        /// The portion of each measure already recorded in acres. A default of 0 means an absent
        /// value adds nothing to the combined total.
        /// </summary>
        public double ThisSpringNewMappedAcresOnly { get; set; } = 0;
        public double ThisFallNewMappedAcresOnly { get; set; } = 0;
        public double ThisSpringNonBilledAcresOnly { get; set; } = 0;
        public double ThisFallNonBilledAcresOnly { get; set; } = 0;
        public double ThisSpringDemoAcresOnly { get; set; } = 0;
        public double ThisFallDemoAcresOnly { get; set; } = 0;
        public double LastSpringNewMappedAcresOnly { get; set; } = 0;
        public double LastFallNewMappedAcresOnly { get; set; } = 0;
        public double LastSpringNonBilledAcresOnly { get; set; } = 0;
        public double LastFallNonBilledAcresOnly { get; set; } = 0;
        public double LastSpringDemoAcresOnly { get; set; } = 0;
        public double LastFallDemoAcresOnly { get; set; } = 0;

        /// <summary>
        /// The portion recorded in hectares, kept in hectares here and converted only when the
        /// matching combined property is read.
        /// </summary>
        public double ThisSpringNewMappedHectaresOnly { get; set; } = 0;
        public double ThisFallNewMappedHectaresOnly { get; set; } = 0;
        public double ThisSpringNonBilledHectaresOnly { get; set; } = 0;
        public double ThisFallNonBilledHectaresOnly { get; set; } = 0;
        public double ThisSpringDemoHectaresOnly { get; set; } = 0;
        public double ThisFallDemoHectaresOnly { get; set; } = 0;
        public double LastSpringNewMappedHectaresOnly { get; set; } = 0;
        public double LastFallNewMappedHectaresOnly { get; set; } = 0;
        public double LastSpringNonBilledHectaresOnly { get; set; } = 0;
        public double LastFallNonBilledHectaresOnly { get; set; } = 0;
        public double LastSpringDemoHectaresOnly { get; set; } = 0;
        public double LastFallDemoHectaresOnly { get; set; } = 0;

        /// <summary>
        /// Demo counts are plain integers and are not converted.
        /// </summary>
        public int ThisYearDemoCount { get; set; } = 0;
        public int LastYearDemoCount { get; set; } = 0;

        /// <summary>
        /// This year's annual area is split into spring and fall, while last year's is a single
        /// total, so the two years are not compared field for field.
        /// </summary>
        public double ThisYearAnnualAcresSpring => LivingReportCompany_Manager.ConvertAndCombine(ThisYearAnnualAcresOnlySpring, ThisYearAnnualHectaresOnlySpring);
        public double ThisYearAnnualAcresFall => LivingReportCompany_Manager.ConvertAndCombine(ThisYearAnnualAcresOnlyFall, ThisYearAnnualHectaresOnlyFall);
        public double LastYearAnnualAcres => LivingReportCompany_Manager.ConvertAndCombine(LastYearAnnualAcresOnly, LastYearAnnualHectaresOnly);

        public double ThisYearAnnualAcresOnlySpring { get; set; } = 0;
        public double ThisYearAnnualAcresOnlyFall { get; set; } = 0;
        public double LastYearAnnualAcresOnly { get; set; } = 0;

        public double ThisYearAnnualHectaresOnlySpring { get; set; } = 0;
        public double ThisYearAnnualHectaresOnlyFall { get; set; } = 0;
        public double LastYearAnnualHectaresOnly { get; set; } = 0;

        /// <summary>
        /// The scouting parts are not read by LoadFromDataRow, so after loading they keep their
        /// default or whatever was set before.
        /// </summary>
        public double ThisYearScoutingAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisYearScoutingAcresOnly, ThisYearScoutingHectaresOnly);
        public double LastYearScoutingAcres => LivingReportCompany_Manager.ConvertAndCombine(LastYearScoutingAcresOnly, LastYearScoutingHectaresOnly);

        public double ThisYearScoutingAcresOnly { get; set; } = 0;
        public double LastYearScoutingAcresOnly { get; set; } = 0;
        public double ThisYearScoutingHectaresOnly { get; set; } = 0;
        public double LastYearScoutingHectaresOnly { get; set; } = 0;

        /// <summary>
        /// The made-by count and the total come from separate columns; nothing here checks that the
        /// first is at most the second.
        /// </summary>
        public int ThisYearRxFilesMadeByBeldavio { get; set; } = 0;
        public int LastYearRxFilesMadeByBeldavio { get; set; } = 0;
        public int ThisYearRxFilesTotal { get; set; } = 0;
        public int LastYearRxFilesTotal { get; set; } = 0;

        /// <summary>
        /// Not read by LoadFromDataRow; ClearObject resets these parts to 0.
        /// </summary>
        public double ThisYearElnoRexAcresOnly { get; set; } = 0;
        public double ThisYearElnoRexHectaresOnly { get; set; } = 0;
        public double ThisYearElnoRexAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisYearElnoRexAcresOnly, ThisYearElnoRexHectaresOnly);

        public double LastYearElnoRexAcresOnly { get; set; } = 0;
        public double LastYearElnoRexHectaresOnly { get; set; } = 0;
        public double LastYearElnoRexAcres => LivingReportCompany_Manager.ConvertAndCombine(LastYearElnoRexAcresOnly, LastYearElnoRexHectaresOnly);

        /// <summary>
        /// As with ElnoRex, these parts are cleared by ClearObject but not loaded from the row.
        /// </summary>
        public double ThisYearYppAcresOnly { get; set; } = 0;
        public double ThisYearYppHectaresOnly { get; set; } = 0;
        public double ThisYearYppAcres => LivingReportCompany_Manager.ConvertAndCombine(ThisYearYppAcresOnly, ThisYearYppHectaresOnly);

        public double LastYearYppAcresOnly { get; set; } = 0;
        public double LastYearYppHectaresOnly { get; set; } = 0;
        public double LastYearYppAcres => LivingReportCompany_Manager.ConvertAndCombine(LastYearYppAcresOnly, LastYearYppHectaresOnly);

        /// <summary>
        /// Neither LoadFromDataRow nor ClearObject touches this, so it keeps its value across a
        /// clear and a reload.
        /// </summary>
        public string? BillingTierName { get; set; } = null;

    }

    /// <summary>
    /// Extension methods that load, reset and combine LivingReportCompany values; the combined
    /// properties call ConvertAndCombine directly.
    /// </summary>
    public static class LivingReportCompany_Manager
    {
        /// <summary>
        /// Each column name is prefix plus a fixed lowercase name. A null prefix concatenates as
        /// empty, so the column "companyid" is read as is, while prefix "t1_" reads "t1_companyid".
        /// A missing column makes the DataRow indexer throw. Scouting, ElnoRex, Ypp and
        /// BillingTierName are not set here.
        /// </summary>
        public static void LoadFromDataRow(this LivingReportCompany company, DataRow dr1, string? prefix = null)
        {
            // These three casts have no DBNull check, so a null companyid, companyname or
            // acresunit throws InvalidCastException.
            company.CompanyID = (Guid)dr1[prefix + "companyid"];
            company.CompanyName = (string)dr1[prefix + "companyname"];
            company.AcresUnit = (string)dr1[prefix + "acresunit"];

            // DBNull becomes 0. Otherwise the value is unboxed as int, which needs the column to
            // hold exactly an int; a long or decimal column throws InvalidCastException.
            company.ThisYearFieldsMapped = dr1[prefix + "thisyearfieldsmapped"] is System.DBNull ? 0 : (int)dr1[prefix + "thisyearfieldsmapped"];
            company.LastYearFieldsMapped = dr1[prefix + "lastyearfieldsmapped"] is System.DBNull ? 0 : (int)dr1[prefix + "lastyearfieldsmapped"];

            company.ThisYearDemoCount = dr1[prefix + "thisyeardemocount"] is System.DBNull ? 0 : (int)dr1[prefix + "thisyeardemocount"];
            company.LastYearDemoCount = dr1[prefix + "lastyeardemocount"] is System.DBNull ? 0 : (int)dr1[prefix + "lastyeardemocount"];

            // The same pattern for area columns, except the unbox is to double, so a float or
            // decimal column throws instead of converting.
            company.ThisSpringNewMappedAcresOnly = dr1[prefix + "thisspringnewmappedacres"] is System.DBNull ? 0 : (double)dr1[prefix + "thisspringnewmappedacres"];
            company.ThisFallNewMappedAcresOnly = dr1[prefix + "thisfallnewmappedacres"] is System.DBNull ? 0 : (double)dr1[prefix + "thisfallnewmappedacres"];
            company.ThisSpringNonBilledAcresOnly = dr1[prefix + "thisspringnonbilledacres"] is System.DBNull ? 0 : (double)dr1[prefix + "thisspringnonbilledacres"];
            company.ThisFallNonBilledAcresOnly = dr1[prefix + "thisfallnonbilledacres"] is System.DBNull ? 0 : (double)dr1[prefix + "thisfallnonbilledacres"];
            company.ThisSpringDemoAcresOnly = dr1[prefix + "thisspringdemoacres"] is System.DBNull ? 0 : (double)dr1[prefix + "thisspringdemoacres"];
            company.ThisFallDemoAcresOnly = dr1[prefix + "thisfalldemoacres"] is System.DBNull ? 0 : (double)dr1[prefix + "thisfalldemoacres"];
            company.LastSpringNewMappedAcresOnly = dr1[prefix + "lastspringnewmappedacres"] is System.DBNull ? 0 : (double)dr1[prefix + "lastspringnewmappedacres"];
            company.LastFallNewMappedAcresOnly = dr1[prefix + "lastfallnewmappedacres"] is System.DBNull ? 0 : (double)dr1[prefix + "lastfallnewmappedacres"];
            company.LastSpringNonBilledAcresOnly = dr1[prefix + "lastspringnonbilledacres"] is System.DBNull ? 0 : (double)dr1[prefix + "lastspringnonbilledacres"];
            company.LastFallNonBilledAcresOnly = dr1[prefix + "lastfallnonbilledacres"] is System.DBNull ? 0 : (double)dr1[prefix + "lastfallnonbilledacres"];
            company.LastSpringDemoAcresOnly = dr1[prefix + "lastspringdemoacres"] is System.DBNull ? 0 : (double)dr1[prefix + "lastspringdemoacres"];
            company.LastFallDemoAcresOnly = dr1[prefix + "lastfalldemoacres"] is System.DBNull ? 0 : (double)dr1[prefix + "lastfalldemoacres"];

            // Hectares columns load into the hectares-only parts unconverted; conversion happens
            // later in ConvertAndCombine.
            company.ThisSpringNewMappedHectaresOnly = dr1[prefix + "thisspringnewmappedhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "thisspringnewmappedhectares"];
            company.ThisFallNewMappedHectaresOnly = dr1[prefix + "thisfallnewmappedhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "thisfallnewmappedhectares"];
            company.ThisSpringNonBilledHectaresOnly = dr1[prefix + "thisspringnonbilledhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "thisspringnonbilledhectares"];
            company.ThisFallNonBilledHectaresOnly = dr1[prefix + "thisfallnonbilledhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "thisfallnonbilledhectares"];
            company.ThisSpringDemoHectaresOnly = dr1[prefix + "thisspringdemohectares"] is System.DBNull ? 0 : (double)dr1[prefix + "thisspringdemohectares"];
            company.ThisFallDemoHectaresOnly = dr1[prefix + "thisfalldemohectares"] is System.DBNull ? 0 : (double)dr1[prefix + "thisfalldemohectares"];
            company.LastSpringNewMappedHectaresOnly = dr1[prefix + "lastspringnewmappedhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "lastspringnewmappedhectares"];
            company.LastFallNewMappedHectaresOnly = dr1[prefix + "lastfallnewmappedhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "lastfallnewmappedhectares"];
            company.LastSpringNonBilledHectaresOnly = dr1[prefix + "lastspringnonbilledhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "lastspringnonbilledhectares"];
            company.LastFallNonBilledHectaresOnly = dr1[prefix + "lastfallnonbilledhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "lastfallnonbilledhectares"];
            company.LastSpringDemoHectaresOnly = dr1[prefix + "lastspringdemohectares"] is System.DBNull ? 0 : (double)dr1[prefix + "lastspringdemohectares"];
            company.LastFallDemoHectaresOnly = dr1[prefix + "lastfalldemohectares"] is System.DBNull ? 0 : (double)dr1[prefix + "lastfalldemohectares"];

            // Column names here end in spring or fall, while the properties put Only before the
            // season; the mapping is by position, not by a naming rule.
            company.ThisYearAnnualAcresOnlySpring = dr1[prefix + "thisyearannualacresspring"] is System.DBNull ? 0 : (double)dr1[prefix + "thisyearannualacresspring"];
            company.ThisYearAnnualAcresOnlyFall = dr1[prefix + "thisyearannualacresfall"] is System.DBNull ? 0 : (double)dr1[prefix + "thisyearannualacresfall"];
            company.LastYearAnnualAcresOnly = dr1[prefix + "lastyearannualacres"] is System.DBNull ? 0 : (double)dr1[prefix + "lastyearannualacres"];
            company.ThisYearAnnualHectaresOnlySpring = dr1[prefix + "thisyearannualhectaresspring"] is System.DBNull ? 0 : (double)dr1[prefix + "thisyearannualhectaresspring"];
            company.ThisYearAnnualHectaresOnlyFall = dr1[prefix + "thisyearannualhectaresfall"] is System.DBNull ? 0 : (double)dr1[prefix + "thisyearannualhectaresfall"];
            company.LastYearAnnualHectaresOnly = dr1[prefix + "lastyearannualhectares"] is System.DBNull ? 0 : (double)dr1[prefix + "lastyearannualhectares"];

            // Rx file counts are int columns with the same DBNull-to-0 rule.
            company.ThisYearRxFilesTotal = dr1[prefix + "thisyearrxfilestotal"] is System.DBNull ? 0 : (int)dr1[prefix + "thisyearrxfilestotal"];
            company.LastYearRxFilesTotal = dr1[prefix + "lastyearrxfilestotal"] is System.DBNull ? 0 : (int)dr1[prefix + "lastyearrxfilestotal"];

            company.ThisYearRxFilesMadeByBeldavio = dr1[prefix + "thisyearrxfilesmadebybeldavio"] is System.DBNull ? 0 : (int)dr1[prefix + "thisyearrxfilesmadebybeldavio"];
            company.LastYearRxFilesMadeByBeldavio = dr1[prefix + "lastyearrxfilesmadebybeldavio"] is System.DBNull ? 0 : (int)dr1[prefix + "lastyearrxfilesmadebybeldavio"];
        }

        /// <summary>
        /// Restores the same values the property initializers give a new instance, except
        /// BillingTierName, which it leaves alone. The combined properties then read as 0 because
        /// both of their parts are 0.
        /// </summary>
        public static void ClearObject(this LivingReportCompany company)
        {
            company.CompanyID = Guid.Empty;
            company.CompanyName = String.Empty;
            company.AcresUnit = String.Empty;

            company.ThisYearFieldsMapped = 0;
            company.LastYearFieldsMapped = 0;

            // The order of resets does not matter; every combined value is recomputed on read.
            company.ThisYearAnnualAcresOnlySpring = 0;
            company.ThisYearAnnualAcresOnlyFall = 0;
            company.LastYearAnnualAcresOnly = 0;

            company.ThisYearAnnualHectaresOnlySpring = 0;
            company.ThisYearAnnualHectaresOnlyFall = 0;
            company.LastYearAnnualHectaresOnly = 0;

            company.ThisYearScoutingAcresOnly = 0;
            company.LastYearScoutingAcresOnly = 0;
            company.ThisYearScoutingHectaresOnly = 0;
            company.LastYearScoutingHectaresOnly = 0;

            company.ThisSpringNewMappedAcresOnly = 0;
            company.ThisFallNewMappedAcresOnly = 0;
            company.ThisSpringNonBilledAcresOnly = 0;
            company.ThisFallNonBilledAcresOnly = 0;
            company.ThisSpringDemoAcresOnly = 0;
            company.ThisFallDemoAcresOnly = 0;
            company.LastSpringNewMappedAcresOnly = 0;
            company.LastFallNewMappedAcresOnly = 0;
            company.LastSpringNonBilledAcresOnly = 0;
            company.LastFallNonBilledAcresOnly = 0;
            company.LastSpringDemoAcresOnly = 0;
            company.LastFallDemoAcresOnly = 0;

            company.ThisSpringNewMappedHectaresOnly = 0;
            company.ThisFallNewMappedHectaresOnly = 0;
            company.ThisSpringNonBilledHectaresOnly = 0;
            company.ThisFallNonBilledHectaresOnly = 0;
            company.ThisSpringDemoHectaresOnly = 0;
            company.ThisFallDemoHectaresOnly = 0;
            company.LastSpringNewMappedHectaresOnly = 0;
            company.LastFallNewMappedHectaresOnly = 0;
            company.LastSpringNonBilledHectaresOnly = 0;
            company.LastFallNonBilledHectaresOnly = 0;
            company.LastSpringDemoHectaresOnly = 0;
            company.LastFallDemoHectaresOnly = 0;

            company.ThisYearDemoCount = 0;
            company.LastYearDemoCount = 0;

            company.ThisYearRxFilesTotal = 0;
            company.LastYearRxFilesTotal = 0;

            company.ThisYearRxFilesMadeByBeldavio = 0;
            company.LastYearRxFilesMadeByBeldavio = 0;

            // ElnoRex and Ypp parts are reset here even though LoadFromDataRow does not fill them.
            company.ThisYearElnoRexAcresOnly = 0;
            company.ThisYearElnoRexHectaresOnly = 0;
            company.LastYearElnoRexAcresOnly = 0;
            company.LastYearElnoRexHectaresOnly = 0;

            company.ThisYearYppAcresOnly = 0;
            company.ThisYearYppHectaresOnly = 0;
            company.LastYearYppAcresOnly = 0;
            company.LastYearYppHectaresOnly = 0;
        }

        /// <summary>
        /// The values combined are in acres. This will take a hectares value and convert it to acres,
        /// and then combine it with the acres value. The final output is in acres.
        /// </summary>
        /// <param name="acresValue"></param>
        /// <param name="hectaresValue"></param>
        public static double ConvertAndCombine(double acresValue, double hectaresValue)
        {
            // The hectares value is wrapped in an Area with a hectare unit and converted to acres.
            // Example: 50 acres plus 20 hectares gives 50 + about 49.42 = about 99.42 acres. With
            // 0 hectares, the result is just the acres value.
            var hectares = new Area(hectaresValue, new AreaUOMHectare());
            var acreWithHectares = hectares.ConvertTo(new AreaUOMAcre()).Value;

            // The conversion adds only the hectares part, so the acres part is never rounded or
            // converted.
            return acreWithHectares + acresValue;
        }
    }
}
