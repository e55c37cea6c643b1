/*
 * Holds the lowercase string keys for invoice charge types. They are static readonly fields, not
 * constants, so they are read at run time. The key for prescription exports is "prescriptions",
 * not a form of its field name.
 */
namespace CropRecordsServerDB_Standard.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes
{
    public static class InvoiceChargeTypes
    {
        public static readonly string AnnualAcres = "annualacres";
        public static readonly string SwatMaps = "swatmaps";
        public static readonly string VariableRatePrescriptionExports = "prescriptions";
        public static readonly string VariableRateFee = "variableratefee";
        public static readonly string SoilTests = "soiltests";
        public static readonly string Scouting = "scouting";
        public static readonly string Additional = "additional";
        public static readonly string AdditionalFarmServiceAnnualAcres = "additionalfarmserviceannualacres";
        public static readonly string AdditionalFarmServiceSwatMaps = "additionalfarmserviceswatmaps";
    }
}
