/*
 * Prepares fertilizer products for the iCon controller. For the NH3 fertilizer ID it sets their
 * conversion factor to 1.22 in place, across both standalone and grouped prescriptions.
 * ClearConversionFactors undoes this by setting every product's factor back to 1, whatever the
 * controller.
 */
using CropRecordsPCL.Models.VariableRate.Prescriptions;
using CropRecordsPCL.Prescriptions;
using System.Collections.Generic;
using System.Linq;
using RenraTec.Prescriptions;

namespace CropRecordsPCL.Helper.VariableRate
{
    public static class IconNH3RateAdjuster
    {
        public static void SetConversionFactors(
            IEnumerable<Prescription_Dto> prescriptions,
            IEnumerable<PrescriptionGroup_Dto> groups,
            PrescriptionExportSettingsDto exportSettings)
        {

            // The check is exact and case-sensitive; a null Controller gives null, which is not
            // equal to "iCon", so nothing is changed.
            if (exportSettings.Controller?.MachineControllerName != "iCon")
                return;


            // Products from standalone prescriptions come first, followed by those in every
            // group's prescriptions; the query runs lazily during the loop below.
            var allProducts = prescriptions
                 .SelectMany(rx => rx.PrescriptionData.Products)
                 .Concat(groups
                     .SelectMany(g => g.Prescriptions)
                     .SelectMany(rx => rx.PrescriptionData.Products));



            foreach (var item in allProducts)
            {
                if (item.FertilizerID == SwatConstants.MachineControllers.IconNH3.FertilizerID)
                {
                    // Products with any other FertilizerID keep their existing factor; this method
                    // never resets them.
                    item.ConversionFactor = 1.22;
                }
            }
        }


        public static void ClearConversionFactors(
            IEnumerable<Prescription_Dto> prescriptions,
            IEnumerable<PrescriptionGroup_Dto> groups)
        {

            var allProducts = prescriptions
                 .SelectMany(rx => rx.PrescriptionData.Products)
                 .Concat(groups
                     .SelectMany(g => g.Prescriptions)
                     .SelectMany(rx => rx.PrescriptionData.Products));
            // reset all conversions to 1
            foreach (var item in allProducts)
                item.ConversionFactor = 1;
        }
    }
}
