/*
 * Turns flat PaymentData rows into invoice report groups and builds the ordered charge-type lists
 * used as invoice columns. MakeInvoiceChargePayments groups rows by parent, then by charge type
 * within each parent. It sums amounts and areas, and attaches the owner percentage, the first note
 * and the first depth value. GetChargeTypes and GetPartnerChargeTypes both use
 * GetChargeTypesFromPayments to get the distinct types. They differ in whether cost is kept and
 * whether ordering follows ChargeTypeName or ChargeDescription. The grouping result is a deferred
 * query, so getPercentage and all grouping run again each time it is enumerated.
 */
using DalbeZo.Views.Invoices.DataRows;
using CropRecordsServerDB_Standard.Models.Invoices.InvoicePricing.InvoicePriceLists;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public static  class InvoiceDocumentChargeCreator
{
    /// <summary>
    /// Returns a lazy sequence: a caller that enumerates it twice repeats both groupings and calls
    /// getPercentage twice per parent.
    /// </summary>
    public static IEnumerable<InvoiceReportChargeGroup> MakeInvoiceChargePayments( IEnumerable<PaymentData> paymentsList, string fieldOwner, Func<string, double> getPercentage, bool ignoreCost = false )
    {
        // Rows with the same parent name and GPS acres but different area units form separate
        // groups, because the units are part of the outer key. Anonymous-type keys compare by
        // value.
        var invoiceReportChargePayments =
            paymentsList.GroupBy( paymentData => new {
                                            paymentData.ParentName,
                                            paymentData.ParentAcresGps,
                                            paymentData.ChargeAreaUnits,} )
                        .Select( groupedPayment =>
                                 {
                                     // Inside a parent, rows merge when type name, area flag,
                                     // cost, description and units all match. With ignoreCost the
                                     // cost is replaced by 1, so rows that differ only in price
                                     // merge. Example: two rows of one type costing 5 and 7 with
                                     // amounts 50 and 70 become one charge with amount 120, cost 1
                                     // and count 2. Units always equal the outer key's units here,
                                     // which is why the outer key's value can be passed as the
                                     // charge's area unit.
                                     var invoiceReportCharges = groupedPayment.GroupBy( paymentData => new
                                                                                         {
                                                                                             paymentData.ChargeTypeName,
                                                                                             paymentData.IsAreaBased,
                                                                                             paymentCost = ignoreCost ? 1 : paymentData.ChargeCost,
                                                                                             paymentData.ChargeDescription,
                                                                                             paymentData.ChargeAreaUnits,
                                                                                         } )
                                                            .Select( innerGroupedPayment
                                                                         => new InvoiceReportChargePayment(
                                                                            innerGroupedPayment.Sum( paymentData => paymentData.Amount ),
                                                                            new InvoiceReportChargeType(
                                                                                                     innerGroupedPayment.Key.ChargeTypeName,
                                                                                                     innerGroupedPayment.Key.IsAreaBased,
                                                                                                     innerGroupedPayment.Key.paymentCost,
                                                                                                     innerGroupedPayment.Key.ChargeDescription,
                                                                                                     innerGroupedPayment.Key.ChargeAreaUnits),
                                                                            innerGroupedPayment.Sum( paymentData => paymentData.ChargeArea ),
                                                                            groupedPayment.Key.ChargeAreaUnits,
                                                                            innerGroupedPayment.Count() ) );
                                     // Called once per parent group on each enumeration with the
                                     // parent name, which is the farm name for Beldavio rows and
                                     // the field name or the farm-charge label for partner rows.
                                     var percentageOwned = getPercentage( groupedPayment.Key.ParentName );
                                     // Only the first non-blank note in the parent group is kept.
                                     // In rows from InvoiceDocumentPaymentDataCreator, notes come
                                     // from soil test package rows, so a parent with two soil test
                                     // charges shows only the first package.
                                     var notes = groupedPayment.FirstOrDefault( x => !string.IsNullOrWhiteSpace( x.Notes ) )?.Notes;
                                     // Depth values come from the soil test depth rows, and again
                                     // only the first non-blank one per parent is used.
                                     var depth = groupedPayment.FirstOrDefault( x => !string.IsNullOrWhiteSpace( x.NumberOfDepths ) )?.NumberOfDepths;

                                     return MakeInvoiceReportChargePayment( groupedPayment.Key.ParentName, invoiceReportCharges, groupedPayment.Key.ParentAcresGps, fieldOwner, percentageOwned, groupedPayment.Key.ChargeAreaUnits, notes, depth );
                                 } );

        return invoiceReportChargePayments;
    }

    /// <summary>
    /// The argument order differs between this wrapper and the constructor: the area unit comes
    /// before fieldOwner in the constructor call, so keep both lists in step when adding
    /// parameters.
    /// </summary>
    private static InvoiceReportChargeGroup MakeInvoiceReportChargePayment( string parentName, IEnumerable<InvoiceReportChargePayment> charges, double acresGps, string fieldOwner, double percentageOwned, string areaUnit, string notes, string numberOfDepths )
    {
        return new InvoiceReportChargeGroup( parentName, charges, acresGps, areaUnit, fieldOwner, percentageOwned, notes, numberOfDepths );
    }

    /// <summary>
    /// Orders distinct types by the position of ChargeTypeName in the Beldavio column order. Types
    /// absent from that list go after all listed ones, in first-appearance order. Example: column
    /// order [A, B] and types found in order C, B, A give keys 2+0, 1 and 0, so the result is A, B,
    /// C.
    /// </summary>
    public static IEnumerable<InvoiceReportChargeType> GetChargeTypes( IEnumerable<PaymentData> paymentsList )
    {
        var chargeTypesList = GetChargeTypesFromPayments( paymentsList );
        var columnOrderList = BeldavioInvoiceColumnOrder.GetBeldavioInvoiceColumnOrderList();

        // Types that share a name but differ in cost get the same key, and because OrderBy is
        // stable they keep their relative order.
        return chargeTypesList.OrderBy( x => columnOrderList.Contains( x.ChargeTypeName )
                                                ? columnOrderList.IndexOf( x.ChargeTypeName )
                                                : columnOrderList.Count + chargeTypesList.IndexOf( x ) );
    }

    /// <summary>
    /// Cost is collapsed to 1, so a type priced differently on several rows yields a single column,
    /// and ordering is keyed on ChargeDescription rather than the type name.
    /// </summary>
    public static IEnumerable<InvoiceReportChargeType> GetPartnerChargeTypes( IEnumerable<PaymentData> paymentsList )
    {
        var chargeTypesList = GetChargeTypesFromPayments( paymentsList, true );
        var columnOrderList = PartnerInvoiceColumnOrder.GetPartnerInvoiceColumnOrderList();

        return chargeTypesList.OrderBy( x => columnOrderList.Contains( x.ChargeDescription )
                                                ? columnOrderList.IndexOf( x.ChargeDescription )
                                                : columnOrderList.Count + chargeTypesList.IndexOf( x ) );
    }

    /// <summary>
    /// ToList is required: both callers call IndexOf on this list inside their sort key, and the
    /// list keeps GroupBy's first-appearance order that the fallback keys rely on.
    /// </summary>
    private static List<InvoiceReportChargeType> GetChargeTypesFromPayments( IEnumerable<PaymentData> paymentsList, bool ignoreCost = false )
    {
        return ( from charge in paymentsList
                 group charge by new
                                 {
                                     // The key shape and the ignoreCost substitution match the
                                     // inner grouping in MakeInvoiceChargePayments, so column
                                     // types line up with the charges produced there when the same
                                     // flag is used.
                                     charge.ChargeTypeName,
                                     charge.IsAreaBased,
                                     ChargeCost = ignoreCost ? 1 : charge.ChargeCost,
                                     charge.ChargeDescription,
                                     charge.ChargeAreaUnits,
                                 }
                 into result
                 select new InvoiceReportChargeType( result.Key.ChargeTypeName, result.Key.IsAreaBased, result.Key.ChargeCost,
                                                     result.Key.ChargeDescription, result.Key.ChargeAreaUnits ) ).ToList();
    }
}
