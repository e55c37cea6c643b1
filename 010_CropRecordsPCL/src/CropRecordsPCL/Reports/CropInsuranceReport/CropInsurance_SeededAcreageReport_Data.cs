/*
 * Carries the header values and per-field rows for a seeded acreage report. The constructors give
 * most strings empty defaults, the year and dates the current time, and the field list an empty
 * list to append rows to.
 */
using System;
using System.Collections.Generic;

namespace CropRecordsPCL.Reports.CropInsuranceReport
{
    public class CropInsurance_SeededAcreageReport_Data
    {
        public CropInsurance_SeededAcreageReport_Data()
        {
            ContractNumber = "";
            // The year comes from local time, while ReportDate below uses UTC, so the two can
            // differ around New Year.
            CropYear = DateTime.Now.Year;
            HomeRM = 0;
            ReportDate= DateTime.UtcNow;
            CropInsuranceContactLine1 = "";
            CropInsuranceContactLine2 = "";
            CropInsuranceContactPhone1 = "";
            FarmAddressLine1 = "";
            FarmAddressLine2 = "";
            FarmAddressLine3 = "";
            FarmPhoneNumber = "";
            HomeQuarterLandLocation = "";
            PowerOfAttorney = "";
            ProvideYieldsForUninsuredForageAcres = false;
            // Starts empty so that rows can be added without a null check.
            FieldData = new List<CropInsurance_SeedAcreageReport_FieldData>();

        }

        public string ContractNumber { get; set; }
        public int CropYear { get; set; }
        public int HomeRM { get; set; }
        public DateTime ReportDate { get; set; }
        public string CropInsuranceContactLine1 { get; set; }
        public string CropInsuranceContactLine2 { get; set; }
        public string CropInsuranceContactPhone1 { get; set; }
        /// <summary>
        /// Unlike the other strings, these two are not initialized by the constructor and start as
        /// null.
        /// </summary>
        public string CropInsuranceContactTollFree { get; set; }
        public string CropInsuranceContactTollFax { get; set; }
        public string FarmAddressLine1 { get; set; }
        public string FarmAddressLine2 { get; set; }
        public string FarmAddressLine3 { get; set; }
        public string FarmPhoneNumber { get; set; }
        public string HomeQuarterLandLocation { get; set; }
        public string PowerOfAttorney { get; set; }
        public bool ProvideYieldsForUninsuredForageAcres { get; set; }
        public List<CropInsurance_SeedAcreageReport_FieldData> FieldData { get; set; }

    }
    public class CropInsurance_SeedAcreageReport_FieldData
    {
        /// <summary>
        /// One land parcel row. Every location part is kept as text and defaults to empty.
        /// </summary>
        public CropInsurance_SeedAcreageReport_FieldData()
        {

            LandCode = "";
            RM = "";
            Qtr = "";
            Sec = "";
            Twp = "";
            Rge = "";
            Mer = "";
            TotalCultivatedAcres = "";
            // Defaults to the UTC creation time, not to an unseeded marker, so an unset date
            // cannot be told apart from a real one.
            DateSeeded = DateTime.UtcNow;
        }

        public string LandCode { get; set; }
        public string RM { get; set; }
        public string Qtr { get; set; }
        public string Sec { get; set; }
        public string Twp { get; set; }
        public string Rge { get; set; }
        public string Mer { get; set; }
        /// <summary>
        /// Acreage is held as text, so any numeric formatting is done before it is assigned.
        /// </summary>
        public string TotalCultivatedAcres {get; set;}
        public DateTime DateSeeded { get; set; }

    }
}
