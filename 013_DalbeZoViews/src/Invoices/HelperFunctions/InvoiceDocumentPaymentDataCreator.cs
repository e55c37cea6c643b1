/*
 * Flattens a farm's selected field charges and farm charges into PaymentData rows, the input
 * consumed by InvoiceDocumentChargeCreator. Fields with a blank name are dropped, the rest are
 * sorted by name, and each selected charge expands into one to three rows depending on its kind.
 * Farm charge rows follow all field rows. The isPartner flag changes the parent each row is filed
 * under: partner field rows use the field name and field acres, and Beldavio rows use the farm
 * name and farm GPS acres. A final pass renames rows whose type name merely repeats their
 * description.
 */
using CropRecordsPCL.Helper;
using CropRecordsServerDB_Standard.Models.Invoices.InvoicePricing.InvoicePriceLists;
using InvoicePriceListChargeTypes = CropRecordsServerDB_Standard.Models.Invoices.InvoicePricing.InvoicePriceLists.InvoicePriceListChargeTypes;
using DalbeZo.Views.Invoices.DataRows;

namespace DalbeZo.Views.Invoices.HelperFunctions;

public abstract  class InvoiceDocumentPaymentDataCreator
{
    /// <summary>
    /// Matched against ChargeTypeName by exact, case-sensitive comparison in the switch of
    /// GetPaymentData. The other names below label rows this class creates itself.
    /// </summary>
    private const string SwatMapsChargeType = "SWAT MAPS";
    private const string MinMapFeeChargeType = "Min. Map Development Fee (Difference)";
    private const string AddedChargeType = "Added Charge";
    private const string SoilSamplingChargeType = "Soil Tests";
    private const string NewSoilSamplingChargeType = "New Field Soil Tests";
    private const string SoilTestPackageChargeType = "Soil Test Package";
    private const string SoilTestNumberOfDepthsChargeType = "Sampling Depth";
    private const string FarmChargeName = "(Farm Charges)";
    /// <summary>
    /// Fills the amount, cost and area of the extra soil test rows. Unlike zero, NaN makes any Sum
    /// over these rows NaN, so grouped totals for them come out NaN rather than 0.
    /// </summary>
    private const double DefaultDoubleValue = double.NaN;

    /// <summary>
    /// The list is materialised before ResolveAddedChargeTypeNames because that pass mutates the
    /// rows. The iterator methods build new PaymentData objects on each enumeration, so changes
    /// made through a lazy sequence would be lost. Field rows precede farm rows, and the rename
    /// pass sees both.
    /// </summary>
    public static List<PaymentData> GetInvoiceCharges( InvoiceFarmSummaryDocumentData invoiceFarmDocumentData, bool isPartner = false )
    {
        var farmCharges = CreateFarmCharges( invoiceFarmDocumentData, isPartner );
        var charges = CreateFieldCharges( invoiceFarmDocumentData, isPartner ).Concat( farmCharges ).ToList();
        ResolveAddedChargeTypeNames( charges );
        return charges;
    }

    private static IEnumerable<PaymentData> CreateFieldCharges( InvoiceFarmSummaryDocumentData invoiceFarmDocumentData, bool isPartner )
    {
        var stringNaturalComparer = new StringNaturalComparer();
        // Blank-named fields are skipped entirely, so their selected charges never reach the
        // invoice. The rest are sorted with StringNaturalComparer before expansion, which fixes
        // the row order.
        return invoiceFarmDocumentData.Fields.Where( w => !string.IsNullOrWhiteSpace( w.FieldName ) )
                                      .OrderBy( x => x.FieldName, stringNaturalComparer )
                                      .SelectMany( @field => isPartner
                                                                 ? CreatePaymentDataForPartner( @field )
                                                                 : CreatePaymentDataForBeldavio( @field, invoiceFarmDocumentData) );
    }

    private static IEnumerable<PaymentData> CreatePaymentDataForPartner( Invoice_FieldRow_ViewModel field )
    {
        // Each field is its own parent, with its total acres as the parent area, so partner
        // invoices group charges per field.
        return CreatePaymentDataList( field, field.FieldName, field.TotalAcres );
    }

    private static IEnumerable<PaymentData> CreatePaymentDataForBeldavio( Invoice_FieldRow_ViewModel field, InvoiceFarmSummaryDocumentData invoiceFarmDocumentData )
    {
        // Every field of the farm shares the farm as its parent, so Beldavio invoices group the
        // charges of all fields together.
        return CreatePaymentDataList( field, invoiceFarmDocumentData.FarmName, invoiceFarmDocumentData.AcresGps );
    }

    private static IEnumerable<PaymentData> CreateFarmCharges( InvoiceFarmSummaryDocumentData invoiceFarmDocumentData, bool isPartner )
    {
         // Partner farm charges go under the fixed FarmChargeName parent with 0 acres, apart from
         // field parents. Beldavio farm charges share the farm's name and acres with the field
         // rows.
         return invoiceFarmDocumentData.FarmChargePayments.Where( charge => charge.IsSelected )
                                      .SelectMany( filteredCharge => GetFarmChargePaymentData( isPartner ? FarmChargeName : invoiceFarmDocumentData.FarmName, isPartner ? 0 : invoiceFarmDocumentData.AcresGps, filteredCharge ) );
    }

    private static IEnumerable<PaymentData> CreatePaymentDataList( IInvoice_FieldRow_ViewModel field, string parentName, double parentAcresGps )
    {
        // Unselected charges produce no rows at all.
        return field.ChargePayments.Where( charge => charge.IsSelected )
                    .SelectMany( filteredCharge => GetPaymentData( parentName, parentAcresGps, filteredCharge, field ) );
    }

    private static IEnumerable<PaymentData> GetPaymentData( string parentName, double parentAcresGps, Invoice_ChargeRow_ViewModel filteredCharge, IInvoice_FieldRow_ViewModel field )
    {
        // The identifier check runs before the name switch, so these two additional-service
        // identifiers take this path even when the name would match a case below.
        if ( filteredCharge.ChargeTypeIdentifier == InvoicePriceListChargeTypes.InvoiceChargeTypes.AdditionalFarmServiceSwatMaps ||
             filteredCharge.ChargeTypeIdentifier == InvoicePriceListChargeTypes.InvoiceChargeTypes.AdditionalFarmServiceAnnualAcres )
        {
            return GetAdditionalFarmServicesTypePaymentData( parentName, parentAcresGps, filteredCharge );
        }

        switch ( filteredCharge.ChargeTypeName )
        {
            case SwatMapsChargeType:
                return GetSwatMapsChargeTypePaymentData( parentName, parentAcresGps, filteredCharge );
            
            case AddedChargeType:
                return GetAddedChargeTypePaymentData( parentName, parentAcresGps, filteredCharge );

            case SoilSamplingChargeType:
            case NewSoilSamplingChargeType:
                // Only soil test kinds need the field's package list, which fills their package
                // and depth rows.
                return GetSoilTestTypePaymentData( parentName, parentAcresGps, filteredCharge, field.SoilTestPackages );

            default:
                return GetDefaultChargeTypePaymentData( parentName, parentAcresGps, filteredCharge );
        }
    }

    private static IEnumerable<PaymentData> GetAdditionalFarmServicesTypePaymentData( string parentName, double parentAcresGps, Invoice_ChargeRow_ViewModel filteredCharge)
    {
        // The description fills both the type-name and description slots, so the row's type name
        // equals its description. The fixed lowercase string goes where other paths pass
        // ChargeCostTypeName.
        yield return new PaymentData( parentName,
                                      filteredCharge.Amount,
                                      filteredCharge.ChargeCost,
                                      filteredCharge.ChargeDescription,
                                      "additionalfarmservice",
                                      filteredCharge.ChargeAcres,
                                      filteredCharge.ChargeDescription,
                                      parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );
    }

    private static IEnumerable<PaymentData> GetSwatMapsChargeTypePaymentData( string parentName, double parentAcresGps, Invoice_ChargeRow_ViewModel filteredCharge )
    {
        // When the billed Amount exceeds the computed cost, the shortfall is split off as a
        // separate minimum-fee row priced at MinimumCharge. Example: Amount 500 and CalculatedCost
        // 380 yield a 120 row labelled MinMapFeeChargeType, then a 380 row. With Amount 300 and
        // CalculatedCost 380, only the second row is produced, still carrying 380.
        if ( filteredCharge.Amount - filteredCharge.CalculatedCost > 0 )
        {
            yield return new PaymentData( parentName,
                                          filteredCharge.Amount - filteredCharge.CalculatedCost,
                                          filteredCharge.MinimumCharge,
                                          MinMapFeeChargeType,
                                          MinMapFeeChargeType,
                                          filteredCharge.ChargeAcres,
                                          MinMapFeeChargeType,
                                          parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );
        }

        // This row carries CalculatedCost, not Amount, so the two rows together sum back to Amount
        // whenever the difference is positive.
        yield return new PaymentData( parentName,
                                      filteredCharge.CalculatedCost,
                                      filteredCharge.ChargeCost,
                                      filteredCharge.ChargeTypeName,
                                      filteredCharge.ChargeCostTypeName,
                                      filteredCharge.ChargeAcres,
                                      filteredCharge.ChargeDescription,
                                      parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );
    }

    private static IEnumerable<PaymentData> GetAddedChargeTypePaymentData( string parentName, double parentAcresGps, Invoice_ChargeRow_ViewModel filteredCharge )
    {
        // Uses the description as the type name, which ResolveAddedChargeTypeNames later replaces
        // with the most common real type name for that description when one exists.
        yield return new PaymentData( parentName,
                                      filteredCharge.Amount,
                                      filteredCharge.ChargeCost,
                                      filteredCharge.ChargeDescription,
                                      filteredCharge.ChargeCostTypeName,
                                      filteredCharge.ChargeAcres,
                                      filteredCharge.ChargeDescription,
                                      parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );
    }

    private static IEnumerable<PaymentData> GetSoilTestTypePaymentData( string parentName,
                                                                        double parentAcresGps,
                                                                        Invoice_ChargeRow_ViewModel filteredCharge, List<InvoiceFieldSoilTestPackage> soilTestPackages )
    {
        // Each soil test charge yields three rows in a fixed order: the charge itself, a package
        // row and a depth row. The extra two copy the cost-type fields but carry NaN for amount,
        // cost and area.
        yield return new PaymentData( parentName,
                                      filteredCharge.Amount,
                                      filteredCharge.ChargeCost,
                                      filteredCharge.ChargeTypeName,
                                      filteredCharge.ChargeCostTypeName,
                                      filteredCharge.ChargeAcres,
                                      filteredCharge.ChargeDescription,
                                      parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );

        // Packages are matched by charge id; with no match, both Notes and NumberOfDepths below
        // end up null.
        var soilTestPackage = soilTestPackages.FirstOrDefault( x => x.InvoiceChargeId == filteredCharge.InvoiceChargeID );

        var soilTestPackagePaymentData = MakeAdditionalSoilTestPaymentData( parentName, parentAcresGps, filteredCharge, SoilTestPackageChargeType );
        // InvoiceDocumentChargeCreator takes the first non-blank Notes in each parent group, which
        // is how the package name reaches the report.
        soilTestPackagePaymentData.Notes = soilTestPackage?.SoilTestPackage;

        yield return soilTestPackagePaymentData;

        var soilTestNumberOfDepthsPaymentData =
            MakeAdditionalSoilTestPaymentData( parentName, parentAcresGps, filteredCharge, SoilTestNumberOfDepthsChargeType );
        // Likewise, the first non-blank NumberOfDepths per parent group becomes the group's depth
        // value.
        soilTestNumberOfDepthsPaymentData.NumberOfDepths = soilTestPackage?.SoilTestNumberOfDepths;

        yield return soilTestNumberOfDepthsPaymentData;
    }

    /// <summary>
    /// The chargeType string fills both the type-name and description slots. These rows are
    /// therefore excluded from the rename map, but they can be renamed if another row carries that
    /// description with a different type name.
    /// </summary>
    private static PaymentData MakeAdditionalSoilTestPaymentData( string parentName, double parentAcresGps, Invoice_ChargeRow_ViewModel filteredCharge, string chargeType )
    {
        return new PaymentData( parentName, DefaultDoubleValue, DefaultDoubleValue, chargeType, filteredCharge.ChargeCostTypeName,
                                DefaultDoubleValue, chargeType, parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );
    }

    private static IEnumerable<PaymentData> GetDefaultChargeTypePaymentData( string parentName, double parentAcresGps, Invoice_ChargeRow_ViewModel filteredCharge )
    {
        yield return new PaymentData( parentName, filteredCharge.Amount,
                                      filteredCharge.ChargeCost,
                                      filteredCharge.ChargeTypeName,
                                      filteredCharge.ChargeCostTypeName,
                                      filteredCharge.ChargeAcres,
                                      filteredCharge.ChargeDescription,
                                      parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );
    }

    /// <summary>
    /// The parent acres are passed as the charge area too, so a farm charge's area is the farm's
    /// GPS acres, or 0 on partner invoices.
    /// </summary>
    private static IEnumerable<PaymentData> GetFarmChargePaymentData( string parentName, double parentAcresGps, Invoice_FarmChargeRow_ViewModel filteredCharge )
    {
        yield return new PaymentData( parentName, filteredCharge.Amount,
                                      filteredCharge.ChargeCost,
                                      filteredCharge.ChargeDescription,
                                      filteredCharge.ChargeCostTypeName,
                                      parentAcresGps,
                                      filteredCharge.ChargeDescription,
                                      parentAcresGps, filteredCharge.ChargeAcresUnit, filteredCharge.ChargeTypeIdentifier, filteredCharge.ChargeCostTypeIdentifier );
    }

    /// <summary>
    /// Maps each description to the most frequent ChargeTypeName among rows whose type name is
    /// non-blank and differs from the description. Rows whose type name just repeats their
    /// description then get the mapped name. Example: description Lime on two rows typed Spreading
    /// and one typed Other maps to Spreading, so an added charge with type and description Lime
    /// becomes Spreading. Descriptions match case-insensitively, type names are counted
    /// case-sensitively, and a tie goes to the first name seen because OrderByDescending is stable.
    /// </summary>
    private static void ResolveAddedChargeTypeNames( List<PaymentData> charges )
    {
        // Rows entering the map need a non-null ChargeDescription, because ToDictionary throws on
        // a null key.
        var additionalChargeTypeMap = charges
            .Where( c => !string.Equals( c.ChargeTypeName, c.ChargeDescription, StringComparison.OrdinalIgnoreCase )
                      && !string.IsNullOrWhiteSpace( c.ChargeTypeName ) )
            .GroupBy( c => c.ChargeDescription, StringComparer.OrdinalIgnoreCase )
            .ToDictionary(
                g => g.Key,
                g => g.GroupBy( c => c.ChargeTypeName )
                      .OrderByDescending( g2 => g2.Count() )
                      .First().Key,
                StringComparer.OrdinalIgnoreCase );

        foreach ( var charge in charges )
        {
            // Rows with their own distinct type name are left alone; only self-named rows are
            // looked up.
            if ( string.Equals( charge.ChargeTypeName, charge.ChargeDescription, StringComparison.OrdinalIgnoreCase )
              && additionalChargeTypeMap.TryGetValue( charge.ChargeDescription, out var realChargeTypeName ) )
            {
                charge.ChargeTypeName = realChargeTypeName;
            }
        }
    }
}
