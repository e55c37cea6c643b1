/*
 * Holds one farm's row of the living report: identity, mapped area by season, prescription file
 * counts, and location and sales details. LoadFromDataRow fills the object from a DataRow whose
 * column names may share a prefix. ClearObject resets the values so the object can be reused.
 */
using System;
using System.Data;

namespace CropRecordsPCL.Models.Reports.LivingReports
{
    public class LivingReportFarm
    {
        /// <summary>
        /// Defaults to Guid.Empty until a row is loaded.
        /// </summary>
        public Guid CompanyID { get; set; } = Guid.Empty;
        public String GrowerName { get; set; }
        /// <summary>
        /// Defaults to Guid.Empty until a row is loaded.
        /// </summary>
        public Guid GrowerID { get; set; } = Guid.Empty;
        public Guid FarmID { get; set; }
        public String FarmName { get; set; }

        public double GPSArea { get; set; }
        public double ScoutingAcres { get; set; }
        public int FieldsMapped { get; set; }
        public int DemoCount { get; set; }
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public string AcresUnit { get; set; } = String.Empty;

        #region Farm Annual
        public double SpringSwatMapArea { get; set; }
        public double SpringNonBilledArea { get; set; }
        public double SpringDemoArea { get; set; }
        public double FallSwatMapArea { get; set; }
        public double FallNonBilledArea { get; set; }
        public double FallDemoArea { get; set; }
        public double AnnualSwatArea { get; set; }
        #endregion
        public int RXFilesMadeByBeldavio { get; set; }

        /// <summary>
        /// Derived, not stored: e.g. RXFilesTotal 10 and RXFilesMadeByBeldavio 4 give 6; goes
        /// negative if the Beldavio count exceeds the total.
        /// </summary>
        public int RXFilesMadeByPartner => RXFilesTotal - RXFilesMadeByBeldavio;

        public int RXFilesTotal { get; set; }

        public String SalesRegion { get; set; }
        public String Country { get; set; }
        public String StateOrProvince { get; set; }
        public String Consultant1 { get; set; }
        
        public int FieldsSoilTested { get; set; }

        #region Production
        public double ElnoRexArea { get; set; }
        public double YppArea { get; set; }
        #endregion
        public string BillingTierName { get; set; }
    }

    public static class LivingReportFarm_Manager
    {
        /// <summary>
        /// Each column name is the prefix plus a fixed lowercase name, and a null prefix
        /// concatenates as empty. With prefix "f_" the farm ID comes from "f_farmid"; with no
        /// prefix it comes from "farmid".
        /// </summary>
        public static void LoadFromDataRow(this LivingReportFarm farm, DataRow dr1, String prefix=null)
        {
            // Columns without a DBNull test are unboxed directly. A DBNull in one of them throws
            // InvalidCastException, and so does a value of another type, such as a decimal where a
            // Guid or int is expected.
            farm.CompanyID = (Guid)dr1[prefix + "companyid"];
            farm.FarmID = (Guid)dr1[prefix + "farmid"];
            farm.FarmName = (String)dr1[prefix + "farmname"];
            farm.AcresUnit = (String)dr1[prefix + "acresunit"];

            farm.GrowerID = (Guid)dr1[prefix + "growerid"];
            farm.GrowerName = (String)dr1[prefix + "growername"];
            farm.FieldsMapped = (int)dr1[prefix + "fieldsmapped"];
            // Optional counts and areas become 0 instead of failing; the double casts still need
            // the column to hold a double exactly.
            farm.DemoCount = dr1[prefix + "democount"] is DBNull ? 0 : (int)dr1[prefix + "democount"];

            farm.GPSArea = dr1[prefix + "gpsacres"] is DBNull ? 0 : (double)dr1[prefix + "gpsacres"];

            farm.AnnualSwatArea = dr1[prefix + "annualswatacres"] is DBNull ? 0 : (double)dr1[prefix + "annualswatacres"];

            farm.SpringSwatMapArea = dr1[prefix + "springswatacres"] is DBNull ? 0 : (double)dr1[prefix + "springswatacres"];
            farm.SpringNonBilledArea = dr1[prefix + "springnonbilledacres"] is DBNull ? 0 : (double)dr1[prefix + "springnonbilledacres"];
            farm.SpringDemoArea = dr1[prefix + "springdemoacres"] is DBNull ? 0 : (double)dr1[prefix + "springdemoacres"];

            farm.FallSwatMapArea = dr1[prefix + "fallswatacres"] is DBNull ? 0 : (double)dr1[prefix + "fallswatacres"];
            farm.FallNonBilledArea = dr1[prefix + "fallnonbilledacres"] is DBNull ? 0 : (double)dr1[prefix + "fallnonbilledacres"];
            farm.FallDemoArea = dr1[prefix + "falldemoacres"] is DBNull ? 0 : (double)dr1[prefix + "falldemoacres"];

            // ScoutingAcres, ElnoRexArea, YppArea and BillingTierName are not read here and keep
            // whatever value they already had.
            farm.RXFilesMadeByBeldavio = dr1[prefix + "rxfilesmadebybeldavio"] is DBNull ? 0 : (int)dr1[prefix + "rxfilesmadebybeldavio"];
            // The total may be loaded as 0 while the Beldavio count is not, which makes the
            // derived partner count negative.
            farm.RXFilesTotal = dr1[prefix + "rxfilestotal"] is DBNull ? 0 : (int)dr1[prefix + "rxfilestotal"];

            // Text columns are required to be non-null strings; DBNull here throws.
            farm.SalesRegion = (String)dr1[prefix + "salesregion"];
            farm.Country = (String)dr1[prefix + "country"];
            farm.StateOrProvince = (String)dr1[prefix + "stateorprovince"];
            farm.Consultant1 = (String)dr1[prefix + "consultant1"];
            // Required int column; a missing value throws rather than defaulting.
            farm.FieldsSoilTested = (int)dr1[prefix + "fieldssoiltested"];

        }

        public static void ClearObject(this LivingReportFarm farm)
        {
            // Strings are reset to empty rather than null and numbers to 0, so a cleared object
            // displays as blanks and zeros.
            farm.CompanyID = Guid.Empty;
            farm.FarmID = Guid.Empty;
            farm.FarmName = String.Empty;
            farm.AcresUnit = String.Empty;

            farm.GrowerID = Guid.Empty;
            farm.GrowerName = String.Empty;
            farm.FieldsMapped = 0;

            farm.GPSArea = 0;
            farm.ScoutingAcres = 0;
            farm.AnnualSwatArea = 0;


            farm.SpringSwatMapArea = 0;
            farm.SpringNonBilledArea = 0;
            farm.SpringDemoArea = 0;

            farm.FallSwatMapArea = 0;
            farm.FallNonBilledArea = 0;
            farm.FallDemoArea = 0;

            farm.RXFilesMadeByBeldavio = 0;
            farm.RXFilesTotal = 0;

            farm.SalesRegion = String.Empty;
            farm.Country = String.Empty;
            farm.StateOrProvince = String.Empty;
            farm.Consultant1 = String.Empty;
            
            farm.FieldsSoilTested = 0;

            // Production areas are reset here even though LoadFromDataRow never sets them.
            farm.ElnoRexArea = 0;
            farm.YppArea = 0;

            farm.BillingTierName = "";
        }
    }
}
