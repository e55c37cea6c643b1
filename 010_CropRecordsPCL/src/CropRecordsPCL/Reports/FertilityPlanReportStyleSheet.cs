/*
 * Builds an XSL-FO stylesheet for the fertility plan report and saves it to a file. Every dynamic
 * value in the stylesheet is an XPath under Report, resolved later against the report XML; only
 * blend titles, blend units and crop years are written in as fixed text. BuildStyleSheetData first
 * reduces a plan to its crop year, its area unit and one column per plan blend. SaveAs then adds
 * the footer and appends the header, farm summary, field summary and product summary to the body
 * in that order. The field summary puts at most six product columns in one table and spreads more
 * across stacked tables; each table keeps the field name column, area and crop columns appear only
 * in the first, and actuals, cost and totals appear only in the last.
 */
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CropRecordsPCL.Reports
{
    [CropRecordsPCL.SRDITransient]
    public class FertilityPlanReportStyleSheet
    {
        #region Private Fields

        /// <summary>
        /// Holds the ReportsHelper passed to the constructor; its only use here is running blend
        /// titles and units through CleanXML before they are written as literal header text.
        /// </summary>
        private ReportsHelper ho;

        // Color constants
        private const string OrangeColor = "#EA5725";
        private const string AlternateRowGray = "#F0F0F0";
        /// <summary>
        /// Decides between one field summary table and several. With 6, a plan of 6 blends stays in
        /// one table and 7 blends become two tables of 6 and 1. It also selects the body style used
        /// by every wrapped table.
        /// </summary>
        private const int MaxProductColumnsPerRow = 6;
        /// <summary>
        /// Smallest font size the field tables may use, also applied to the unit sub-headings.
        /// ClampFontSize parses it by stripping "pt", so it must remain an integer followed by pt.
        /// </summary>
        private const string MinFontSize = "9pt";

        #endregion

        #region Public Constructors

        /// <summary>
        /// Only stores the helper; nothing is built until SaveAs is called.
        /// </summary>
        public FertilityPlanReportStyleSheet(ReportsHelper reportsHelper)
        {
            ho = reportsHelper;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reduces the plan to column data with BuildStyleSheetData and then builds. Use the other
        /// overload when the column data is already prepared.
        /// </summary>
        public void SaveAs(string fileName, Models.IFertilityPlan fp, XSLFO_PageSize pageSize, bool includePricing)
        {
            SaveAs(fileName, BuildStyleSheetData(fp), pageSize, includePricing);
        }

        /// <summary>
        /// Builds a new stylesheet on every call, so calls share no layout state. includePricing
        /// adds the cost column and its header, the average cost totals and the product price
        /// column. The column sets it drives in the header, detail rows and totals must agree, or
        /// cells will not line up with columns.
        /// </summary>
        public void SaveAs(string fileName, FertilityPlanReport.FertilityPlanStyleSheetData data, XSLFO_PageSize pageSize, bool includePricing)
        {
            XSLFO_StyleSheet stylesheet1 = new XSLFO_StyleSheet();
            stylesheet1.Portrait = true;
            // The footer lives in the region-after. Its 0.8cm extent fits inside the body region's
            // 1.2cm bottom margin, so footer and body text do not overlap, and the 0.5cm page
            // margin lies below both.
            stylesheet1.LayoutMaster.MarginBottom = "0.5cm";
            stylesheet1.LayoutMaster.RegionBodyMarginBottom = "1.2cm";
            stylesheet1.LayoutMaster.RegionAfterExtent = "0.8cm";

            // The footer goes to the page footer region. Each remaining call appends tables to
            // ReportBody, so reordering these calls reorders the sections.
            AddPageFooter(stylesheet1);
            AddReportHeader(stylesheet1);

            AddFarmSummarySection(stylesheet1);

            AddFieldSummarySection(data, stylesheet1, includePricing);

            AddProductSummarySection(stylesheet1, includePricing);

            // Writes the assembled stylesheet at the requested page size; orientation was fixed to
            // portrait above.
            stylesheet1.SaveAs(fileName, pageSize);
        }

        #endregion

        #region Public Methods -- Factory

        /// <summary>
        /// Produces one BlendColumnInfo per plan blend, in enumeration order, so column index i
        /// corresponds to the plan's i-th blend. A blend with neither a BlendID nor a FertilizerID
        /// still gets a column, with Title and Units left at the new object's defaults.
        /// </summary>
        public static FertilityPlanReport.FertilityPlanStyleSheetData BuildStyleSheetData(Models.IFertilityPlan fp)
        {
            var data = new FertilityPlanReport.FertilityPlanStyleSheetData
            {
                CropYear   = fp.CropYear,
                AcresUnit  = fp.IFarm.AcresUnit
            };

            foreach (var fertilityPlanBlend in fp.IFertilityPlanBlends())
            {
                FertilityPlanReport.FertilityPlanStyleSheetData.BlendColumnInfo blend =
                    new FertilityPlanReport.FertilityPlanStyleSheetData.BlendColumnInfo();

                // A set BlendID wins: the blend's description and default units are used even when
                // a FertilizerID is also set.
                if (fertilityPlanBlend.BlendID != Guid.Empty)
                {
                    blend.Title = fertilityPlanBlend.IBlend.Description;
                    blend.Units = fertilityPlanBlend.IBlend.DefaultUnits;
                }
                else if (fertilityPlanBlend.FertilizerID != Guid.Empty)
                {
                    Models.IFertilizer fertilizer = fertilityPlanBlend.IFertilizer;
                    // The farm's area unit decides whether the fertilizer's metric or imperial
                    // default units head the column.
                    bool isMetric = Models.IFertilizer_Manager.IsMetric(fp.IFarm.AcresUnit);
                    blend.Title = fertilizer.FertilizerName;
                    blend.Units = isMetric ? fertilizer.DefaultUnitsMetric : fertilizer.DefaultUnits;
                }

                data.BlendColumns.Add(blend);
            }

            return data;
        }

        #endregion

        #region Private Methods - Styles

        /// <summary>
        /// Appends a two-column table. The left cell stacks the bold report title, the plan title
        /// from Report/FertilityPlanTitle and the farm name; the right cell shows the consultant
        /// logo, right-aligned. The widths 200 and 50 total 250, the same width used by section
        /// headers, the product table and the footer.
        /// </summary>
        private void AddReportHeader(XSLFO_StyleSheet stylesheet1)
        {
            XSLFO_Table rptHeaderTable = new XSLFO_Table();
            // Let fixed table layout to prevent automatic width expansion
            rptHeaderTable.TableLayout = "fixed";
            rptHeaderTable.SpaceAfterOptimum = "6pt";
            rptHeaderTable.Columns.Add(new XSLFO_TableColumn(200));
            rptHeaderTable.Columns.Add(new XSLFO_TableColumn(50));

            XSLFO_TableRow rptHeaderRow = new XSLFO_TableRow();
            XSLFO_TableCell cell1 = new XSLFO_TableCell();
            cell1.DisplayAlign = "before";

            XSLFO_Block title_block = new XSLFO_Block();
            title_block.textalign = "left";
            title_block.fontsize = "20px";
            title_block.fontfamily = "sans-serif";

            XSLFO_Inline title_label_inline = new XSLFO_Inline();
            title_label_inline.FontWeight = "bold";
            title_label_inline.Items.Add(new XSLFO_String("Fertility Plan Report"));
            title_block.Items.Add(title_label_inline);

            XSLFO_Inline title_value_inline = new XSLFO_Inline();
            title_value_inline.FontWeight = "normal";
            title_value_inline.Items.Add(new XSLFO_String(" - "));
            title_value_inline.Items.Add(new XSLFO_ValueOf("Report/FertilityPlanTitle"));
            title_block.Items.Add(title_value_inline);

            cell1.Blocks.Add(title_block);

            XSLFO_Block farmInfo_block = new XSLFO_Block();
            farmInfo_block.textalign = "left";
            farmInfo_block.paddingtop = "2pt";
            farmInfo_block.fontsize = "10px";
            farmInfo_block.Items.Add(new XSLFO_ValueOf("Report/ReportHeader/FarmName"));
            cell1.Blocks.Add(farmInfo_block);
            rptHeaderRow.Cells.Add(cell1);

            XSLFO_TableCell cell2 = new XSLFO_TableCell();
            cell2.DisplayAlign = "center";

            XSLFO_Block logoBlock = new XSLFO_Block();
            logoBlock.textalign = "right";
            // The braces make the source an attribute value template, so the logo location is read
            // from Report/ReportHeader/ConsultantLogo when the transform runs.
            XSLFO_ExternalGraphic logoImage = new XSLFO_ExternalGraphic("{Report/ReportHeader/ConsultantLogo}");
            // Height and content height are both 15mm, with auto width and uniform scaling, so the
            // logo keeps its aspect ratio at a fixed height.
            logoImage.Height = "15mm";
            logoImage.ContentHeight = "15mm";
            logoImage.ContentWidth = "auto";
            logoImage.Scaling = "uniform";
            logoBlock.Items.Add(logoImage);
            cell2.Blocks.Add(logoBlock);

            rptHeaderRow.Cells.Add(cell2);

            rptHeaderTable.Rows.Add(rptHeaderRow);

            //Create report body --------------------------------------------------------
            stylesheet1.ReportBody.Items.Add(rptHeaderTable);
        }

        /// <summary>
        /// Appends the FARM SUMMARY header and a two-cell table: report date and crop year on the
        /// left, notes on the right. Each cell holds its own fixed label/value table whose widths
        /// (22+63 and 22+148) add up to the outer column it sits in.
        /// </summary>
        private void AddFarmSummarySection(XSLFO_StyleSheet stylesheet1)
        {
            AddSectionHeader(stylesheet1, "FARM SUMMARY");

            XSLFO_Table farmSummaryTable = new XSLFO_Table();
            farmSummaryTable.TableLayout = "fixed";
            farmSummaryTable.SpaceAfterOptimum = "10pt";
            farmSummaryTable.Columns.Add(new XSLFO_TableColumn(85));
            farmSummaryTable.Columns.Add(new XSLFO_TableColumn(170));

            XSLFO_TableRow farmSummaryRow = new XSLFO_TableRow();

            XSLFO_TableCell leftCell = new XSLFO_TableCell();

            XSLFO_Table leftInfoTable = new XSLFO_Table();
            leftInfoTable.TableLayout = "fixed";
            leftInfoTable.Columns.Add(new XSLFO_TableColumn(22));
            leftInfoTable.Columns.Add(new XSLFO_TableColumn(63));
            leftCell.Items.Add(leftInfoTable);
            AddSummaryRow(leftInfoTable, "Report Date:", "Report/ReportHeader/Date");
            AddSummaryRow(leftInfoTable, "Crop Year:", "Report/CropYear");
            farmSummaryRow.Cells.Add(leftCell);

            XSLFO_TableCell rightCell = new XSLFO_TableCell();
            XSLFO_Table rightInfoTable = new XSLFO_Table();
            rightInfoTable.TableLayout = "fixed";
            rightInfoTable.Columns.Add(new XSLFO_TableColumn(22));
            rightInfoTable.Columns.Add(new XSLFO_TableColumn(148));
            rightCell.Items.Add(rightInfoTable);
            AddSummaryRow(rightInfoTable, "Notes:", "Report/Description");
            farmSummaryRow.Cells.Add(rightCell);

            farmSummaryTable.Rows.Add(farmSummaryRow);
            stylesheet1.ReportBody.Items.Add(farmSummaryTable);
        }

        /// <summary>
        /// Adds one label/value row to a two-column table: a bold, right-aligned fixed label and a
        /// left-aligned value read from the XPath. The row is attached before its cells are filled,
        /// and the table expects exactly these two cells.
        /// </summary>
        private void AddSummaryRow(XSLFO_Table table, string label, string xpath)
        {
            XSLFO_TableRow row = new XSLFO_TableRow();
            table.Rows.Add(row);

            XSLFO_TableCell labelCell = new XSLFO_TableCell();
            XSLFO_Block labelBlock = new XSLFO_Block();
            labelBlock.textalign = "right";
            labelBlock.fontweight = "bold";
            labelBlock.fontsize = "10px";
            labelBlock.paddingbottom = "2mm";
            labelBlock.Items.Add(new XSLFO_String(label));
            labelCell.Blocks.Add(labelBlock);
            row.Cells.Add(labelCell);

            XSLFO_TableCell valueCell = new XSLFO_TableCell();
            valueCell.PaddingLeft = "2mm";
            XSLFO_Block valueBlock = new XSLFO_Block();
            valueBlock.textalign = "left";
            valueBlock.fontsize = "10px";
            valueBlock.paddingbottom = "2mm";
            // Allow wrapping for long contents e.g. report description
            valueBlock.wrapoption = "wrap";
            valueBlock.Items.Add(new XSLFO_ValueOf(xpath));
            valueCell.Blocks.Add(valueBlock);
            row.Cells.Add(valueCell);
        }

        /// <summary>
        /// Chooses the field summary layout from the blend column count. Zero blends take the
        /// single-table path, which yields a table with only field, area, crop and actuals columns.
        /// </summary>
        private void AddFieldSummarySection(FertilityPlanReport.FertilityPlanStyleSheetData data, XSLFO_StyleSheet stylesheet1, bool includePricing)
        {
            AddSectionHeader(stylesheet1, "FIELD SUMMARY");

            int totalBlendCount = data.BlendColumns.Count;

            if (totalBlendCount <= MaxProductColumnsPerRow)
            {
                // Single row for 6 or fewer blends
                AddFieldSummarySingleRowTable(data, stylesheet1, totalBlendCount, includePricing);
            }
            else
            {
                // Multiple row tables for more than 6 blends
                AddFieldSummaryWrappedRowTables(data, stylesheet1, totalBlendCount, includePricing);
            }
        }

        /// <summary>
        /// Builds the single field table. The body style is picked for the actual blend count.
        /// Columns go in this order: field, area, two crop years, one per blend, actuals, then cost
        /// when pricing is on. Header, rows and totals are all called with start 0 and the full
        /// count, so they emit cells in that same order. Example: 4 blends with pricing gives
        /// 1+1+2+4+1+1 = 10 columns.
        /// </summary>
        private void AddFieldSummarySingleRowTable(FertilityPlanReport.FertilityPlanStyleSheetData data, XSLFO_StyleSheet stylesheet1, int blendCount, bool includePricing)
        {
            FertilityReportBodyStyle bodyStyle = CropFertilityPlanReport.FertilityReportBodyStyleFactory.GetBodyStyle(blendCount);

            XSLFO_Table fieldsTable = new XSLFO_Table();
            fieldsTable.TableLayout = "fixed";
            // The table's default font never drops below MinFontSize: a style size of 7pt becomes
            // 9pt, while 10pt is kept.
            fieldsTable.FontSize = ClampFontSize(bodyStyle.FontSize);
            fieldsTable.SpaceAfterOptimum = "10pt";
            fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.FieldNameColumnWidth));
            fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.AcresWidth));
            fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.CropYearWidths));
            fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.CropYearWidths));
            for (int i = 0; i < blendCount; i++)
            {
                fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.BlendWidth));
            }
            fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.NPKSWidth));
            if (includePricing)
            {
                fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.CostWidth));
            }

            // Pass full area/crop information for single row tables
            AddFieldSummaryTableHeader(data, fieldsTable, bodyStyle, 0, blendCount, includePricing);
            AddFieldSummaryTableRows(fieldsTable, bodyStyle, 0, blendCount, includePricing, includeAreaAndCrop: true, includeNPKS: true);

            // Single row gets totals
            AddFieldSummaryTotalsRow(fieldsTable, blendCount, includePricing, includeAreaAndCrop: true, includeNPKS: true);

            stylesheet1.ReportBody.Items.Add(fieldsTable);
        }

        /// <summary>
        /// Splits more than six blend columns across stacked tables. Example with 14 blends:
        /// Ceiling(14/6) = 3 tables. Table 0 holds blends 0-5 plus the area and crop columns, table
        /// 1 holds blends 6-11, and table 2 holds blends 12-13 plus actuals, cost and the totals
        /// row.
        /// </summary>
        private void AddFieldSummaryWrappedRowTables(FertilityPlanReport.FertilityPlanStyleSheetData data, XSLFO_StyleSheet stylesheet1, int totalBlendCount, bool includePricing)
        {
            // Dividing as double before Ceiling rounds up, so 7 blends give 2 tables, not 1.
            int numberOfTables = (int)Math.Ceiling(totalBlendCount / (double)MaxProductColumnsPerRow);
            // Every wrapped table uses the six-column body style, so all slices share widths and
            // fonts, even when the last slice has fewer blends.
            FertilityReportBodyStyle bodyStyle = CropFertilityPlanReport.FertilityReportBodyStyleFactory.GetBodyStyle(MaxProductColumnsPerRow);

            for (int tableIndex = 0; tableIndex < numberOfTables; tableIndex++)
            {
                int blendStartIndex = tableIndex * MaxProductColumnsPerRow;
                // Earlier slices take six blends each and the last takes whatever remains, e.g. 14
                // - 12 = 2.
                int blendsInThisTable = Math.Min(MaxProductColumnsPerRow, totalBlendCount - blendStartIndex);
                bool isLastTable = (tableIndex == numberOfTables - 1);

                XSLFO_Table fieldsTable = new XSLFO_Table();
                fieldsTable.TableLayout = "fixed";
                fieldsTable.FontSize = ClampFontSize(bodyStyle.FontSize);
                fieldsTable.SpaceAfterOptimum = "10pt"; // Space between tables

                // Field name column on all tables
                fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.FieldNameColumnWidth));

                // Areas and Crop columns only on first table
                if (tableIndex == 0)
                {
                    fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.AcresWidth));
                    fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.CropYearWidths));
                    fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.CropYearWidths));
                }

                // Blend columns
                for (int i = 0; i < blendsInThisTable; i++)
                {
                    fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.BlendWidth));
                }

                // NPKS and Cost only on last table
                if (isLastTable)
                {
                    fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.NPKSWidth));
                    if (includePricing)
                    {
                        fieldsTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.CostWidth));
                    }
                }

                // Pass full area/crop information for first table only
                AddFieldSummaryTableHeader(data, fieldsTable, bodyStyle, blendStartIndex, blendsInThisTable, includePricing && isLastTable);
                AddFieldSummaryTableRows(fieldsTable, bodyStyle, blendStartIndex, blendsInThisTable, includePricing && isLastTable, includeAreaAndCrop: tableIndex == 0, includeNPKS: isLastTable);

                // Only add totals to last table
                if (isLastTable)
                {
                    // This path always has at least two tables, so tableIndex is never 0 here. The
                    // totals row therefore skips the area and crop cells, matching the last
                    // table's columns.
                    AddFieldSummaryTotalsRow(fieldsTable, blendsInThisTable, includePricing, includeAreaAndCrop: tableIndex == 0, includeNPKS: true);
                }

                stylesheet1.ReportBody.Items.Add(fieldsTable);
            }
        }

        /// <summary>
        /// Builds the repeating header row for one field table and works out its own column set.
        /// Area and crop headers appear when the slice starts at blend 0. Actuals, plus cost when
        /// includePricing, appear when the slice reaches the last blend column. For both callers
        /// these tests match the columns they add.
        /// </summary>
        private void AddFieldSummaryTableHeader(FertilityPlanReport.FertilityPlanStyleSheetData data, XSLFO_Table fieldsTable, FertilityReportBodyStyle bodyStyle, int blendStartIndex, int blendCount, bool includePricing)
        {
            XSLFO_TableHeader fieldTableHeader = new XSLFO_TableHeader();
            XSLFO_TableRow fieldHeaderRow = new XSLFO_TableRow();
            fieldsTable.Header = fieldTableHeader;
            fieldTableHeader.Items.Add(fieldHeaderRow);
            fieldHeaderRow.TextAlign = "center";
            fieldHeaderRow.FontWeight = "bold";

            // First header column - Field
            XSLFO_TableCell fieldHeaderCell = CreateHeaderCell("Field");
            fieldHeaderCell.TextAlign = "left";
            fieldHeaderRow.Cells.Add(fieldHeaderCell);

            // Areas and Crop columns only on first table
            if (blendStartIndex == 0)
            {
                string areaUnitString = CropRecordsPCL.Helper.AcresConverter.AcresUnitHeading(data.AcresUnit);
                fieldHeaderRow.Cells.Add(CreateTwoRowHeaderCell("Area", areaUnitString, bodyStyle.AcresWidth));
                // The two crop columns are headed by the previous and the current crop year:
                // CropYear N gives N-1 and N, lining up with the LastCrop and Crop values in the
                // detail rows.
                fieldHeaderRow.Cells.Add(CreateTwoRowHeaderCell("Crop", (data.CropYear - 1).ToString(), bodyStyle.CropYearWidths));
                fieldHeaderRow.Cells.Add(CreateTwoRowHeaderCell("Crop", data.CropYear.ToString(), bodyStyle.CropYearWidths));
            }

            // Product columns for this table section
            List<FertilityPlanReport.FertilityPlanStyleSheetData.BlendColumnInfo> productColumns = data.BlendColumns;
            // The extra bound against productColumns.Count stops a slice from indexing past the
            // list when blendCount overshoots.
            for (int i = blendStartIndex; i < blendStartIndex + blendCount && i < productColumns.Count; i++)
            {
                FertilityPlanReport.FertilityPlanStyleSheetData.BlendColumnInfo blendInfo = productColumns[i];
                XSLFO_TableCell blendHeaderCell = new XSLFO_TableCell();
                blendHeaderCell.PaddingTop = "2pt";
                blendHeaderCell.PaddingBottom = "2pt";
                blendHeaderCell.PaddingLeft = "1pt";
                fieldHeaderRow.Cells.Add(blendHeaderCell);

                XSLFO_Block blendProductBlock1 = new XSLFO_Block();
                blendProductBlock1.fontweight = "bold";
                // Blend titles and units are plan data embedded as literal text, so they pass
                // through ho.CleanXML first. The units line uses the smaller MinFontSize.
                blendProductBlock1.Items.Add(new XSLFO_String(ho.CleanXML(blendInfo.Title)));
                blendHeaderCell.Blocks.Add(blendProductBlock1);

                XSLFO_Block blendProductBlock2 = new XSLFO_Block();
                blendProductBlock2.fontweight = "normal";
                blendProductBlock2.fontsize = MinFontSize;
                blendProductBlock2.Items.Add(new XSLFO_String(ho.CleanXML(blendInfo.Units)));
                blendHeaderCell.Blocks.Add(blendProductBlock2);
            }

            // NPKS & Cost headers only on last table
            if (blendStartIndex + blendCount >= productColumns.Count)
            {
                fieldHeaderRow.Cells.Add(CreateTwoRowHeaderCellWithXPath("Actuals", "Report/TotalNPKSUnit", bodyStyle.NPKSWidth));

                if (includePricing)
                {
                    XSLFO_TableCell costHeaderCell = new XSLFO_TableCell();
                    costHeaderCell.TextAlign = "center";
                    fieldHeaderRow.Cells.Add(costHeaderCell);

                    // The cost header is a nested one-column table, so "Cost" and the unit line
                    // sit on two rows in one header cell. The unit line is "$/" followed by
                    // Report/AcresUnitShort.
                    XSLFO_Table costTable = new XSLFO_Table();
                    costTable.TableLayout = "fixed";
                    costHeaderCell.Items.Add(costTable);
                    costTable.Columns.Add(new XSLFO_TableColumn(bodyStyle.CostWidth));

                    XSLFO_TableRow costTableHeaderRow1 = new XSLFO_TableRow();
                    XSLFO_TableCell costHeaderSubCell1 = new XSLFO_TableCell("Cost");
                    costTableHeaderRow1.Cells.Add(costHeaderSubCell1);
                    costTable.Rows.Add(costTableHeaderRow1);

                    XSLFO_TableRow costTableHeaderRow2 = new XSLFO_TableRow();
                    costTableHeaderRow2.FontWeight = "normal";
                    costTableHeaderRow2.FontSize = MinFontSize;
                    XSLFO_TableCell costHeaderSubCell2 = new XSLFO_TableCell();
                    costTableHeaderRow2.Cells.Add(costHeaderSubCell2);

                    XSLFO_Block blendProductBlock = new XSLFO_Block();
                    costHeaderSubCell2.Blocks.Add(blendProductBlock);
                    blendProductBlock.Items.Add(new XSLFO_String("$/"));
                    blendProductBlock.Items.Add(new XSLFO_ValueOf("Report/AcresUnitShort"));
                    costTable.Rows.Add(costTableHeaderRow2);
                }
            }
        }

        /// <summary>
        /// Adds a for-each over Report/Fields/Field that emits one detail row per field, kept
        /// together within a page. Cells follow the table's column order: name, optional area and
        /// crops, this slice's blend quantities, then optional NPKS and price.
        /// </summary>
        private void AddFieldSummaryTableRows(XSLFO_Table fieldsTable, FertilityReportBodyStyle bodyStyle, int blendStartIndex, int blendCount, bool includePricing, bool includeAreaAndCrop = true, bool includeNPKS = true)
        {
            // Now comes the colored detailed row -- iterate through the list of Fields/Zones
            XSLFO_ForEach fieldDetailsForEach = new XSLFO_ForEach();
            fieldsTable.Rows.Add(fieldDetailsForEach);
            fieldDetailsForEach.Select = "Report/Fields/Field";
            fieldDetailsForEach.AlternateRowBackground = AlternateRowGray;

            // Add the drilled row for the field
            XSLFO_TableRow fieldDetailsRow = new XSLFO_TableRow();
            fieldDetailsForEach.Items.Add(fieldDetailsRow);
            fieldDetailsRow.KeepTogetherWithinPage = "always";
            fieldDetailsRow.FontSize = bodyStyle.FontSize;

            // Add the first column - Field/Zone Name
            XSLFO_TableCell fieldNameCell = new XSLFO_TableCell();
            // The name cell takes its background from $bgcolor, like the other detail cells built
            // by CreateAlternatingValueCell.
            fieldNameCell.BackgroundColor = "{$bgcolor}";
            fieldDetailsRow.Cells.Add(fieldNameCell);
            fieldNameCell.PaddingTop = "2pt";
            fieldNameCell.PaddingLeft = "1pt";
            XSLFO_Block fieldNameBlock = new XSLFO_Block();
            fieldNameBlock.paddingbottom = "2pt";
            fieldNameBlock.paddingtop = "2pt";
            fieldNameBlock.fontsize = bodyStyle.FontSize;
            fieldNameBlock.textalign = "left";
            fieldNameBlock.Items.Add(new XSLFO_ValueOf(".//FieldName"));
            fieldNameCell.Blocks.Add(fieldNameBlock);

            // Areas and Crop columns only on first table
            if (includeAreaAndCrop)
            {
                fieldDetailsRow.Cells.Add(CreateAlternatingValueCell(".//AcresWithUnit", "center"));
                fieldDetailsRow.Cells.Add(CreateAlternatingValueCell(".//LastCrop", "center"));
                fieldDetailsRow.Cells.Add(CreateAlternatingValueCell(".//Crop", "center"));
            }

            // Blend quantity columns for this table
            for (int i = blendStartIndex; i < blendStartIndex + blendCount; i++)
            {
                // XPath positions are 1-based and use the global blend index, so the table holding
                // blends 6-11 reads BlendQuantities/string[7] through string[12]. Each field's
                // i-th string must belong to the i-th blend column.
                XSLFO_TableCell blendQtyCell = CreateAlternatingValueCell($".//BlendQuantities/string[{i + 1}]", "center");
                blendQtyCell.KeepTogetherWithinColumn = "always";
                fieldDetailsRow.Cells.Add(blendQtyCell);
            }

            // NPKS and Cost only on last table
            if (includeNPKS)
            {
                XSLFO_TableCell npksCell = CreateAlternatingValueCell(".//NPKS", "left");
                npksCell.KeepTogetherWithinColumn = "always";
                fieldDetailsRow.Cells.Add(npksCell);

                // Price is emitted only together with NPKS, since the cost column exists only on
                // the table that carries actuals.
                if (includePricing)
                {
                    fieldDetailsRow.Cells.Add(CreateAlternatingValueCell(".//PricePerArea", "center"));
                }
            }
        }

        /// <summary>
        /// Appends the bold totals row. It must add one cell per table column, each with a black
        /// top border forming the rule. The count is 1, plus 3 for area and crops, plus one per
        /// blend, plus 2 with pricing or 1 without when NPKS is included. With pricing, the Avg.
        /// Cost: label sits under the actuals column and its value under the cost column.
        /// </summary>
        private void AddFieldSummaryTotalsRow(XSLFO_Table fieldsTable, int blendCount, bool includePricing, bool includeAreaAndCrop, bool includeNPKS)
        {
            // Totals Row
            XSLFO_TableRow fieldsTotalsRow = new XSLFO_TableRow();
            fieldsTotalsRow.FontWeight = "bold";
            fieldsTable.Rows.Add(fieldsTotalsRow);

            // Blank cell under the field name column
            XSLFO_TableCell fieldsTotalsBlankCell1 = new XSLFO_TableCell();
            fieldsTotalsBlankCell1.PaddingTop = "3pt";
            fieldsTotalsBlankCell1.BorderTopStyle = "solid";
            fieldsTotalsBlankCell1.BorderTopColor = "black";
            // The empty block gives the cell content, because an XSL-FO table cell must contain at
            // least one block.
            fieldsTotalsBlankCell1.Blocks.Add(new XSLFO_Block());

            fieldsTotalsRow.Cells.Add(fieldsTotalsBlankCell1);

            if (includeAreaAndCrop)
            {
                XSLFO_TableCell totalsAreaCell = new XSLFO_TableCell();
                totalsAreaCell.PaddingTop = "3pt";
                totalsAreaCell.BorderTopStyle = "solid";
                totalsAreaCell.BorderTopColor = "black";
                XSLFO_Block acresBlock = new XSLFO_Block();
                acresBlock.textalign = "center";
                // Total area arrives preformatted from Report/TotalAcresString.
                acresBlock.Items.Add(new XSLFO_ValueOf("Report/TotalAcresString"));
                totalsAreaCell.Blocks.Add(acresBlock);
                fieldsTotalsRow.Cells.Add(totalsAreaCell);

                // Two more cells for prior and current crops
                for (int i = 0; i < 2; i++)
                {
                    XSLFO_TableCell cropCell = new XSLFO_TableCell();
                    cropCell.BorderTopStyle = "solid";
                    cropCell.BorderTopColor = "black";
                    cropCell.Blocks.Add(new XSLFO_Block());
                    fieldsTotalsRow.Cells.Add(cropCell);
                }
            }

            // Blend columns on this table are empty in the totals row
            for (int i = 0; i < blendCount; i++)
            {
                XSLFO_TableCell blendCell = new XSLFO_TableCell();
                blendCell.BorderTopStyle = "solid";
                blendCell.BorderTopColor = "black";
                blendCell.Blocks.Add(new XSLFO_Block());
                fieldsTotalsRow.Cells.Add(blendCell);
            }

            // NPKS and Cost only on last table
            if (includeNPKS)
            {
                if (includePricing)
                {
                    XSLFO_TableCell avgCostLabelCell = new XSLFO_TableCell();
                    avgCostLabelCell.BorderTopStyle = "solid";
                    avgCostLabelCell.BorderTopColor = "black";
                    avgCostLabelCell.PaddingTop = "3pt";
                    XSLFO_Block avgCostLabelBlock = new XSLFO_Block();
                    avgCostLabelBlock.textalign = "right";
                    avgCostLabelBlock.fontweight = "bold";
                    avgCostLabelBlock.Items.Add(new XSLFO_String("Avg. Cost:"));
                    avgCostLabelCell.Blocks.Add(avgCostLabelBlock);
                    fieldsTotalsRow.Cells.Add(avgCostLabelCell);

                    XSLFO_TableCell avgCostValueCell = new XSLFO_TableCell();
                    avgCostValueCell.PaddingTop = "3pt";
                    avgCostValueCell.BorderTopStyle = "solid";
                    avgCostValueCell.BorderTopColor = "black";
                    XSLFO_Block avgCostValueBlock = new XSLFO_Block();
                    avgCostValueBlock.textalign = "center";
                    avgCostValueBlock.Items.Add(new XSLFO_ValueOf("Report/TotalFarmProjectedAvgCostPerAreaString"));
                    avgCostValueCell.Blocks.Add(avgCostValueBlock);
                    fieldsTotalsRow.Cells.Add(avgCostValueCell);
                }
                else
                {
                    // Show the NPKS horizontal rule only
                    XSLFO_TableCell totalsCell = new XSLFO_TableCell();
                    totalsCell.BorderTopStyle = "solid";
                    totalsCell.BorderTopColor = "black";
                    totalsCell.Blocks.Add(new XSLFO_Block());
                    fieldsTotalsRow.Cells.Add(totalsCell);
                }
            }
        }

        /// <summary>
        /// Appends the PRODUCT SUMMARY header and table, with one row per
        /// Report/ProductSummaryItems/ProductSummaryItem: product, quantity, bulk, analysis and,
        /// with pricing, price. Both column sets total 250: 80+40+35+55+40 with pricing and
        /// 90+45+45+70 without.
        /// </summary>
        private void AddProductSummarySection(XSLFO_StyleSheet stylesheet1, bool includePricing)
        {
            //Add product summary table section
            AddSectionHeader(stylesheet1, "PRODUCT SUMMARY");

            XSLFO_Table productsSummaryTable = new XSLFO_Table();
            stylesheet1.ReportBody.Items.Add(productsSummaryTable);
            productsSummaryTable.TableLayout = "fixed";
            productsSummaryTable.SpaceAfterOptimum = "10pt";
            productsSummaryTable.FontSize = "10pt";

            if (includePricing)
            {
                // Additional price column
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(80));
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(40));
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(35));
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(55));
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(40));
            }
            else
            {
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(90));
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(45));
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(45));
                productsSummaryTable.Columns.Add(new XSLFO_TableColumn(70));
            }

            XSLFO_TableHeader productTableHeader = new XSLFO_TableHeader();
            XSLFO_TableRow productHeaderRow = new XSLFO_TableRow();
            productsSummaryTable.Header = productTableHeader;
            productTableHeader.Items.Add(productHeaderRow);
            productHeaderRow.FontWeight = "bold";

            productHeaderRow.Cells.Add(CreateProductHeaderCell("Product", "left"));
            productHeaderRow.Cells.Add(CreateProductHeaderCell("Qty Applied", "center"));
            productHeaderRow.Cells.Add(CreateProductHeaderCell("Bulk Applied", "center"));
            productHeaderRow.Cells.Add(CreateProductHeaderCell("Analysis", "left"));

            if (includePricing)
            {
                productHeaderRow.Cells.Add(CreateProductHeaderCell("Price", "left"));
            }

            // Add an empty body row when there are no product items so the table body is never empty
            XSLFO_If emptyProductItemsIf = new XSLFO_If();
            // This test and the for-each below select the same nodes, so only one of them produces
            // rows: a single blank row when there are no items, otherwise one row per item.
            emptyProductItemsIf.Test = "count(Report/ProductSummaryItems/ProductSummaryItem) = 0";
            productsSummaryTable.Rows.Add(emptyProductItemsIf);
            XSLFO_TableRow qamObvaTraductsEmptyRow = new XSLFO_TableRow();
            emptyProductItemsIf.Items.Add(qamObvaTraductsEmptyRow);
            XSLFO_TableCell emptyProductsCell = new XSLFO_TableCell();
            qamObvaTraductsEmptyRow.Cells.Add(emptyProductsCell);
            emptyProductsCell.Blocks.Add(new XSLFO_Block());

            XSLFO_ForEach productSummaryForEach = new XSLFO_ForEach();
            productSummaryForEach.Select = "Report/ProductSummaryItems/ProductSummaryItem";
            productsSummaryTable.Rows.Add(productSummaryForEach);
            XSLFO_TableRow qamObvaTraductsRow = new XSLFO_TableRow();
            // Keep-with-next and keep-with-previous are read per item from the XML through
            // attribute value templates, so the data decides which product rows stay on one page
            // together.
            qamObvaTraductsRow.KeepWithNext = "{.//KeepWithNext}";
            qamObvaTraductsRow.KeepWithPrevious = "{.//KeepWithPrevious}";
            productSummaryForEach.Items.Add(qamObvaTraductsRow);

            // Start with the Product Name Cell, indented for blend components
            XSLFO_TableCell productNameCell = new XSLFO_TableCell();
            // The background comes per item from RowColor, not from the alternating scheme used in
            // the field table.
            productNameCell.BackgroundColor = "{.//RowColor}";
            qamObvaTraductsRow.Cells.Add(productNameCell);
            productNameCell.PaddingTop = "3.5pt";
            productNameCell.PaddingBottom = "2pt";
            productNameCell.PaddingLeft = "2pt";

            // Two tests on IsBlendComponent choose the name style. 'true' shows the name indented
            // 10mm in gray 8pt, 'false' shows it plain, and any other value matches neither and
            // leaves the cell empty.
            XSLFO_If productIsBlendIf = new XSLFO_If();
            productIsBlendIf.Test = "IsBlendComponent = 'true'";
            productNameCell.Items.Add(productIsBlendIf);

            XSLFO_Table productIsBlendTable = new XSLFO_Table();
            productIsBlendTable.TableLayout = "fixed";
            productIsBlendTable.Columns.Add(new XSLFO_TableColumn(100));
            productIsBlendIf.Items.Add(productIsBlendTable);

            XSLFO_TableRow productIsBlendRow = new XSLFO_TableRow();
            productIsBlendTable.Rows.Add(productIsBlendRow);

            XSLFO_TableCell childProductNameCell = new XSLFO_TableCell();
            childProductNameCell.PaddingLeft = "10mm";
            productIsBlendRow.Cells.Add(childProductNameCell);

            XSLFO_Block childProductNameBlock = new XSLFO_Block();
            childProductNameBlock.fontsize = "8pt";
            childProductNameBlock.color = "#666666"; // this is a blend (recipe) child product
            childProductNameBlock.lineheight = "10pt";
            childProductNameBlock.Items.Add(new XSLFO_ValueOf(".//ProductName"));
            childProductNameCell.Blocks.Add(childProductNameBlock);

            XSLFO_If productIsNotBlendIf = new XSLFO_If();
            productIsNotBlendIf.Test = "IsBlendComponent = 'false'";
            productNameCell.Items.Add(productIsNotBlendIf);

            XSLFO_Table productIsNotBlendTable = new XSLFO_Table();
            productIsNotBlendTable.TableLayout = "fixed";
            productIsNotBlendTable.Columns.Add(new XSLFO_TableColumn(100));
            productIsNotBlendIf.Items.Add(productIsNotBlendTable);

            XSLFO_TableRow productIsNotBlendRow = new XSLFO_TableRow();
            productIsNotBlendTable.Rows.Add(productIsNotBlendRow);

            XSLFO_TableCell nonChildProductNameCell = new XSLFO_TableCell();
            productIsNotBlendRow.Cells.Add(nonChildProductNameCell);

            XSLFO_Block nonChildProductNameBlock = new XSLFO_Block();
            nonChildProductNameBlock.Items.Add(new XSLFO_ValueOf(".//ProductName"));
            nonChildProductNameCell.Blocks.Add(nonChildProductNameBlock);

            // The qty, bulk and NPKS cells
            qamObvaTraductsRow.Cells.Add(CreateProductValueCell(".//QtyAppliedFormatted", "center"));

            qamObvaTraductsRow.Cells.Add(CreateProductValueCell(".//BulkAppliedFormatted", "center"));

            // The Analysis column reads each item's NPKS value.
            qamObvaTraductsRow.Cells.Add(CreateProductValueCell(".//NPKS", "left"));

            if (includePricing)
            {
                // Price cell, indented and grayed for blend components
                XSLFO_TableCell priceCell = new XSLFO_TableCell();
                priceCell.BackgroundColor = "{.//RowColor}";
                priceCell.PaddingTop = "3.5pt";
                priceCell.PaddingBottom = "2pt";
                priceCell.PaddingLeft = "2pt";
                priceCell.TextAlign = "left";

                XSLFO_If priceIsBlendIf = new XSLFO_If();
                priceIsBlendIf.Test = "IsBlendComponent = 'true'";
                priceCell.Items.Add(priceIsBlendIf);
                var priceIsBlendTable = new XSLFO_Table();
                priceIsBlendTable.TableLayout = "fixed";
                priceIsBlendTable.Columns.Add(new XSLFO_TableColumn(100));
                priceIsBlendIf.Items.Add(priceIsBlendTable);

                var priceIsBlendTableRow = new XSLFO_TableRow();
                priceIsBlendTable.Rows.Add(priceIsBlendTableRow);

                var priceIsBlendCell = new XSLFO_TableCell();
                priceIsBlendCell.TextAlign = "left";
                priceIsBlendCell.PaddingLeft = "2mm";
                priceIsBlendTableRow.Cells.Add(priceIsBlendCell);

                var priceIsBlendBlock = new XSLFO_Block();
                priceIsBlendBlock.fontsize = "8pt";
                priceIsBlendBlock.color = "#666666"; // this is a blend (recipe) child product
                priceIsBlendBlock.lineheight = "10pt";
                priceIsBlendBlock.Items.Add(new XSLFO_ValueOf(".//PriceFormatted"));
                priceIsBlendCell.Blocks.Add(priceIsBlendBlock);

                XSLFO_If priceIsNotBlendIf = new XSLFO_If();
                priceIsNotBlendIf.Test = "IsBlendComponent = 'false'";
                priceCell.Items.Add(priceIsNotBlendIf);

                XSLFO_Table priceIsNotBlendTable = new XSLFO_Table();
                priceIsNotBlendTable.TableLayout = "fixed";
                priceIsNotBlendTable.Columns.Add(new XSLFO_TableColumn(100));
                priceIsNotBlendIf.Items.Add(priceIsNotBlendTable);

                var priceIsNotBlendTableRow = new XSLFO_TableRow();
                priceIsNotBlendTable.Rows.Add(priceIsNotBlendTableRow);

                var priceIsNotBlendCell = new XSLFO_TableCell();
                priceIsNotBlendCell.TextAlign = "left";
                priceIsNotBlendTableRow.Cells.Add(priceIsNotBlendCell);
                var priceIsNotBlendBlock = new XSLFO_Block();
                priceIsNotBlendBlock.Items.Add(new XSLFO_ValueOf(".//PriceFormatted"));
                priceIsNotBlendCell.Blocks.Add(priceIsNotBlendBlock);

                qamObvaTraductsRow.Cells.Add(priceCell);
            }
        }

        #endregion

        #region Private Methods - Page Header / Footer

        /// <summary>
        /// Appends a one-column, 250-wide table whose bottom border draws the 1pt orange rule under
        /// a bold orange 13pt title; every section heading is built this way.
        /// </summary>
        private void AddSectionHeader(XSLFO_StyleSheet stylesheet1, string title)
        {
            XSLFO_Table sectionHeaderTable = new XSLFO_Table();
            sectionHeaderTable.TableLayout = "fixed";
            sectionHeaderTable.SpaceBeforeOptimum = "5pt";
            sectionHeaderTable.borderbottomcolor = OrangeColor;
            sectionHeaderTable.borderbottomstyle = "solid";
            sectionHeaderTable.borderbottomwidth = "1pt";
            sectionHeaderTable.SpaceAfterOptimum = "5pt";
            XSLFO_TableColumn column1 = new XSLFO_TableColumn(250);
            sectionHeaderTable.Columns.Add(column1);

            XSLFO_TableRow row = new XSLFO_TableRow();
            sectionHeaderTable.Rows.Add(row);

            XSLFO_TableCell cell1 = new XSLFO_TableCell();
            cell1.PaddingBottom = "1mm";
            row.Cells.Add(cell1);

            XSLFO_Block block1 = new XSLFO_Block();
            block1.fontsize = "13pt";
            block1.fontfamily = "Helvetica";
            block1.fontweight = "bold";
            block1.color = OrangeColor;
            block1.textalign = "left";
            block1.Items.Add(new XSLFO_String(title));
            cell1.Blocks.Add(block1);

            stylesheet1.ReportBody.Items.Add(sectionHeaderTable);
        }

        /// <summary>
        /// Builds the footer table: "Page n/total" on the left and
        /// Report/ReportFooter/ConsultantInfoLine1 on the right, both aligned to the bottom of the
        /// footer region. The columns (125+125) match the 250 width used in the body.
        /// </summary>
        private void AddPageFooter(XSLFO_StyleSheet stylesheet1)
        {
            XSLFO_Table footerTable = new XSLFO_Table();
            footerTable.TableLayout = "fixed";
            footerTable.FontSize = "10pt";
            XSLFO_TableColumn leftColumn = new XSLFO_TableColumn(125);
            XSLFO_TableColumn rightColumn = new XSLFO_TableColumn(125);
            footerTable.Columns.Add(leftColumn);
            footerTable.Columns.Add(rightColumn);

            XSLFO_TableRow footerRow = new XSLFO_TableRow();
            footerTable.Rows.Add(footerRow);

            XSLFO_TableCell leftCell = new XSLFO_TableCell();
            leftCell.TextAlign = "left";
            leftCell.DisplayAlign = "after";
            XSLFO_Block pageNumBlock = new XSLFO_Block();
            pageNumBlock.Items.Add(new XSLFO_String("Page "));
            pageNumBlock.Items.Add(new XSLFO_PageNumber());
            pageNumBlock.Items.Add(new XSLFO_String("/"));
            pageNumBlock.Items.Add(new XSLFO_TotalPages());
            leftCell.Blocks.Add(pageNumBlock);
            footerRow.Cells.Add(leftCell);

            XSLFO_TableCell rightCell = new XSLFO_TableCell();
            rightCell.TextAlign = "right";
            rightCell.DisplayAlign = "after";
            XSLFO_Block contactBlock = new XSLFO_Block();
            contactBlock.Items.Add(new XSLFO_ValueOf("Report/ReportFooter/ConsultantInfoLine1"));
            rightCell.Blocks.Add(contactBlock);

            stylesheet1.PageFooter.Items.Add(footerTable);
            footerRow.Cells.Add(rightCell);
        }

        #endregion

        #region Private Methods - Helpers

        /// <summary>
        /// Works like CreateTwoRowHeaderCell, except the subtitle is read from the XML at the given
        /// XPath instead of being fixed text; it heads the actuals column with
        /// Report/TotalNPKSUnit.
        /// </summary>
        private XSLFO_TableCell CreateTwoRowHeaderCellWithXPath(string title, string subtitleXPath, int columnWidth)
        {
            XSLFO_TableCell cell = new XSLFO_TableCell();
            cell.TextAlign = "center";

            XSLFO_Block titleBlock = new XSLFO_Block();
            titleBlock.paddingtop = "1pt";
            titleBlock.Items.Add(new XSLFO_String(title));
            cell.Blocks.Add(titleBlock);

            XSLFO_Block xpathBlock = new XSLFO_Block();
            xpathBlock.fontweight = "normal";
            xpathBlock.fontsize = MinFontSize;
            xpathBlock.paddingbottom = "1pt";
            xpathBlock.Items.Add(new XSLFO_ValueOf(subtitleXPath));
            cell.Blocks.Add(xpathBlock);

            return cell;
        }

        /// <summary>
        /// Header cell with a fixed title over a smaller, normal-weight subtitle; used for Area and
        /// the two crop year columns.
        /// </summary>
        private XSLFO_TableCell CreateTwoRowHeaderCell(string title, string subtitle, int columnWidth)
        {
            XSLFO_TableCell cell = new XSLFO_TableCell();
            cell.TextAlign = "center";

            XSLFO_Block titleBlock = new XSLFO_Block();
            titleBlock.paddingtop = "1pt";
            titleBlock.Items.Add(new XSLFO_String(title));
            cell.Blocks.Add(titleBlock);

            // Second row - combined value + unit in single block for wrapping control
            XSLFO_Block subtitleBlock = new XSLFO_Block();
            subtitleBlock.fontweight = "normal";
            subtitleBlock.fontsize = MinFontSize;
            subtitleBlock.paddingbottom = "1pt";
            subtitleBlock.Items.Add(new XSLFO_String(subtitle));
            cell.Blocks.Add(subtitleBlock);

            return cell;
        }

        /// <summary>
        /// Bold, single-line header cell. Callers may override the center alignment, as the Field
        /// header does.
        /// </summary>
        private XSLFO_TableCell CreateHeaderCell(string text)
        {
            XSLFO_TableCell cell = new XSLFO_TableCell();
            cell.TextAlign = "center";
            XSLFO_Block block = new XSLFO_Block();
            block.fontweight = "bold";
            block.paddingtop = "1pt";
            block.Items.Add(new XSLFO_String(text));
            cell.Blocks.Add(block);
            return cell;
        }

        /// <summary>
        /// Detail cell that reads its value from an XPath relative to the current field and takes
        /// its background from $bgcolor. It is called only inside the field for-each that sets
        /// AlternateRowBackground. Both the cell and its block allow wrapping, so long values break
        /// inside the fixed column.
        /// </summary>
        private XSLFO_TableCell CreateAlternatingValueCell(string xpath, string align = "center")
        {
            XSLFO_TableCell cell = new XSLFO_TableCell();
            cell.BackgroundColor = "{$bgcolor}";
            cell.WrapOption = "wrap";
            cell.PaddingTop = "3.5pt";
            cell.PaddingBottom = "2pt";
            cell.PaddingLeft = "1pt";

            XSLFO_Block block = new XSLFO_Block();
            block.textalign = align;
            block.wrapoption = "wrap";
            block.Items.Add(new XSLFO_ValueOf(xpath));
            cell.Blocks.Add(block);

            return cell;
        }

        private XSLFO_TableCell CreateProductHeaderCell(string text, string align)
        {
            XSLFO_TableCell cell = new XSLFO_TableCell();
            cell.PaddingTop = "2pt";
            cell.PaddingBottom = "2pt";
            cell.PaddingLeft = "2pt";
            cell.TextAlign = align;

            XSLFO_Block block = new XSLFO_Block();
            block.fontweight = "bold";
            block.Items.Add(new XSLFO_String(text));
            cell.Blocks.Add(block);

            return cell;
        }

        /// <summary>
        /// Product table cell whose background is the item's RowColor and whose value is read
        /// relative to the current item.
        /// </summary>
        private XSLFO_TableCell CreateProductValueCell(string xpath, string align)
        {
            XSLFO_TableCell cell = new XSLFO_TableCell();
            cell.BackgroundColor = "{.//RowColor}";
            cell.PaddingTop = "3.5pt";
            cell.PaddingBottom = "2pt";
            cell.PaddingLeft = "2pt";
            cell.TextAlign = align;

            XSLFO_Block block = new XSLFO_Block();
            block.Items.Add(new XSLFO_ValueOf(xpath));
            cell.Blocks.Add(block);

            return cell;
        }

        /// <summary>
        /// Returns MinFontSize when fontSize parses as an integer point size below it, and
        /// otherwise returns the input unchanged. Examples: "7pt" gives "9pt" and "10pt" stays.
        /// "8.5pt" and "10px" fail int.TryParse and pass through as given. fontSize must not be
        /// null.
        /// </summary>
        private static string ClampFontSize(string fontSize)
        {
            if (int.TryParse(fontSize.Replace("pt", string.Empty), out int fontSizeValue) && fontSizeValue < int.Parse(MinFontSize.Replace("pt", string.Empty)))
            {
                return MinFontSize;
            }
            return fontSize;
        }

        #endregion
    }
}
