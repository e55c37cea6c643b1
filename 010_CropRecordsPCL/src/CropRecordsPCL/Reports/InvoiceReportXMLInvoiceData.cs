/*
 * Turns one invoice document into an XML element tree for a report. ReportDataToXml picks the
 * Beldavio or partner path by the document's runtime type. Each path lists the charge types and
 * charge groups, splits the types into tables of at most five columns sharing one area unit, and
 * wraps the tables in company-level totals. In each table, charge type elements carry totals
 * weighted by ownership percentage, and payment elements carry charges whose column indexes line
 * up with those types. The field-owner flag set by the partner path shifts every column index by
 * one, and the soil test totaller is fed in both paths but written only for partners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System.Xml.Linq;

namespace CropRecordsPCL.Reports
{
    public class InvoiceReportXMLInvoiceData
    {
        /// <summary>
        /// Widest table: charge types are chunked into groups of this many, and shorter tables are
        /// padded with placeholder columns up to it.
        /// </summary>
        const int ChargeTypeGroupMaxAmount = 5;
        const string SoilTestPackageChargeType = "Soil Test Package";
        readonly IInvoiceDocument _invoiceDocumentData;
        /// <summary>
        /// When true, every ChargeColumnIndex moves up by one, leaving room for a field owner
        /// column; only HandlePartnerInvoice sets it.
        /// </summary>
        bool _isSplitByFieldOwner = false;
        /// <summary>
        /// Created once per instance, so every call of ReportDataToXml passes its charges to this
        /// same totaller.
        /// </summary>
        InvoiceReportSoilTestPackageTotaller _soilTestPackageTotaller = new InvoiceReportSoilTestPackageTotaller();
        public InvoiceReportXMLInvoiceData(IInvoiceDocument invoiceDocumentData)
        {
            _invoiceDocumentData = invoiceDocumentData;
        }

        /// <summary>
        /// Only Beldavio and partner documents are supported. Any other IInvoiceDocument type
        /// throws instead of producing partial XML.
        /// </summary>
        public XElement ReportDataToXml() =>
            _invoiceDocumentData switch
            {
                BeldavioInvoiceDocument beldavioInvoice => HandleBeldavioInvoice(beldavioInvoice),
                PartnerInvoiceDocument partnerInvoice => HandlePartnerInvoice(partnerInvoice),
                _ => throw new TypeLoadException("Type not found")
            };

        XElement HandleBeldavioInvoice(BeldavioInvoiceDocument invoice)
        {
            var chargeTypes = invoice.Company.ChargeTypes.ToList();
            var charges = invoice.Company.Payments.ToList();
            // Tables are built from the unfiltered charge groups; each table later gets its own
            // filtered copies of the groups.
            var tables = SplitIntoMultipleTablesIfHasMoreThanFiveColumns(chargeTypes, charges);
            // The totaller is fed here too, but the Beldavio output has no soil test element.
            _soilTestPackageTotaller.AddInvoiceReportChargeGroups(charges);

            return CreateElement("Invoice",
                         CreateInvoiceTotalElement(invoice.InvoiceTotal),
                        CreateElement("InvoiceType", "Beldavio"),
                        CreateElement("Country", invoice.Country),
                        CreateCompanyElementForBeldavio(invoice, tables)
            );
        }

        XElement HandlePartnerInvoice(PartnerInvoiceDocument invoice)
        {
            // Set before any table is built because the column offsets read it. The Beldavio path
            // never sets it, so its columns always start at 3.
            _isSplitByFieldOwner = !string.IsNullOrWhiteSpace(invoice.FieldOwner);
            var chargeTypes = invoice.Farm.ChargeTypes.ToList();
            var charges = invoice.Farm.Payments.ToList();
            var tables = SplitIntoMultipleTablesIfHasMoreThanFiveColumns(chargeTypes, charges);
            _soilTestPackageTotaller.AddInvoiceReportChargeGroups(charges);

            return CreateElement("Invoice",
                                CreateInvoiceTotalElement(invoice.InvoiceTotal),
                                CreateElement("InvoiceType", "Partner"),
                                CreateCompanyElementForPartner(invoice, tables),
                                CreateSoilTestPackagesElement(_soilTestPackageTotaller)
                );
        }

        XElement CreateInvoiceTotalElement(string total) =>
            CreateElement("InvoiceTotal", total);

        XElement CreateSoilTestPackagesElement(InvoiceReportSoilTestPackageTotaller soilTestPackageTotaller)
        {
            // CreateElement drops null children, so the partner invoice simply has no
            // SoilTestPackageTotals element when no package totals exist.
            if (soilTestPackageTotaller == null) return null;
            if (soilTestPackageTotaller.PackageTotals.Count == 0) return null;

            return CreateElement("SoilTestPackageTotals",
                soilTestPackageTotaller.PackageTotals.Select(pt => CreateSingleSoilTestPackagesTotal(pt)));

        }

        XElement CreateSingleSoilTestPackagesTotal(InvoiceReportSoilTestPackageTotal soilTestPackageTotal)
        {
            return CreateElement("SoilTestPackageTotal",
                    CreateElement("PackageName", soilTestPackageTotal.PackageName),
                    CreateElement("NumberOfDepths", soilTestPackageTotal.NumberOfDepths),
                    CreateElement("PackageCount", soilTestPackageTotal.PackageCount),
                    CreateElement("TotalAcres", FormatToOneDecimalPlace(soilTestPackageTotal.TotalAcres)),
                    CreateElement("AcresUnit", soilTestPackageTotal.AcresUnit)
                    );
        }

        XElement CreateCompanyElementForBeldavio(BeldavioInvoiceDocument invoice, XElement chargesData) =>
            CreateElement("Company",
                        CreateElement("CompanyName", invoice.Company.CompanyName),
                        CreateElement("StatusText", invoice.StatusText),
                        CreateElement("CompanySubTotal", FormatToDoubleDecimalPlaces(invoice.Company.CompanySubTotal)),
                        CreateElement("CompanyTotal", FormatToDoubleDecimalPlaces(invoice.Company.CompanySubTotal)),
                        CreateElement("TotalAcresGPS", FormatToOneDecimalPlace(invoice.Company.Payments.Sum(x => x.AcresGPS))),
                        chargesData
            );

        XElement CreateCompanyElementForPartner(PartnerInvoiceDocument invoice, XElement farmChargesData)
        {
            // One of the two elements is always emitted: FieldOwner with the name, or an empty
            // NoFieldOwner.
            var fieldOwnerData = _isSplitByFieldOwner
                ? CreateElement("FieldOwner", invoice.FieldOwner)
                : CreateElement("NoFieldOwner");

            return CreateElement("Company",
                        CreateElement("FarmName", invoice.Farm.FarmName),
                        CreateElement("StatusText", invoice.StatusText),
                        fieldOwnerData,
                        CreateElement("FarmTotal", FormatToDoubleDecimalPlaces(invoice.Farm.FarmTotal)),
                        CreateElement("TotalAnnualSwatMapAcres", FormatToDoubleDecimalPlaces(invoice.Farm.TotalAnnualSwatMapAcres + invoice.Farm.TotalNewSwatMapAcres)),
                        CreateElement("TotalNewSwatMapAcres", FormatToDoubleDecimalPlaces(invoice.Farm.TotalNewSwatMapAcres)),
                        CreateTotalAcresGPSElement(invoice),
                        farmChargesData
            );
        }

        XElement CreateTotalAcresGPSElement(PartnerInvoiceDocument invoice)
        {
            const string FarmChargesParentName = "(Farm Charges)";
            // Groups whose ParentName is exactly this label are left out of the acreage sum; the
            // comparison is ordinal and case-sensitive.
            var areaBaseFarmChargesParent = invoice.Farm.Payments.Where(x => x.ParentName != FarmChargesParentName);
            var totalAcresGPS = areaBaseFarmChargesParent.Sum(x => x.AcresGPS);

            return CreateElement("TotalAcresGPS", FormatToOneDecimalPlace(totalAcresGPS));
        }

        XElement SplitIntoMultipleTablesIfHasMoreThanFiveColumns(List<InvoiceReportChargeType> chargeTypes, List<InvoiceReportChargeGroup> charges)
        {
            var normalizedChargeTypes = GroupChargeTypes(chargeTypes);
            var tables = CreateTables(normalizedChargeTypes, charges);
            // Each table's AreaUnit comes from its first charge type, and GroupChargeTypes never
            // yields an empty group. ChargeTypesToXml runs before ChargesToXml because it pads the
            // shared list, and the payments then take their column indexes from the padded list.
            return CreateElement("Tables",
                        tables.Select(table => CreateElement("Table",
                                CreateElement("AreaUnit",
                                        table.Item1.First().AreaUnit.CapitalizeFirstCharacter()
                                ),
                                ChargeTypesToXml(table.Item1, table.Item2),
                                ChargesToXml(table.Item2, table.Item1)
                        ))
            );
        }


        List<List<InvoiceReportChargeType>> GroupChargeTypes(List<InvoiceReportChargeType> chargeTypes)
        {
            // Keys on both the chunk number and the area unit, keeping first-seen order. Seven
            // types where the first five are acres and the last two hectares give [0..4] and
            // [5,6]; five types with units acres, ha, acres, acres, ha give [0,2,3] and [1,4], so
            // a table can hold fewer than five.
            return chargeTypes
                .Select((type, index) => new { type, index })
                .GroupBy(x => new { Index = x.index / ChargeTypeGroupMaxAmount, x.type.AreaUnit })
                .Select(g => g.Select(x => x.type).ToList())
                .ToList();
        }

        IEnumerable<(List<InvoiceReportChargeType>, List<InvoiceReportChargeGroup>)> CreateTables(List<List<InvoiceReportChargeType>> groupedChargeTypes, List<InvoiceReportChargeGroup> charges)
        {
            // Lazy: each table's charges are filtered only when the Tables element enumerates this
            // sequence.
            return groupedChargeTypes.Select(listOfChargeTypes =>
            {
                var validCharges = GetValidCharges(listOfChargeTypes, charges);
                return (listOfChargeTypes, validCharges);
            });
        }

        List<InvoiceReportChargeGroup> GetValidCharges(List<InvoiceReportChargeType> listOfChargeTypes, List<InvoiceReportChargeGroup> charges)
        {
            // Each charge group is rebuilt with only the charges whose type belongs to this table,
            // copying its other values; a group left with no charges is dropped from the table.
            // Membership uses List.Contains, so it follows InvoiceReportChargeType's equality.
            return charges
                .Select(c => new { Group = c, ValidCharges = c.Charges.Where(y => listOfChargeTypes.Contains(y.ChargeType)).ToList() })
                .Where(c => c.ValidCharges.Any())
                .Select(c =>
                    new InvoiceReportChargeGroup(
                        c.Group.ParentName,
                        c.ValidCharges,
                        c.Group.AcresGPS,
                        c.Group.AreaUnit,
                        c.Group.FieldOwner,
                        c.Group.PercentageOwned,
                        c.Group.Notes,
                        c.Group.NumberOfDepths))
                .ToList();
        }

        XElement ChargeTypesToXml(List<InvoiceReportChargeType> chargeTypes, List<InvoiceReportChargeGroup> charges)
        {
            // Pads the caller's list in place, so ChargesToXml for this table sees the same five
            // columns.
            FillEmptyChargeTypes(chargeTypes);

            return CreateElement("ChargeTypes",
                chargeTypes.Select(ct => CreateChargeTypeElement(ct, charges, chargeTypes.IndexOf(ct)))
            );
        }

        void FillEmptyChargeTypes(List<InvoiceReportChargeType> chargeTypes)
        {
            // With 2 real types, i runs 2 to 4 and adds EmptyColumn2, EmptyColumn3 and
            // EmptyColumn4; a list already holding five is left as is.
            for (var i = chargeTypes.Count(); i < ChargeTypeGroupMaxAmount; i++)
            {
                chargeTypes.Add(new InvoiceReportChargeType($"EmptyColumn{i}", false, 0, "", ""));
            }
        }

        XElement CreateChargeTypeElement(InvoiceReportChargeType chargeType, List<InvoiceReportChargeGroup> charges, int index)
        {
            return CreateElement("ChargeType",
                CreateElement("ChargeTypeName", chargeType.ChargeTypeName),
                CreateElement("ChargeDescription", chargeType.ChargeDescription),
                CreateElement("IsAreaBased", chargeType.IsAreaBased),
                CreateElement("ChargeCost", FormatToDoubleDecimalPlaces(chargeType.ChargeCost)),
                CreateElement("ChargeColumnIndex", index + (_isSplitByFieldOwner ? 4 : 3)),
                CreateQuantityByTypeElement(chargeType, charges),
                CreateAcresByTypeElement(chargeType, charges),
                CreateTotalByTypeElement(chargeType, charges)
            );
        }

        /// <summary>
        /// Picks the number to total from one payment; quantity, acres and amount each pass their
        /// own selector.
        /// </summary>
        delegate double ChargePropertySelector(InvoiceReportChargePayment charge);

        XElement CreateElementByType(string elementName, InvoiceReportChargeType chargeType, List<InvoiceReportChargeGroup> charges, ChargePropertySelector selector, Func<double, string> formatter)
        {

            // Payments match a column by name and by cost, so one name at two prices totals
            // separately. Each group's sum is scaled by its PercentageOwned: 10 at 100% plus 4 at
            // 50% gives 10 + 2 = 12. A column with no matching payments totals 0.
            var value = charges
                .SelectMany(chargeGroup => chargeGroup.Charges.Select(chargePayment => new { chargePayment, chargeGroup.PercentageOwned }))
                .Where(x => x.chargePayment.ChargeType.ChargeTypeName == chargeType.ChargeTypeName && Math.Abs(x.chargePayment.ChargeType.ChargeCost - chargeType.ChargeCost) < 0.001) // Accounts for double precision errors
                .GroupBy(y => y.PercentageOwned)
                .Sum(group => group.Sum(x => selector(x.chargePayment)) * (group.Key / 100));
            return CreateElement(elementName, formatter(value));
        }

        XElement CreateQuantityByTypeElement(InvoiceReportChargeType chargeType, List<InvoiceReportChargeGroup> charges) =>
        CreateElementByType("QuantityByType", chargeType, charges, charge => charge.Quantity, FormatDoubleWithMinimalPrecision);

        XElement CreateAcresByTypeElement(InvoiceReportChargeType chargeType, List<InvoiceReportChargeGroup> charges) =>
            CreateElementByType("AcresByType", chargeType, charges, charge => charge.AcresGPS, FormatToOneDecimalPlace);

        XElement CreateTotalByTypeElement(InvoiceReportChargeType chargeType, List<InvoiceReportChargeGroup> charges) =>
            CreateElementByType("TotalByType", chargeType, charges, charge => charge.ChargeAmount, FormatToDoubleDecimalPlaces);


        XElement ChargesToXml(List<InvoiceReportChargeGroup> charges, List<InvoiceReportChargeType> chargeTypes) =>
            CreateElement("Payments",
                charges.Select(p => CreatePaymentElement(p, chargeTypes))
            );

        /// <summary>
        /// The payment lists only the charges kept for this table, so its Total covers just those
        /// columns.
        /// </summary>
        XElement CreatePaymentElement(InvoiceReportChargeGroup chargeGroup, List<InvoiceReportChargeType> chargeTypes) =>
            CreateElement("Payment",
                    CreateElement("ParentName", chargeGroup.ParentName),
                    CreateElement("AcresGPS", FormatToOneDecimalPlace(chargeGroup.AcresGPS)),
                    CreateElement("FieldOwner", chargeGroup.FieldOwner),
                    CreateElement("PercentageOwned", FormatToDoubleDecimalPlaces(chargeGroup.PercentageOwned)),
                    CreateTotalElement(chargeGroup),
                    CreateElement("Charges", chargeGroup.Charges.Select(c => CreateChargeElement(c, chargeTypes, chargeGroup)))
            );

        XElement CreateTotalElement(InvoiceReportChargeGroup chargeGroup)
        {
            var chargeSubTotal = chargeGroup.Charges.Sum(x => x.ChargeAmount);
            // Amounts 200 and 50 at 40% owned give 250 * 40 / 100 = 100.00.
            var total = chargeSubTotal * chargeGroup.PercentageOwned / 100;

            return CreateElement("Total", FormatToDoubleDecimalPlaces(total));

        }

        XElement CreateChargeElement(InvoiceReportChargePayment charge, List<InvoiceReportChargeType> chargeTypes, InvoiceReportChargeGroup chargeGroup) =>
            CreateElement("Charge",
                CreateElement("ChargeTypeName", charge.ChargeType.ChargeTypeName),
                CreateElement("IsAreaBased", charge.ChargeType.IsAreaBased),
                CreateElement("Quantity", FormatQuantityByPercentageOwned(charge.Quantity, chargeGroup.PercentageOwned)),
                CreateElement("AcresGPS", FormatAreaByPercentageOwned(charge.AcresGPS, chargeGroup.PercentageOwned)),
                CreateChargeColumnIndexElement(charge, chargeTypes),
                CreateElement("ChargeAmount", FormatToDoubleDecimalPlaces(charge.ChargeAmount)),
                CreateElement("ChargeCost", FormatToDoubleDecimalPlaces(charge.ChargeType.ChargeCost)),
                CreateElement("Notes", chargeGroup.Notes),
                CreateElement("NumberOfDepths", chargeGroup.NumberOfDepths)
            );

        XElement CreateChargeColumnIndexElement(InvoiceReportChargePayment charge, List<InvoiceReportChargeType> chargeTypes)
        {
            // Matches on exact name and cost, unlike the 0.001 tolerance in CreateElementByType; a
            // charge absent from the list gets IndexOf -1 and so an index of 2, or 3 when split by
            // field owner.
            var chargeTypeTuples = chargeTypes.Select(x => (x.ChargeTypeName, x.ChargeCost)).ToList();
            var index = chargeTypeTuples.IndexOf((charge.ChargeType.ChargeTypeName, charge.ChargeType.ChargeCost)) + (_isSplitByFieldOwner ? 4 : 3);
            return CreateElement("ChargeColumnIndex", index);
        }

        /// <summary>
        /// Null children are filtered out, letting optional parts such as the soil test totals be
        /// passed as null.
        /// </summary>
        XElement CreateElement(string elementName, params object[] content) => new XElement(elementName, content.Where(c => c != null));

        string FormatAreaByPercentageOwned(double value, double percentageOwned)
        {
            // 80 acres at 25% owned gives 20.0.
            var formattedValue = value * percentageOwned / 100;
            return FormatToOneDecimalPlace(formattedValue);
        }

        string FormatQuantityByPercentageOwned(double value, double percentageOwned) =>
            FormatDoubleWithMinimalPrecision(value * percentageOwned / 100);

        static string FormatDoubleWithMinimalPrecision(double value)
        {
            const double maxDecimalPlaces = 4;
            // G4 means four significant digits, not decimal places: 12.5 stays 12.5, 1234.56
            // becomes 1235, and 12345.6 switches to exponent form 1.235E+04.
            var formattedValue = value.ToString("G" + maxDecimalPlaces.ToString());
            // Zeros are trimmed only when a '.' is present, so 100 keeps its zeros while a
            // trailing '.' left by trimming is removed too.
            formattedValue = formattedValue.Contains('.') ? formattedValue.TrimEnd('0').TrimEnd('.') : formattedValue;
            return formattedValue;
        }

        string FormatToOneDecimalPlace(double value) =>
            $"{value:N1}";

        string FormatToDoubleDecimalPlaces(double value) =>
            $"{value:N2}";
    }
}
