/*
 * Fixed description strings for the invoicing columns, grouped by measure and by period. The
 * periods are this year and the previous year; each is split into a first half (spring) and a
 * second half (fall) and also given a year total.
 */
namespace DalbeZo.Views.Admin.AdminInvoicing
{
    public class InvoicingColumnDescriptions
    {
        /// <summary>
        /// Field counts have descriptions only per year and for totals; there are no half-year
        /// field count texts.
        /// </summary>
        public const string FieldsMappedThisYear = "Fields mapped this year";
        public const string DemoFieldsMappedThisYear = "Demo fields mapped this year";
        public const string FieldsMappedLastYear = "Fields mapped in the previous year";
        public const string DemoFieldsMappedLastYear = "Demo fields mapped in the previous year";

        public const string AreaMappedThisSpring = "Area mapped during the first half of this year";
        public const string NonBilledAreaThisSpring = "Non-billable area mapped during the first half of this year";
        public const string NonBilledMappedThisSpring = "Non-billable mapped during the first half of this year";
        public const string DemoAreaThisSpring = "Demo area mapped during the first half of this year";

        public const string AreaMappedThisFall = "Area mapped during the second half of this year";
        public const string NonBilledAreaThisFall = "Non-billable area mapped during the second half of this year";
        public const string DemoAreaThisFall = "Demo area mapped during the second half of this year";

        /// <summary>
        /// The year-to-date text says demo acres are excluded; the matching row total adds the
        /// spring and fall new mapped values, while demo area is kept in its own columns.
        /// </summary>
        public const string AreaMappedThisYear = "Area mapped year to date (excluding demo acres)";
        public const string NonBilledAreaThisYear = "Non-billable area mapped year to date";
        public const string DemoAreaThisYear = "Demo area mapped year to date";

        public const string AreaMappedLastSpring = "Area mapped during the first half of the previous year";
        public const string NonBilledAreaLastSpring = "Non-billable area mapped during the first half of the previous year";
        public const string DemoAreaLastSpring = "Demo area mapped during the first half of the previous year";

        public const string AreaMappedLastFall = "Area mapped during the second half of the previous year";
        public const string NonBilledAreaLastFall = "Non-billable area mapped during the second half of the previous year";
        public const string DemoAreaLastFall = "Demo area mapped during the second half of the previous year";

        public const string AreaMappedLastYear = "Area mapped in the previous year (excluding demo acres)";
        public const string NonBilledAreaLastYear = "Non-Billable area mapped in the previous year";
        public const string DemoAreaLastYear = "Demo area mapped in the previous year";

        /// <summary>
        /// The three annual area texts describe snapshots at different points: the start of this
        /// year, the start of its second half, and the end of the previous year minus that year's
        /// second-half mapping.
        /// </summary>
        public const string AnnualAcresSpring = "Total area under management at the start of this year. ";
        public const string AnnualAcresFall = "Total area under management at the start of the second half of this year. ";
        public const string AnnualAcresLastYear = "Total area under management at the end of the previous year, excluding areas mapped in the second half of the previous year";

        public const string ScoutingAcresThisYear = "Total area scouted this year";
        public const string ScoutingAcresLastYear = "Total area scouted in the previous year";
        public const string TotalScoutingArea = "Total scouting area";

        /// <summary>
        /// The four prescription file texts split creators into two groups: the employer named in
        /// the text, and partners, meaning everyone else.
        /// </summary>
        public const string RxFilesBeldavioThisYear = "Prescription files created this year by Beldavio employees";
        public const string RxFilesPartnerThisYear = "Prescription files created this year by non-Beldavio employees";
        public const string RxFilesBeldavioLastYear = "Prescription files created in the previous year by Beldavio employees";
        public const string RxFilesPartnerLastYear = "Prescription files created in the previous year by non-Beldavio employees";
        /// <summary>
        /// The total covers both groups, so the partner count is this total minus the Beldavio
        /// count.
        /// </summary>
        public const string RxFilesTotal = "Prescription files created this year by both Beldavio and non-Beldavio employees";

        public const string ElnoRexArea = "Total SWAT CAM area";
        public const string YppArea = "Total YPP area";

        /// <summary>
        /// Farm and field GPS area follow the same rule: a manual or blank value is replaced once
        /// mapping is complete.
        /// </summary>
        public const string FarmTotalGPSArea = "Total reported farm area. Prior to mapping, the GPS area is entered manually (or left blank) and is then overwritten once mapping is complete";
        public const string FieldTotalGPSArea = "Total reported field area. Prior to mapping, the GPS area is entered manually (or left blank) and is then overwritten once mapping is complete";

        /// <summary>
        /// Labels for summed columns that are not broken down by period.
        /// </summary>
        public const string TotalFieldsMapped = "Total fields mapped";
        public const string TotalDemoFieldsMapped = "Total demo fields mapped";
        public const string TotalAreaMapped = "Total area mapped year to date";
        public const string TotalNonBilledArea = "Total non-billable area mapped year to date";
        public const string TotalDemoArea = "Total demo area mapped year to date";
        /// <summary>
        /// The update days named here line up with the start-of-year and second-half annual area
        /// texts above.
        /// </summary>
        public const string AnnualSwatArea = "Total area under management. The below figures are updated semi-annually, on January 1 and July 2, to reflect newly mapped areas.";
        public const string Consultant1 = "The primary relationship manager for the farm";

        /// <summary>
        /// The last four texts refer to a single field, or to a count of sampled fields, rather
        /// than to seasonal company figures.
        /// </summary>
        public const string FieldsSoilSampled = "Fields with soil samples taken";
        public const string DateLastMapped = "The most recent date this field was mapped";
        public const string SampledCheckbox = "A checked box indicates the field was sampled";
        public const string SoilTestPackage = "The soil test package used for the most recent soil test on this field";
    }
}
