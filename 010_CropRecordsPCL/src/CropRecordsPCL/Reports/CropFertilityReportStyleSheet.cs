/*
 * Builds an XSL-FO stylesheet template for a fertility plan report and writes it to a file. The
 * template holds layout plus XPath references such as Report/Fields/Field, and the figures are
 * pulled from a report XML document when the stylesheet is applied. SaveAs is the single entry
 * point: it creates one XSLFO_StyleSheet, hands it to each private Add method in turn, and saves
 * it. The page footer goes to the stylesheet's footer, while the header and the four sections are
 * appended to ReportBody in call order, which is their order on the page. Only the fields section
 * reads the plan itself, to size columns by blend count and fix some headings.
 */
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports.CropFertilityPlanReport;
using System;
using System.Linq;

namespace CropRecordsPCL.Reports
{
    /// <summary>
    /// Builds one report layout per SaveAs call. The only state kept between calls is the injected
    /// helper, and each call creates its own stylesheet, so one instance can serve several plans.
    /// </summary>
    [SRDITransient]
    public class CropFertilityReportStyleSheet
	{
		/// <summary>
		/// Report helper supplied by the constructor. Its CleanXML is applied to the blend and
		/// fertilizer captions before they are written into the fields header row as literal text.
		/// </summary>
		ReportsHelper gb;
		/// <summary>
		/// Stores the helper and does nothing else, so every layout decision is made inside SaveAs.
		/// </summary>
		public CropFertilityReportStyleSheet(ReportsHelper reportsHelper)
		{
			gb = reportsHelper;
		}

		/// <summary>
		/// Generates the whole stylesheet for plan fp and saves it to FileName at pageSize. The
		/// plan is read only while the fields section is built, for its blend count, crop year,
		/// farm acres unit and blend captions. Every other section is fixed layout whose content
		/// comes from the report XML. Body order follows the calls below: report header, fields
		/// table, product summary, blends summary, fertilizer cost summary. Moving a call moves its
		/// section on the page.
		/// </summary>
		public void SaveAs(string FileName, IFertilityPlan fp, XSLFO_PageSize pageSize)
		{
			XSLFO_StyleSheet stylesheet1 = new XSLFO_StyleSheet();
			// Orientation is fixed here, while pageSize is only passed through to the final save.
			// The caller chooses the paper size but not the orientation.
			stylesheet1.Portrait = true;
			//Add page footer
			AddPageFooter(stylesheet1);
			//Add header
			AddReportHeader(stylesheet1);
			//Add fields section
			AddFieldsSection(fp, stylesheet1);
			//Add product summary section
			AddProductSummarySection(stylesheet1);
			//Add blends summary section
			AddBlendsSummarySection(stylesheet1);
			//Add fertilizer cost summary section
			AddFertilizerCostsSummarySection(stylesheet1);
			//Save
			stylesheet1.SaveAs(FileName, pageSize);

		}

		/// <summary>
		/// Builds the per-field table, whose width depends on the plan: one column per blend sits
		/// between the crop columns and the NPKS column. The style is chosen once from the blend
		/// count and is shared by the column setup, the header and the rows, so their widths and
		/// font size agree. The table goes into ReportBody before its header and rows are filled,
		/// which places it directly after the report header.
		/// </summary>
		private void AddFieldsSection(IFertilityPlan fp, XSLFO_StyleSheet stylesheet1)
		{
			// Column widths and font size all come from this one style object, chosen by the blend
			// count. Nothing below picks sizes from the count again.
			FertilityReportBodyStyle bodyColumnStyle = FertilityReportBodyStyleFactory.GetBodyStyle(fp.IFertilityPlanBlends().Count);
			XSLFO_Table FieldsTable = SetupFieldsTable(fp, bodyColumnStyle);
			stylesheet1.ReportBody.Items.Add(FieldsTable);
			// Header and rows must add exactly as many cells as SetupFieldsTable added columns, in
			// the same order. Each of the three methods walks the blends from
			// IFertilityPlanBlends() separately, so they rely on that list returning the same
			// blends in the same order on every call.
			AddFieldsSectionHeader(fp, FieldsTable, bodyColumnStyle);
			AddFieldsSectionRows(fp, FieldsTable, bodyColumnStyle);
		}

		/// <summary>
		/// Declares the columns left to right: field name, acres, last crop year, this crop year,
		/// one column per blend, total NPKS, and cost. With 3 blends that gives 4 + 3 + 2 = 9
		/// columns; with none, 6. Fixed layout means these declared widths are used as given
		/// instead of being derived from cell content.
		/// </summary>
		private XSLFO_Table SetupFieldsTable(IFertilityPlan fp, FertilityReportBodyStyle bodyColumnStyle)
		{
			XSLFO_Table FieldsTable = new XSLFO_Table();
			FieldsTable.TableLayout = "fixed";
			FieldsTable.FontSize = bodyColumnStyle.FontSize;
			// The 10pt space after this table separates it from the product summary that follows
			// in the body.
			FieldsTable.SpaceAfterOptimum = "10pt";

			FieldsTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.FieldNameColumnWidth));
			FieldsTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.AcresWidth));
			// Both crop year columns share CropYearWidths. The header fills them with the previous
			// and the current crop year.
			FieldsTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.CropYearWidths));
			FieldsTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.CropYearWidths));
			// The loop variable is unused. Only the number of blends matters here, one BlendWidth
			// column each.
			foreach (var fpBlend in fp.IFertilityPlanBlends())
			{
				FieldsTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.BlendWidth));
			}
			FieldsTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.NPKSWidth));
			FieldsTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.CostWidth));

			return FieldsTable;
		}

		/// <summary>
		/// Writes the single header row into the table's header section rather than its rows; as an
		/// XSL-FO table header it is repeated at the top of each page the table continues onto.
		/// Cells are added in column order: field name, acres, last crop, crop, each blend, NPKS,
		/// cost. Crop years, acres and blend captions are taken from the plan now and become
		/// literal text. The NPKS and cost captions instead embed lookups that are resolved when
		/// the report is rendered.
		/// </summary>
		private void AddFieldsSectionHeader(IFertilityPlan fp, XSLFO_Table FieldsTable, FertilityReportBodyStyle bodyColumnStyle)
		{
			XSLFO_TableHeader HeaderSection = new XSLFO_TableHeader();
			XSLFO_TableRow HeaderRow = new XSLFO_TableRow();

			FieldsTable.Header = HeaderSection;
			HeaderSection.Items.Add(HeaderRow);

			// Row-level centring and bold are inherited by every header cell. The field name cell
			// overrides only the alignment, setting it to left.
			HeaderRow.TextAlign = "center";
			HeaderRow.FontWeight = "bold";

			XSLFO_TableCell FieldNameCell = new XSLFO_TableCell();
			HeaderRow.Cells.Add(FieldNameCell);
			FieldNameCell.TextAlign = "left";
			// The borders form a box around the whole header row. Every cell gets top and bottom
			// lines, only this first cell gets a left line, and only the cost cell gets a right
			// line.
			FieldNameCell.BorderBottomStyle = "solid";
			FieldNameCell.BorderBottomWidth = "1pt";
			FieldNameCell.BorderLeftStyle = "solid";
			FieldNameCell.BorderLeftWidth = "1pt";
			FieldNameCell.BorderTopStyle = "solid";
			FieldNameCell.BorderTopWidth = "1pt";
			FieldNameCell.BackgroundColor = "#DCDCDC";

			// The two-line caption is a one-column nested table, so "Field Name" and "(Legal)"
			// stack in separate rows inside one header cell. The width 38 matches the nested table
			// holding each field's name and land location in the data rows.
			XSLFO_Table FieldNameTable = new XSLFO_Table();
			FieldNameTable.TableLayout = "fixed";
			FieldNameTable.FontSize = bodyColumnStyle.FontSize;
			FieldNameCell.Items.Add(FieldNameTable);
			FieldNameTable.Columns.Add(new XSLFO_TableColumn(38));
			XSLFO_TableRow NameRow = new XSLFO_TableRow();
			XSLFO_TableRow LegalNameRow = new XSLFO_TableRow();

			NameRow.Cells.Add(new XSLFO_TableCell("Field Name"));
			LegalNameRow.Cells.Add(new XSLFO_TableCell("(Legal)"));

			FieldNameTable.Rows.Add(NameRow);
			FieldNameTable.Rows.Add(LegalNameRow);

			// The acres caption is computed now from the farm's AcresUnit through AcresConverter,
			// so it is stored as literal text. The NPKS and cost captions below instead read the
			// unit from the report XML through Report/AcresUnitShort.
			XSLFO_TableCell AcresCell = new XSLFO_TableCell(AcresConverter.AcresUnitHeading(fp.IFarm.AcresUnit));

			HeaderRow.Cells.Add(AcresCell);
			AcresCell.BorderBottomStyle = "solid";
			AcresCell.BorderBottomWidth = "1pt";
			AcresCell.BorderTopStyle = "solid";
			AcresCell.BorderTopWidth = "1pt";
			AcresCell.BackgroundColor = "#DCDCDC";

			// The two crop year captions are literal numbers from the plan. For a CropYear of N
			// the columns read N-1 and N, and they sit above the .//LastCrop and .//Crop values in
			// the data rows.
			XSLFO_TableCell LastCropCell = new XSLFO_TableCell((fp.CropYear - 1).ToString());
			XSLFO_TableCell CropCell = new XSLFO_TableCell(fp.CropYear.ToString());
			LastCropCell.BorderBottomStyle = "solid";
			LastCropCell.BorderBottomWidth = "1pt";
			LastCropCell.BorderTopStyle = "solid";
			LastCropCell.BorderTopWidth = "1pt";
			LastCropCell.BackgroundColor = "#DCDCDC";
			CropCell.BorderBottomStyle = "solid";
			CropCell.BorderBottomWidth = "1pt";
			CropCell.BorderTopStyle = "solid";
			CropCell.BorderTopWidth = "1pt";
			CropCell.BackgroundColor = "#DCDCDC";
			HeaderRow.Cells.Add(LastCropCell);
			HeaderRow.Cells.Add(CropCell);

			// Adds one caption cell per blend, in the order IFertilityPlanBlends() returns them.
			// The data row loop numbers its cells Blend1, Blend2 and so on by position, so the
			// k-th caption here labels the .//Blendk values.
			foreach (var fpBlend in fp.IFertilityPlanBlends())
			{
				// Both lines default to empty. An entry with neither a BlendID nor a FertilizerID
				// still gets a blank caption cell, which keeps the columns aligned.
				string Line1 = "";
				string Line2 = "";
				// A non-empty BlendID wins. When an entry carries both IDs, the blend's captions
				// are used and the fertilizer is ignored.
				if (fpBlend.BlendID != Guid.Empty)
				{
					var blend = fpBlend.IBlend;
					Line1 = blend.ColDescLine1;
					Line2 = blend.ColDescLine2;
				}
				else if (fpBlend.FertilizerID != Guid.Empty)
				{
					IFertilizer fertilizer = fpBlend.IFertilizer;
					Line1 = fertilizer.ColDescLine1;
					// For a single fertilizer, the second line is produced by IFertilizer_Manager
					// from the fertilizer and the farm's acres unit, instead of being read from a
					// ColDescLine2 property as the blend's is.
					Line2 = IFertilizer_Manager.HandleColumnDescriptionLine2(fertilizer, fp.IFarm.AcresUnit);
				}
				XSLFO_TableCell BlendLine1Cell = new XSLFO_TableCell();
				BlendLine1Cell.BorderBottomStyle = "solid";
				BlendLine1Cell.BorderBottomWidth = "1pt";
				BlendLine1Cell.BorderTopStyle = "solid";
				BlendLine1Cell.BorderTopWidth = "1pt";
				BlendLine1Cell.BackgroundColor = "#DCDCDC";
				HeaderRow.Cells.Add(BlendLine1Cell);

				// As with the field name caption, the two lines stack as rows of a one-column
				// nested table sized to BlendWidth, so they fill the blend column.
				XSLFO_Table BlendNameTable = new XSLFO_Table();
				BlendNameTable.TableLayout = "fixed";
				BlendLine1Cell.Items.Add(BlendNameTable);
				BlendNameTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.BlendWidth));
				XSLFO_TableRow LineRow1 = new XSLFO_TableRow();
				XSLFO_TableRow LineRow2 = new XSLFO_TableRow();

				// Only these plan-supplied captions go through gb.CleanXML before being written
				// into the stylesheet as literal text. The acres and crop year captions are
				// written without it.
				LineRow1.Cells.Add(new XSLFO_TableCell(gb.CleanXML(Line1)));
				LineRow2.Cells.Add(new XSLFO_TableCell(gb.CleanXML(Line2)));

				BlendNameTable.Rows.Add(LineRow1);
				BlendNameTable.Rows.Add(LineRow2);
			}


			XSLFO_TableCell NPKSCell = new XSLFO_TableCell();
			NPKSCell.BorderBottomWidth = "thin";
			NPKSCell.BorderBottomStyle = "solid";
			NPKSCell.BorderTopStyle = "solid";
			NPKSCell.BorderTopWidth = "1pt";
			NPKSCell.BackgroundColor = "#DCDCDC";
			HeaderRow.Cells.Add(NPKSCell);

			// Total NPKS caption: the first line is "Total " followed by the unit read from
			// Report/TotalNPKSUnit at render time, and the second line is the fixed "N-P-K-S". A
			// block is used so a literal string and a value-of can share one line.
			XSLFO_Table NPKSTable = new XSLFO_Table();
			NPKSTable.TableLayout = "fixed";
			NPKSTable.SpaceAfterOptimum = "3pt";
			NPKSCell.Items.Add(NPKSTable);
			NPKSTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.NPKSWidth));
			XSLFO_TableRow NPKSNameRow = new XSLFO_TableRow();
			XSLFO_TableRow LegalNPKSNameRow = new XSLFO_TableRow();

			XSLFO_Block NPKSDescription = new XSLFO_Block();
			NPKSDescription.Items.Add(new XSLFO_String("Total "));
			NPKSDescription.Items.Add(new XSLFO_ValueOf("Report/TotalNPKSUnit"));

			XSLFO_TableCell cell = new XSLFO_TableCell();
			cell.Blocks.Add(NPKSDescription);
			NPKSNameRow.Cells.Add(cell);
			LegalNPKSNameRow.Cells.Add(new XSLFO_TableCell("N-P-K-S"));

			NPKSTable.Rows.Add(NPKSNameRow);
			NPKSTable.Rows.Add(LegalNPKSNameRow);

			// The cost cell closes the box with the only right-hand border in the header row. It
			// centres its two lines, "Cost" over "$/" followed by the short area unit from
			// Report/AcresUnitShort.
			XSLFO_TableCell CostCell = new XSLFO_TableCell();
			HeaderRow.Cells.Add(CostCell);
			CostCell.BorderBottomStyle = "solid";
			CostCell.BorderBottomWidth = "1pt";
			CostCell.BorderTopStyle = "solid";
			CostCell.BorderTopWidth = "1pt";
			CostCell.BorderRightStyle = "solid";
			CostCell.BorderRightWidth = "1pt";
			CostCell.BackgroundColor = "#DCDCDC";
			CostCell.TextAlign = "center";

			XSLFO_Table CostDesc = new XSLFO_Table();
			CostDesc.TableLayout = "fixed";
			CostCell.Items.Add(CostDesc);
			CostDesc.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.CostWidth));

			XSLFO_TableRow CostLabelRow = new XSLFO_TableRow();
			XSLFO_TableRow PerAreaRow = new XSLFO_TableRow();

			CostLabelRow.Cells.Add(new XSLFO_TableCell("Cost"));
			XSLFO_TableCell celltCost = new XSLFO_TableCell();
			PerAreaRow.Cells.Add(celltCost);

			XSLFO_Block costDescBlocak = new XSLFO_Block();
			celltCost.Blocks.Add(costDescBlocak);

			costDescBlocak.Items.Add(new XSLFO_String("$/"));
			costDescBlocak.Items.Add(new XSLFO_ValueOf("Report/AcresUnitShort"));

			CostDesc.Rows.Add(CostLabelRow);
			CostDesc.Rows.Add(PerAreaRow);
		}

		/// <summary>
		/// Adds one template row inside an XSL-FO for-each over Report/Fields/Field, so the
		/// rendered table gets a row per Field element, in document order. Every value path in the
		/// row starts with .//, which in XPath searches the descendants of the current Field, so
		/// each row shows that field's own values. Cells are added in column order and must stay in
		/// step with SetupFieldsTable and the header.
		/// </summary>
		private void AddFieldsSectionRows(IFertilityPlan fp, XSLFO_Table FieldsTable, FertilityReportBodyStyle bodyColumnStyle)
		{
			XSLFO_ForEach Fields = new XSLFO_ForEach();
			FieldsTable.Rows.Add(Fields);
			Fields.Select = "Report/Fields/Field";

			XSLFO_TableRow FieldRow = new XSLFO_TableRow();
			Fields.Items.Add(FieldRow);
			// KeepTogetherWithinPage "always" stops a field's row, with its two-line name and cost
			// cells, from being split across a page break.
			FieldRow.KeepTogetherWithinPage = "always";
			FieldRow.FontSize = bodyColumnStyle.FontSize;

			// Leftmost cell. It carries the row's left border and stacks the bold field name over
			// the centred land location, in a nested table of width 38, the same width the header
			// uses for its caption.
			XSLFO_TableCell CellFieldName = new XSLFO_TableCell();
			FieldRow.Cells.Add(CellFieldName);

			XSLFO_Table FieldNameTable = new XSLFO_Table();
			FieldNameTable.TableLayout = "fixed";
			FieldNameTable.FontSize = bodyColumnStyle.FontSize;
			CellFieldName.Items.Add(FieldNameTable);
			CellFieldName.PaddingTop = "2pt";
			CellFieldName.PaddingLeft = "1pt";
			CellFieldName.BorderLeftStyle = "solid";
			CellFieldName.BorderLeftWidth = "1pt";
			CellFieldName.BorderRightStyle = "solid";
			CellFieldName.BorderRightWidth = "1pt";
			// Inner vertical dividers are light grey (#dddddd) right borders, while each cell's
			// bottom rule is solid at the default colour.
			CellFieldName.BorderRightColor = "#dddddd";
			CellFieldName.BorderBottomWidth = "1pt";
			CellFieldName.BorderBottomStyle = "solid";

			FieldNameTable.Columns.Add(new XSLFO_TableColumn(38));
			XSLFO_TableRow NameRow = new XSLFO_TableRow();
			XSLFO_TableRow LocationNameRow = new XSLFO_TableRow();

			FieldNameTable.Rows.Add(NameRow);
			FieldNameTable.Rows.Add(LocationNameRow);

			XSLFO_TableCell CellFieldTitle = new XSLFO_TableCell();
			NameRow.Cells.Add(CellFieldTitle);
			CellFieldTitle.KeepTogetherWithinColumn = "always";

			XSLFO_Block FieldTitleBlockNode = new XSLFO_Block();
			CellFieldTitle.Blocks.Add(FieldTitleBlockNode);
			FieldTitleBlockNode.paddingbottom = "2pt";
			FieldTitleBlockNode.paddingtop = "2pt";
			FieldTitleBlockNode.fontsize = bodyColumnStyle.FontSize;
			FieldTitleBlockNode.fontweight = "bold";
			FieldTitleBlockNode.textalign = "left";

			XSLFO_ValueOf FieldTitleValue = new XSLFO_ValueOf();
			FieldTitleBlockNode.Items.Add(FieldTitleValue);
			FieldTitleValue.Tag = ".//FieldName";

			XSLFO_TableCell LocationTitle = new XSLFO_TableCell();
			LocationTitle.KeepTogetherWithinColumn = "always";
			LocationNameRow.Cells.Add(LocationTitle);

			XSLFO_Block LocationTitleBlockNode = new XSLFO_Block();
			LocationTitle.Blocks.Add(LocationTitleBlockNode);
			LocationTitleBlockNode.paddingbottom = "2pt";
			LocationTitleBlockNode.paddingtop = "2pt";
			LocationTitleBlockNode.fontsize = bodyColumnStyle.FontSize;
			LocationTitleBlockNode.textalign = "center";
			XSLFO_ValueOf LocationValue = new XSLFO_ValueOf();
			LocationTitleBlockNode.Items.Add(LocationValue);
			LocationValue.Tag = ".//LandLocation";

			// ValueOfCell returns a wrapped cell whose value is centred. Only padding and borders
			// are added here, so the acres, crop and blend cells all show centred values.
			XSLFO_TableCell FieldAcres = ValueOfCell(".//AcresWithUnit");
			FieldAcres.PaddingTop = "2pt";
			FieldAcres.PaddingLeft = "1pt";
			FieldRow.Cells.Add(FieldAcres);
			FieldAcres.BorderRightStyle = "solid";
			FieldAcres.BorderRightWidth = "1pt";
			FieldAcres.BorderRightColor = "#dddddd";
			FieldAcres.BorderBottomWidth = "1pt";
			FieldAcres.BorderBottomStyle = "solid";

			XSLFO_TableCell CellLastCrop = ValueOfCell(".//LastCrop");
			CellLastCrop.KeepTogetherWithinColumn = "always";
			CellLastCrop.PaddingTop = "2pt";
			CellLastCrop.PaddingLeft = "1pt";
			FieldRow.Cells.Add(CellLastCrop);
			CellLastCrop.BorderRightStyle = "solid";
			CellLastCrop.BorderRightWidth = "1pt";
			CellLastCrop.BorderRightColor = "#dddddd";
			CellLastCrop.BorderBottomWidth = "1pt";
			CellLastCrop.BorderBottomStyle = "solid";

			XSLFO_TableCell CellCrop = ValueOfCell(".//Crop");
			CellCrop.KeepTogetherWithinColumn = "always";
			CellCrop.PaddingTop = "2pt";
			CellCrop.PaddingLeft = "1pt";
			FieldRow.Cells.Add(CellCrop);
			CellCrop.BorderRightStyle = "solid";
			CellCrop.BorderRightWidth = "1pt";
			CellCrop.BorderRightColor = "#dddddd";
			CellCrop.BorderBottomWidth = "1pt";
			CellCrop.BorderBottomStyle = "solid";

			// The blend count is read from the plan again, not from the style or the header. It
			// must equal the number of blend columns declared in SetupFieldsTable, or the row
			// would have too few or too many cells.
			int BlendCount = fp.IFertilityPlanBlends().Count;
			for (int i = 0; i < BlendCount; i++)
			{
				// Cells bind by position. With 3 blends the loop runs i = 0, 1, 2 and looks up
				// .//Blend1, .//Blend2 and .//Blend3, so the report XML must number each field's
				// blend values from 1, in the same order as the plan's blends.
				XSLFO_TableCell BlendCell = ValueOfCell(".//Blend" + (i + 1).ToString());
				BlendCell.PaddingTop = "2pt";
				BlendCell.PaddingLeft = "1pt";
				BlendCell.BorderRightStyle = "solid";
				BlendCell.BorderRightWidth = "1pt";
				BlendCell.BorderRightColor = "#dddddd";
				BlendCell.BorderBottomWidth = "1pt";
				BlendCell.BorderBottomStyle = "solid";
				BlendCell.KeepTogetherWithinColumn = "always";

				FieldRow.Cells.Add(BlendCell);
			}

			// The NPKS cell is the only data cell that also draws a top border.
			XSLFO_TableCell CellNPKS = ValueOfCell(".//NPKS");
			CellNPKS.PaddingTop = "2pt";
			CellNPKS.PaddingLeft = "1pt";
			CellNPKS.BorderRightStyle = "solid";
			CellNPKS.BorderRightWidth = "1pt";
			CellNPKS.BorderRightColor = "#dddddd";
			CellNPKS.BorderBottomWidth = "1pt";
			CellNPKS.BorderBottomStyle = "solid";
			CellNPKS.BorderTopWidth = "1pt"; ;
			CellNPKS.BorderTopStyle = "solid";

			CellNPKS.KeepTogetherWithinColumn = "always";
			FieldRow.Cells.Add(CellNPKS);

			// The cost cell is the last in the row and carries its right-hand outer border. It
			// stacks the field's cost per area above a total cost string, in a one-column nested
			// table of CostWidth.
			XSLFO_TableCell ValueOfTableCell = new XSLFO_TableCell();
			FieldRow.Cells.Add(ValueOfTableCell);
			ValueOfTableCell.BorderRightStyle = "solid";
			ValueOfTableCell.BorderRightWidth = "1pt";
			ValueOfTableCell.BorderBottomWidth = "1pt";
			ValueOfTableCell.BorderBottomStyle = "solid";

			XSLFO_Table valOfTableCellTable = new XSLFO_Table();
			ValueOfTableCell.Items.Add(valOfTableCellTable);
			valOfTableCellTable.TableLayout = "fixed";
			valOfTableCellTable.Columns.Add(new XSLFO_TableColumn(bodyColumnStyle.CostWidth));
			XSLFO_TableRow CellValueRow = new XSLFO_TableRow();
			valOfTableCellTable.Rows.Add(CellValueRow);

			// CostCell here is a local name for the data value cell. It is separate from the
			// header's cost cell of the same name.
			XSLFO_TableCell CostCell = ValueOfCell(".//TotalCostPerArea");
			CostCell.PaddingTop = "2pt";
			CostCell.PaddingLeft = "1pt";
			CostCell.TextAlign = "center";
			CellValueRow.Cells.Add(CostCell);


			XSLFO_TableRow StringRow = new XSLFO_TableRow();
			valOfTableCellTable.Rows.Add(StringRow);

			XSLFO_TableCell TotalStringCell = ValueOfCell(".//FieldTotalCostString");
			TotalStringCell.PaddingTop = "2pt";
			TotalStringCell.PaddingLeft = "1pt";
			// The total cost string uses a fixed 8pt size instead of bodyColumnStyle.FontSize, so
			// unlike the rest of the row its size does not change with the blend count.
			TotalStringCell.FontSize = "8pt";
			TotalStringCell.TextAlign = "center";
			StringRow.Cells.Add(TotalStringCell);

		}

		/// <summary>
		/// Adds a titled box listing one row per Report/ProductTotals/ProductTotal. The outer table
		/// has one 250-wide column with two rows: a coloured title bar and a cell wrapping the data
		/// table. Nothing here reads the plan; all content comes from the report XML, and the
		/// section appears even when there are no products.
		/// </summary>
		private void AddProductSummarySection(XSLFO_StyleSheet stylesheet1)
		{
			XSLFO_Table HeaderTable = new XSLFO_Table();
			stylesheet1.ReportBody.Items.Add(HeaderTable);

			HeaderTable.TableLayout = "fixed"; ;
			HeaderTable.SpaceAfterOptimum = "10pt";
			XSLFO_TableColumn tc1 = new XSLFO_TableColumn(250);
			HeaderTable.Columns.Add(tc1);


			// A new row
			XSLFO_TableRow tr1 = new XSLFO_TableRow();
			HeaderTable.Rows.Add(tr1);

			// KeepTogether keeps the title bar whole, and KeepWithNext ties it to the data row
			// beneath, so the title is not left alone at the bottom of a page.
			tr1.KeepTogether = "always";
			tr1.KeepWithNext = "always";

			// A new cell
			XSLFO_TableCell tc2 = new XSLFO_TableCell();
			tr1.Cells.Add(tc2);
			tc2.BorderStyle = "solid";
			tc2.BorderWidth = "1pt";
			tc2.PaddingTop = "2pt";
			tc2.PaddingLeft = "2pt";
			// Dark background with white bold text. The other two summaries use the same pattern
			// with their own colours.
			tc2.BackgroundColor = "#342D7E";

			XSLFO_Block n1 = new XSLFO_Block();
			tc2.Blocks.Add(n1);
			n1.fontweight = "bold";
			n1.color = "white";
			n1.Items.Add(new XSLFO_String("Product Summary"));

			// A new row
			XSLFO_TableRow tr2 = new XSLFO_TableRow();
			HeaderTable.Rows.Add(tr2);
			// The data row is also kept together, so the whole product list moves to the next page
			// as one block instead of breaking part way through.
			tr2.KeepTogether = "always";
			// A new cell
			XSLFO_TableCell tc3 = new XSLFO_TableCell();
			tr2.Cells.Add(tc3);
			tc3.BorderStyle = "solid";
			tc3.BorderWidth = "1pt";

			XSLFO_Table DataTable = new XSLFO_Table();
			tc3.Items.Add(DataTable);
			DataTable.TableLayout = "fixed";

			// Nine columns for description, period, quantity and unit, tonnes and label, price and
			// unit, and the per-nutrient cost block. Their widths total 65 + 6×20 + 15 + 50 = 250,
			// which fills the 250 column of the outer table.
			DataTable.Columns.Add(new XSLFO_TableColumn(65));
			DataTable.Columns.Add(new XSLFO_TableColumn(20));
			DataTable.Columns.Add(new XSLFO_TableColumn(20));
			DataTable.Columns.Add(new XSLFO_TableColumn(20));
			DataTable.Columns.Add(new XSLFO_TableColumn(20));
			DataTable.Columns.Add(new XSLFO_TableColumn(20));
			DataTable.Columns.Add(new XSLFO_TableColumn(20));
			DataTable.Columns.Add(new XSLFO_TableColumn(15));
			DataTable.Columns.Add(new XSLFO_TableColumn(50));

			// A new row
			XSLFO_If NoProductsIf = new XSLFO_If();
			// With no ProductTotal elements, the for-each below yields nothing. This test then
			// inserts one row holding a single empty block, so the table still has a row and the
			// box shows empty.
			NoProductsIf.Test = "count(Report/ProductTotals/ProductTotal) = 0";
			DataTable.Rows.Add(NoProductsIf);
			XSLFO_TableRow tr3 = new XSLFO_TableRow();
			NoProductsIf.Items.Add(tr3);

			// A new cell
			XSLFO_TableCell tc4 = new XSLFO_TableCell();
			tr3.Cells.Add(tc4);
			XSLFO_Block b1 = new XSLFO_Block();
			tc4.Blocks.Add(b1);


			// One row per ProductTotal, in document order. The value paths below start with .//,
			// so each is read from the current product.
			XSLFO_ForEach foChapter = new XSLFO_ForEach();
			foChapter.Select = "Report/ProductTotals/ProductTotal";
			DataTable.Rows.Add(foChapter);
			XSLFO_TableRow tr4 = new XSLFO_TableRow();
			foChapter.Items.Add(tr4);

			// A new cell
			XSLFO_TableCell tc5 = new XSLFO_TableCell();
			tr4.Cells.Add(tc5);
			tc5.PaddingTop = "2pt";
			tc5.PaddingLeft = "2pt";
			XSLFO_Block b2 = new XSLFO_Block();
			tc5.Blocks.Add(b2);
			XSLFO_ValueOf v2 = new XSLFO_ValueOf(".//ProductDescription");
			b2.Items.Add(v2);

			// A new cell
			XSLFO_TableCell tc6 = new XSLFO_TableCell();
			tr4.Cells.Add(tc6);
			tc6.PaddingTop = "2pt";
			tc6.PaddingLeft = "2pt";
			XSLFO_Block b3 = new XSLFO_Block();
			tc6.Blocks.Add(b3);
			XSLFO_ValueOf v3 = new XSLFO_ValueOf(".//ApplicationPeriodDisplay");
			b3.Items.Add(v3);

			// A new cell
			XSLFO_TableCell tc7 = new XSLFO_TableCell();
			tr4.Cells.Add(tc7);
			tc7.PaddingTop = "2pt";
			tc7.TextAlign = "center";
			XSLFO_Block b4 = new XSLFO_Block();
			tc7.Blocks.Add(b4);
			b4.fontweight = "bold";
			// Quantity and its unit sit in neighbouring columns: the number bold and centred, the
			// unit left-aligned beside it. Tonnes and price follow the same pattern of a bold
			// value next to a plain label.
			XSLFO_ValueOf v4 = new XSLFO_ValueOf(".//ProductQuantityString");
			b4.Items.Add(v4);

			// A new cell
			XSLFO_TableCell tc8 = new XSLFO_TableCell();
			tr4.Cells.Add(tc8);
			tc8.PaddingTop = "2pt";
			tc8.PaddingLeft = "2pt";
			tc8.TextAlign = "left";
			XSLFO_Block b5 = new XSLFO_Block();
			tc8.Blocks.Add(b5);
			XSLFO_ValueOf v5 = new XSLFO_ValueOf(".//ProductQuantityUnitString");
			b5.Items.Add(v5);

			// A new cell
			XSLFO_TableCell tc9 = new XSLFO_TableCell();
			tr4.Cells.Add(tc9);
			tc9.PaddingTop = "2pt";
			tc9.TextAlign = "center";
			XSLFO_Block b6 = new XSLFO_Block();
			tc9.Blocks.Add(b6);
			b6.fontweight = "bold";
			XSLFO_ValueOf v6 = new XSLFO_ValueOf(".//ProductTonnesString");
			b6.Items.Add(v6);

			// A new cell
			XSLFO_TableCell tc10 = new XSLFO_TableCell();
			tr4.Cells.Add(tc10);
			tc10.PaddingTop = "2pt";
			tc10.PaddingLeft = "2pt";
			tc10.TextAlign = "left";
			XSLFO_Block b7 = new XSLFO_Block();
			tc10.Blocks.Add(b7);
			b7.Items.Add(new XSLFO_ValueOf(".//ProductTonnesStringLabel"));

			// A new cell
			XSLFO_TableCell tc11 = new XSLFO_TableCell();
			tr4.Cells.Add(tc11);
			tc11.PaddingTop = "2pt";
			tc11.PaddingRight = "2pt";
			tc11.TextAlign = "right";
			XSLFO_Block b8 = new XSLFO_Block();
			tc11.Blocks.Add(b8);
			b8.fontweight = "bold";
			// The price is right-aligned with right padding, so it lines up against its unit in
			// the next column.
			XSLFO_ValueOf v8 = new XSLFO_ValueOf(".//ProductPrice1");
			b8.Items.Add(v8);

			// A new cell
			XSLFO_TableCell tc12 = new XSLFO_TableCell();
			tr4.Cells.Add(tc12);
			tc12.PaddingTop = "2pt";
			tc12.PaddingLeft = "1pt";
			tc12.TextAlign = "left";
			XSLFO_Block b9 = new XSLFO_Block();
			tc12.Blocks.Add(b9);
			XSLFO_ValueOf v9 = new XSLFO_ValueOf(".//ProductPriceUnit1");
			b9.Items.Add(v9);

			// A new cell
			XSLFO_TableCell tc13 = new XSLFO_TableCell();
			// The ninth column, 50 wide, holds a nested two-column table: 20 for the amount and 30
			// for its unit, which together fill the column's 50.
			tr4.Cells.Add(tc13);
			tc13.PaddingTop = "2pt";
			tc13.PaddingRight = "2pt";


			XSLFO_Table PerAcreDollarTable = new XSLFO_Table();
			tc13.Items.Add(PerAcreDollarTable);

			PerAcreDollarTable.TableLayout = "fixed";
			PerAcreDollarTable.Columns.Add(new XSLFO_TableColumn(20));
			PerAcreDollarTable.Columns.Add(new XSLFO_TableColumn(30));

			// A new row
			XSLFO_TableRow PerAcreNitrogenRow = new XSLFO_TableRow();
			// Four rows, one per nutrient in N, P, K, S order. Each reads a
			// DollarsPerLbActual…String value and the matching …Unit. If an element is missing for
			// a product, its value-of prints nothing but the row is still laid out.
			PerAcreDollarTable.Rows.Add(PerAcreNitrogenRow);

			// A new cell
			XSLFO_TableCell PerAcreNitrogenDollarCell = new XSLFO_TableCell();
			PerAcreNitrogenRow.Cells.Add(PerAcreNitrogenDollarCell);
			PerAcreNitrogenDollarCell.TextAlign = "right";
			// Right alignment with 5pt right padding leaves a gap between each amount and its
			// unit. The P, K and S rows repeat this.
			PerAcreNitrogenDollarCell.PaddingRight = "5pt";
			XSLFO_Block NitrogenDollarBlock = new XSLFO_Block();
			PerAcreNitrogenDollarCell.Blocks.Add(NitrogenDollarBlock);
			XSLFO_ValueOf NitrogenDollarValue = new XSLFO_ValueOf(".//DollarsPerLbActualNString");
			NitrogenDollarBlock.Items.Add(NitrogenDollarValue);

			// A new cell
			XSLFO_TableCell PerAcreNitrogenUnitCell = new XSLFO_TableCell();
			PerAcreNitrogenRow.Cells.Add(PerAcreNitrogenUnitCell);

			XSLFO_Block NitrogenUnitBlock = new XSLFO_Block();
			PerAcreNitrogenUnitCell.Blocks.Add(NitrogenUnitBlock);
			XSLFO_ValueOf NitrogenUnitValue = new XSLFO_ValueOf(".//DollarsPerLbActualNUnit");
			NitrogenUnitBlock.Items.Add(NitrogenUnitValue);

			// A new row
			XSLFO_TableRow PerAcrePhosphorusRow = new XSLFO_TableRow();
			PerAcreDollarTable.Rows.Add(PerAcrePhosphorusRow);

			// A new cell
			XSLFO_TableCell PerAcrePhosphorusDollarCell = new XSLFO_TableCell();
			PerAcrePhosphorusRow.Cells.Add(PerAcrePhosphorusDollarCell);
			PerAcrePhosphorusDollarCell.TextAlign = "right";
			PerAcrePhosphorusDollarCell.PaddingRight = "5pt";
			XSLFO_Block PhosphorusDollarBlock = new XSLFO_Block();
			PerAcrePhosphorusDollarCell.Blocks.Add(PhosphorusDollarBlock);
			XSLFO_ValueOf PhosphorusDollarValue = new XSLFO_ValueOf(".//DollarsPerLbActualPString");
			PhosphorusDollarBlock.Items.Add(PhosphorusDollarValue);

			// A new cell
			XSLFO_TableCell PerAcrePhosphorusUnitCell = new XSLFO_TableCell();
			PerAcrePhosphorusRow.Cells.Add(PerAcrePhosphorusUnitCell);

			XSLFO_Block PhosphorusUnitBlock = new XSLFO_Block();
			PerAcrePhosphorusUnitCell.Blocks.Add(PhosphorusUnitBlock);
			XSLFO_ValueOf PhosphorusUnitValue = new XSLFO_ValueOf(".//DollarsPerLbActualPUnit");
			PhosphorusUnitBlock.Items.Add(PhosphorusUnitValue);

			// A new row
			XSLFO_TableRow PerAcrePotassiumRow = new XSLFO_TableRow();
			PerAcreDollarTable.Rows.Add(PerAcrePotassiumRow);

			// A new cell
			XSLFO_TableCell PerAcrePotassiumDollarCell = new XSLFO_TableCell();
			PerAcrePotassiumRow.Cells.Add(PerAcrePotassiumDollarCell);
			PerAcrePotassiumDollarCell.TextAlign = "right";
			PerAcrePotassiumDollarCell.PaddingRight = "5pt";
			XSLFO_Block PotassiumDollarBlock = new XSLFO_Block();
			PerAcrePotassiumDollarCell.Blocks.Add(PotassiumDollarBlock);
			XSLFO_ValueOf PotassiumDollarValue = new XSLFO_ValueOf(".//DollarsPerLbActualKString");
			PotassiumDollarBlock.Items.Add(PotassiumDollarValue);

			// A new cell
			XSLFO_TableCell PerAcrePotassiumUnitCell = new XSLFO_TableCell();
			PerAcrePotassiumRow.Cells.Add(PerAcrePotassiumUnitCell);

			XSLFO_Block PotassiumUnitBlock = new XSLFO_Block();
			PerAcrePotassiumUnitCell.Blocks.Add(PotassiumUnitBlock);
			XSLFO_ValueOf PotassiumUnitValue = new XSLFO_ValueOf(".//DollarsPerLbActualKUnit");
			PotassiumUnitBlock.Items.Add(PotassiumUnitValue);

			// A new row
			XSLFO_TableRow PerAcreSulphurRow = new XSLFO_TableRow();
			PerAcreDollarTable.Rows.Add(PerAcreSulphurRow);

			// A new cell
			XSLFO_TableCell PerAcreSulphurDollarCell = new XSLFO_TableCell();
			PerAcreSulphurRow.Cells.Add(PerAcreSulphurDollarCell);
			PerAcreSulphurDollarCell.TextAlign = "right";
			PerAcreSulphurDollarCell.PaddingRight = "5pt";
			XSLFO_Block SulphurDollarBlock = new XSLFO_Block();
			PerAcreSulphurDollarCell.Blocks.Add(SulphurDollarBlock);
			XSLFO_ValueOf SulphurDollarValue = new XSLFO_ValueOf(".//DollarsPerLbActualSString");
			SulphurDollarBlock.Items.Add(SulphurDollarValue);

			// A new cell
			XSLFO_TableCell PerAcreSulphurUnitCell = new XSLFO_TableCell();
			PerAcreSulphurRow.Cells.Add(PerAcreSulphurUnitCell);

			XSLFO_Block SulphurUnitBlock = new XSLFO_Block();
			PerAcreSulphurUnitCell.Blocks.Add(SulphurUnitBlock);
			XSLFO_ValueOf SulphurUnitValue = new XSLFO_ValueOf(".//DollarsPerLbActualSUnit");
			SulphurUnitBlock.Items.Add(SulphurUnitValue);
		}

		/// <summary>
		/// Adds the blends box only when the report XML has at least one
		/// Report/BlendTotals/BlendTotal. With none, the whole section, title included, is left
		/// out, unlike the product summary, which shows an empty box. Each blend row shows
		/// description, quantity and unit, plus a nested table of analysis entries when the blend
		/// has any.
		/// </summary>
		private void AddBlendsSummarySection(XSLFO_StyleSheet stylesheet1)
		{
			XSLFO_If BlendsIf = new XSLFO_If();
			stylesheet1.ReportBody.Items.Add(BlendsIf);
			// "&gt;" is the XML-escaped form of ">" inside the emitted test expression.
			BlendsIf.Test = "count(Report/BlendTotals/BlendTotal) &gt; 0";

			XSLFO_Table HeaderTable = new XSLFO_Table();
			HeaderTable.TableLayout = "fixed";
			BlendsIf.Items.Add(HeaderTable);
			HeaderTable.SpaceAfterOptimum = "10pt";
			XSLFO_TableColumn tc1 = new XSLFO_TableColumn(250);
			HeaderTable.Columns.Add(tc1);


			// A new row
			XSLFO_TableRow tr1 = new XSLFO_TableRow();
			HeaderTable.Rows.Add(tr1);
			// Both rows use KeepWithNext, which ties the title to the data box. No KeepTogether is
			// set in this section, so a long blend list is free to break across pages.
			tr1.KeepWithNext = "always";
			// A new cell
			XSLFO_TableCell tc2 = new XSLFO_TableCell();
			tr1.Cells.Add(tc2);
			tc2.BorderStyle = "solid";
			tc2.BorderWidth = "1pt";
			tc2.PaddingTop = "2pt";
			tc2.PaddingLeft = "2pt";
			tc2.BackgroundColor = "#254117";

			XSLFO_Block n1 = new XSLFO_Block();
			tc2.Blocks.Add(n1);
			n1.fontweight = "bold";
			n1.color = "white";
			n1.Items.Add(new XSLFO_String("Blends Summary"));

			// A new row
			XSLFO_TableRow tr2 = new XSLFO_TableRow();
			HeaderTable.Rows.Add(tr2);
			tr2.KeepWithNext = "always";
			// A new cell
			XSLFO_TableCell tc3 = new XSLFO_TableCell();
			tr2.Cells.Add(tc3);
			tc3.BorderStyle = "solid";
			tc3.BorderWidth = "1pt";

			XSLFO_Table DataTable = new XSLFO_Table();
			tc3.Items.Add(DataTable);
			DataTable.TableLayout = "fixed";

			// Four columns, 75 + 20 + 45 + 110 = 250, fill the outer column. The last and widest
			// holds the analysis table.
			DataTable.Columns.Add(new XSLFO_TableColumn(75));
			DataTable.Columns.Add(new XSLFO_TableColumn(20));
			DataTable.Columns.Add(new XSLFO_TableColumn(45));
			DataTable.Columns.Add(new XSLFO_TableColumn(110));


			XSLFO_ForEach foChapter = new XSLFO_ForEach();
			// This select begins with .//, so it finds BlendTotal elements under a BlendTotals
			// element at any depth below the context. The outer test counts only those directly
			// under Report/BlendTotals.
			foChapter.Select = ".//BlendTotals/BlendTotal";
			DataTable.Rows.Add(foChapter);

			XSLFO_If BlendUnitIf = new XSLFO_If();
			// Rows are written only for blend totals whose BlendQuantityUnit has text. The
			// comparison is true when any descendant BlendQuantityUnit is non-empty and false when
			// there is none, so a blend total without a unit gets no row at all.
			BlendUnitIf.Test = ".//BlendQuantityUnit != ''";
			foChapter.Items.Add(BlendUnitIf);

			XSLFO_TableRow tr4 = new XSLFO_TableRow();
			BlendUnitIf.Items.Add(tr4);

			// A new cell
			XSLFO_TableCell tc5 = new XSLFO_TableCell();
			tr4.Cells.Add(tc5);
			tc5.PaddingTop = "2pt";
			tc5.PaddingLeft = "2pt";
			XSLFO_Block b2 = new XSLFO_Block();
			tc5.Blocks.Add(b2);
			XSLFO_ValueOf v2 = new XSLFO_ValueOf(".//BlendDescription");
			b2.Items.Add(v2);

			// A new cell
			XSLFO_TableCell tc6 = new XSLFO_TableCell();
			tr4.Cells.Add(tc6);
			tc6.PaddingTop = "2pt";
			tc6.TextAlign = "center";
			XSLFO_Block b3 = new XSLFO_Block();
			tc6.Blocks.Add(b3);
			b3.fontweight = "bold";
			XSLFO_ValueOf v3 = new XSLFO_ValueOf(".//BlendQuantityString");
			b3.Items.Add(v3);

			// A new cell
			XSLFO_TableCell tc7 = new XSLFO_TableCell();
			tr4.Cells.Add(tc7);
			tc7.PaddingTop = "2pt";
			tc7.PaddingLeft = "2pt";
			XSLFO_Block b4 = new XSLFO_Block();
			tc7.Blocks.Add(b4);
			XSLFO_ValueOf v4 = new XSLFO_ValueOf(".//BlendQuantityUnit");
			b4.Items.Add(v4);

			// A new cell
			XSLFO_TableCell BlendAnalysisMainCell = new XSLFO_TableCell();
			// The analysis cell holds two conditionals. The first, NoBlendIf, passes when the
			// blend has at least one BlendAnalysis and holds the analysis table. The second passes
			// when it has none and holds no content, so such a blend gets an empty cell. The block
			// added to Blocks gives the cell content in either case.
			tr4.Cells.Add(BlendAnalysisMainCell);

			XSLFO_If NoBlendIf = new XSLFO_If();
			NoBlendIf.Test = "count(BlendAnalysisList/BlendAnalysis) &gt; 0";
			BlendAnalysisMainCell.Items.Add(NoBlendIf);

			XSLFO_If YesBlendIf = new XSLFO_If();
			YesBlendIf.Test = "not(BlendAnalysisList/BlendAnalysis)";
			BlendAnalysisMainCell.Items.Add(YesBlendIf);
			XSLFO_Block b8 = new XSLFO_Block();
			BlendAnalysisMainCell.Blocks.Add(b8);

			XSLFO_Table BlendAnalysisTable = new XSLFO_Table();
			NoBlendIf.Items.Add(BlendAnalysisTable);
			BlendAnalysisTable.TableLayout = "fixed";
			// Five columns: analysis description, percent by weight, percent by volume, quantity
			// and quantity unit.
			BlendAnalysisTable.Columns.Add(new XSLFO_TableColumn(27));
			BlendAnalysisTable.Columns.Add(new XSLFO_TableColumn(25));
			BlendAnalysisTable.Columns.Add(new XSLFO_TableColumn(25));
			BlendAnalysisTable.Columns.Add(new XSLFO_TableColumn(20));
			BlendAnalysisTable.Columns.Add(new XSLFO_TableColumn(20));


			// These paths have no leading .// or Report/, so they are read relative to the current
			// BlendTotal, giving one row per BlendAnalysis it contains.
			XSLFO_ForEach BlendAnalysisFor = new XSLFO_ForEach();
			BlendAnalysisTable.Rows.Add(BlendAnalysisFor);
			BlendAnalysisFor.Select = "BlendAnalysisList/BlendAnalysis";

			XSLFO_TableRow BlendAnalysisRow = new XSLFO_TableRow();
			BlendAnalysisFor.Items.Add(BlendAnalysisRow);

			XSLFO_TableCell BlendAnalysisDescriptionCell = new XSLFO_TableCell();
			BlendAnalysisRow.Cells.Add(BlendAnalysisDescriptionCell);
			BlendAnalysisDescriptionCell.PaddingTop = "2pt";
			BlendAnalysisDescriptionCell.TextAlign = "center";
			BlendAnalysisDescriptionCell.KeepTogetherWithinColumn = "always";
			XSLFO_Block b10 = new XSLFO_Block();
			BlendAnalysisDescriptionCell.Blocks.Add(b10);
			b10.Items.Add(new XSLFO_ValueOf(".//BlendAnalysisDescription"));

			XSLFO_TableCell BlendAnalysisPercentByweightCell = new XSLFO_TableCell();
			BlendAnalysisRow.Cells.Add(BlendAnalysisPercentByweightCell);
			BlendAnalysisPercentByweightCell.PaddingTop = "2pt";
			XSLFO_Block b11 = new XSLFO_Block();
			BlendAnalysisPercentByweightCell.Blocks.Add(b11);
			b11.Items.Add(new XSLFO_ValueOf(".//BlendAnalysisPercentByWeightString"));

			XSLFO_TableCell BlendAnalysisPercentByVolumeCell = new XSLFO_TableCell();
			BlendAnalysisRow.Cells.Add(BlendAnalysisPercentByVolumeCell);
			BlendAnalysisPercentByVolumeCell.PaddingTop = "2pt";
			XSLFO_Block b12 = new XSLFO_Block();
			BlendAnalysisPercentByVolumeCell.Blocks.Add(b12);
			b12.Items.Add(new XSLFO_ValueOf(".//BlendAnalysisPercentByVolumeString"));

			// A new cell
			XSLFO_TableCell BlendAnalysisQuantityCell = new XSLFO_TableCell();
			BlendAnalysisRow.Cells.Add(BlendAnalysisQuantityCell);
			BlendAnalysisQuantityCell.PaddingTop = "2pt";
			// The quantity is right-aligned with 4pt padding, and its unit is left-aligned in the
			// next column, so number and unit read as one value.
			BlendAnalysisQuantityCell.TextAlign = "right";
			BlendAnalysisQuantityCell.PaddingRight = "4pt";
			XSLFO_Block b13 = new XSLFO_Block();
			BlendAnalysisQuantityCell.Blocks.Add(b13);
			b13.Items.Add(new XSLFO_ValueOf(".//BlendAnalysisQuantityString"));

			// A new cell
			XSLFO_TableCell BlendAnalysisQuantityUnitCell = new XSLFO_TableCell();
			BlendAnalysisRow.Cells.Add(BlendAnalysisQuantityUnitCell);
			BlendAnalysisQuantityUnitCell.PaddingTop = "2pt";
			BlendAnalysisQuantityUnitCell.TextAlign = "left";
			BlendAnalysisQuantityUnitCell.PaddingRight = "2pt";
			XSLFO_Block b14 = new XSLFO_Block();
			BlendAnalysisQuantityUnitCell.Blocks.Add(b14);
			b14.Items.Add(new XSLFO_ValueOf(".//BlendAnalysisQuantityUnit"));

		}

		/// <summary>
		/// Adds the fertilizer cost box, which is always shown. Its data table has one row of two
		/// cells. The left cell (100 wide) holds the farm projected and average costs, and below
		/// them the acres per plant group with a grand total. The right cell (150 wide) holds a
		/// per-crop table of acres, cost per area and cost per crop, closed by a totals row. All
		/// figures are read from the report XML; nothing is computed here.
		/// </summary>
		private void AddFertilizerCostsSummarySection(XSLFO_StyleSheet stylesheet1)
		{
			XSLFO_Table HeaderTable = new XSLFO_Table();
			stylesheet1.ReportBody.Items.Add(HeaderTable);

			HeaderTable.TableLayout = "fixed";
			HeaderTable.SpaceAfterOptimum = "10pt";
			XSLFO_TableColumn tc1 = new XSLFO_TableColumn(250);
			HeaderTable.Columns.Add(tc1);


			// A new row
			XSLFO_TableRow tr1 = new XSLFO_TableRow();
			HeaderTable.Rows.Add(tr1);

			tr1.KeepTogether = "always";
			tr1.KeepWithNext = "always";
			// A new cell
			XSLFO_TableCell tc2 = new XSLFO_TableCell();
			tr1.Cells.Add(tc2);
			tc2.BorderStyle = "solid";
			tc2.BorderWidth = "1pt";
			tc2.PaddingTop = "2pt";
			tc2.PaddingLeft = "2pt";
			tc2.BackgroundColor = "#800517";

			XSLFO_Block n1 = new XSLFO_Block();
			tc2.Blocks.Add(n1);
			n1.fontweight = "bold";
			n1.color = "white";
			n1.Items.Add(new XSLFO_String("Fertilizer Cost Summary"));

			// A new row
			XSLFO_TableRow tr2 = new XSLFO_TableRow();
			HeaderTable.Rows.Add(tr2);

			tr2.KeepTogether = "always";
			// A new cell
			XSLFO_TableCell tc3 = new XSLFO_TableCell();
			tr2.Cells.Add(tc3);
			tc3.BorderStyle = "solid";
			tc3.BorderWidth = "1pt";

			XSLFO_Table DataTable = new XSLFO_Table();
			tc3.Items.Add(DataTable);
			DataTable.TableLayout = "fixed";

			// 100 + 150 = 250 fills the outer column. The left cell is tc8 below. The right cell
			// is SummaryCell, which is added to tr5 only at the end of this method, and so lands
			// in the second column.
			DataTable.Columns.Add(new XSLFO_TableColumn(100));
			DataTable.Columns.Add(new XSLFO_TableColumn(150));


			// A new row
			XSLFO_TableRow tr5 = new XSLFO_TableRow();
			DataTable.Rows.Add(tr5);
			XSLFO_TableCell tc8 = new XSLFO_TableCell();
			tr5.Cells.Add(tc8);


			// TotalTable stacks two rows in the left cell: first the two farm cost totals (tab5),
			// then the acres per plant group (tab6).
			XSLFO_Table TotalTable = new XSLFO_Table();
			tc8.Items.Add(TotalTable);
			TotalTable.TableLayout = "fixed";
			TotalTable.Columns.Add(new XSLFO_TableColumn(100));

			// A new row
			XSLFO_TableRow TotalCostRow = new XSLFO_TableRow();
			TotalTable.Rows.Add(TotalCostRow);

			// A new cell
			XSLFO_TableCell TotalFarmProjectedCostCell = new XSLFO_TableCell();
			TotalCostRow.Cells.Add(TotalFarmProjectedCostCell);

			// A new table
			XSLFO_Table tab5 = new XSLFO_Table();
			TotalFarmProjectedCostCell.Items.Add(tab5);
			tab5.TableLayout = "fixed";
			tab5.Columns.Add(new XSLFO_TableColumn(60));
			tab5.Columns.Add(new XSLFO_TableColumn(40));
			tab5.SpaceAfterOptimum = "10pt";
			tab5.SpaceBeforeOptimum = "10pt";


			// A new row
			XSLFO_TableRow tr8 = new XSLFO_TableRow();
			tab5.Rows.Add(tr8);

			// A new cell
			XSLFO_TableCell tc14 = new XSLFO_TableCell();
			tr8.Cells.Add(tc14);
			tc14.TextAlign = "right";
			tc14.PaddingRight = "4pt";
			tc14.PaddingTop = "2pt";
			XSLFO_Block b5 = new XSLFO_Block();
			tc14.Blocks.Add(b5);
			b5.Items.Add(new XSLFO_String("Total Farm Projected Cost:"));


			// A new cell
			XSLFO_TableCell tc15 = new XSLFO_TableCell();
			tr8.Cells.Add(tc15);
			tc15.TextAlign = "left";
			tc15.PaddingLeft = "2pt";
			tc15.PaddingTop = "2pt";
			XSLFO_Block b6 = new XSLFO_Block();
			tc15.Blocks.Add(b6);
			b6.fontweight = "bold";
			XSLFO_ValueOf v6 = new XSLFO_ValueOf("Report/TotalFarmProjectedCostString");
			b6.Items.Add(v6);


			// A new row
			XSLFO_TableRow tr9 = new XSLFO_TableRow();
			tab5.Rows.Add(tr9);

			// A new cell
			XSLFO_TableCell tc16 = new XSLFO_TableCell();
			tr9.Cells.Add(tc16);
			tc16.TextAlign = "right";
			tc16.PaddingRight = "4pt";
			tc16.PaddingTop = "2pt";
			XSLFO_Block b7 = new XSLFO_Block();
			tc16.Blocks.Add(b7);
			// The label is assembled from three items: a literal, the short area unit from
			// Report/AcresUnitShort, and a colon. Part of the text is known only from the report
			// XML.
			b7.Items.Add(new XSLFO_String("Total Farm Average cost /"));
			XSLFO_ValueOf v7 = new XSLFO_ValueOf("Report/AcresUnitShort");
			b7.Items.Add(v7);
			b7.Items.Add(new XSLFO_String(":"));

			// A new cell
			XSLFO_TableCell tc17 = new XSLFO_TableCell();
			tr9.Cells.Add(tc17);
			tc17.TextAlign = "left";
			tc17.PaddingLeft = "2pt";
			tc17.PaddingTop = "2pt";
			XSLFO_Block b8 = new XSLFO_Block();
			tc17.Blocks.Add(b8);
			b8.fontweight = "bold";
			XSLFO_ValueOf v8 = new XSLFO_ValueOf("Report/TotalFarmProjectedAvgCostString");
			b8.Items.Add(v8);

			XSLFO_TableRow CostPerAreaRow = new XSLFO_TableRow();
			TotalTable.Rows.Add(CostPerAreaRow);

			// A new cell
			XSLFO_TableCell PerAreaCell = new XSLFO_TableCell();
			CostPerAreaRow.Cells.Add(PerAreaCell);

			// A new table
			XSLFO_Table tab6 = new XSLFO_Table();
			PerAreaCell.Items.Add(tab6);
			tab6.TableLayout = "fixed";
			// Four columns: an empty spacer, the plant group name, acres, and an empty trailing
			// column. The heading, each group row and the total row all begin with an empty cell
			// to skip the spacer.
			tab6.Columns.Add(new XSLFO_TableColumn(10));
			tab6.Columns.Add(new XSLFO_TableColumn(35));
			tab6.Columns.Add(new XSLFO_TableColumn(45));
			tab6.Columns.Add(new XSLFO_TableColumn(20));


			// A new row
			XSLFO_TableRow tr11 = new XSLFO_TableRow();
			tab6.Rows.Add(tr11);
			XSLFO_Block supertrick2 = new XSLFO_Block();

			// A new cell
			XSLFO_TableCell tireCell3 = new XSLFO_TableCell();
			tireCell3.Blocks.Add(supertrick2);
			tr11.Cells.Add(tireCell3);


			XSLFO_Block supertrick3 = new XSLFO_Block();

			// A new cell
			XSLFO_TableCell tireCell4 = new XSLFO_TableCell();
			tireCell4.Blocks.Add(supertrick3);
			tr11.Cells.Add(tireCell4);

			// A new cell
			XSLFO_TableCell tire3Cell5 = new XSLFO_TableCell();
			tr11.Cells.Add(tire3Cell5);
			tire3Cell5.TextAlign = "center";

			// The heading is the area unit name from Report/AcresUnit followed by " Summary". It
			// sits in the third cell of the row, above the per-group acres figures.
			XSLFO_Block supertrick = new XSLFO_Block();

			tire3Cell5.Blocks.Add(supertrick);
			supertrick.fontweight = "bold";
			supertrick.Items.Add(new XSLFO_ValueOf("Report/AcresUnit"));
			supertrick.Items.Add(new XSLFO_String(" Summary"));


			XSLFO_Block supertrick4 = new XSLFO_Block();

			// A new cell
			XSLFO_TableCell tireCell6 = new XSLFO_TableCell();
			tireCell6.Blocks.Add(supertrick4);

			tr11.Cells.Add(tireCell6);

			// One row per Report/AcreTotals/AcresTotal. Each shows its plant group name bold and
			// right-aligned, and its total acres in a bordered, centred cell.
			XSLFO_ForEach tal2 = new XSLFO_ForEach();
			tab6.Rows.Add(tal2);
			tal2.Select = "Report/AcreTotals/AcresTotal";

			XSLFO_TableRow Acresr2 = new XSLFO_TableRow();
			tal2.Items.Add(Acresr2);


			// A new cell
			XSLFO_TableCell FenceCell2 = new XSLFO_TableCell();

			XSLFO_Block supertrick5 = new XSLFO_Block();
			FenceCell2.Blocks.Add(supertrick5);

			Acresr2.Cells.Add(FenceCell2);


			// A new cell
			XSLFO_TableCell PlantGroupCell2 = new XSLFO_TableCell();
			Acresr2.Cells.Add(PlantGroupCell2);
			PlantGroupCell2.TextAlign = "right";
			PlantGroupCell2.PaddingRight = "6pt";
			XSLFO_Block AcresPlantGroup2 = new XSLFO_Block();
			PlantGroupCell2.Blocks.Add(AcresPlantGroup2);
			AcresPlantGroup2.fontweight = "bold";
			XSLFO_ValueOf pgValue2 = new XSLFO_ValueOf(".//PlantGroupDescription");
			AcresPlantGroup2.Items.Add(pgValue2);


			// A new cell
			XSLFO_TableCell PlantGroupTotalAcvrsCell2 = new XSLFO_TableCell();
			Acresr2.Cells.Add(PlantGroupTotalAcvrsCell2);

			PlantGroupTotalAcvrsCell2.BorderStyle = "solid";
			PlantGroupTotalAcvrsCell2.BorderWidth = "1pt";
			PlantGroupTotalAcvrsCell2.PaddingTop = "2pt";
			PlantGroupTotalAcvrsCell2.TextAlign = "center";
			XSLFO_Block pgTotal = new XSLFO_Block();
			PlantGroupTotalAcvrsCell2.Blocks.Add(pgTotal);
			XSLFO_ValueOf pgValue88 = new XSLFO_ValueOf(".//PlantGroupTotalAcres");
			pgTotal.Items.Add(pgValue88);



			// Closing row: "Total:" under the group names with a black top rule, and
			// Report/TotalAcresString under the acres column. Cells take their column from the
			// order they are added to HeaderRow, not from when they are filled.
			// PlantGroupTotalAcvrsCell7 is added before FenceCell8, so the total lands in the
			// third column even though its block is attached afterwards.
			XSLFO_TableRow HeaderRow = new XSLFO_TableRow();
			tab6.Rows.Add(HeaderRow);
			// A new cell
			XSLFO_TableCell FenceCell7 = new XSLFO_TableCell();
			XSLFO_Block supertrick6 = new XSLFO_Block();
			FenceCell7.Blocks.Add(supertrick6);

			HeaderRow.Cells.Add(FenceCell7);


			// A new cell
			XSLFO_TableCell PlantGroupCell7 = new XSLFO_TableCell();
			HeaderRow.Cells.Add(PlantGroupCell7);
			PlantGroupCell7.BorderTopColor = "black";
			PlantGroupCell7.BorderTopStyle = "solid";
			PlantGroupCell7.BorderTopWidth = "1pt";
			PlantGroupCell7.TextAlign = "right";
			PlantGroupCell7.PaddingRight = "3pt";
			PlantGroupCell7.PaddingTop = "2pt";
			XSLFO_Block AcresPlantGroup7 = new XSLFO_Block();
			PlantGroupCell7.Blocks.Add(AcresPlantGroup7);
			AcresPlantGroup7.fontweight = "bold";
			XSLFO_String vvv = new XSLFO_String("Total:");
			AcresPlantGroup7.Items.Add(vvv);


			// A new cell
			XSLFO_TableCell PlantGroupTotalAcvrsCell7 = new XSLFO_TableCell();
			HeaderRow.Cells.Add(PlantGroupTotalAcvrsCell7);

			PlantGroupTotalAcvrsCell7.TextAlign = "center";
			PlantGroupTotalAcvrsCell7.PaddingTop = "2pt";

			XSLFO_TableCell FenceCell8 = new XSLFO_TableCell();
			XSLFO_Block supertrick7 = new XSLFO_Block();
			FenceCell8.Blocks.Add(supertrick7);
			HeaderRow.Cells.Add(FenceCell8);

			XSLFO_Block pgTotal7 = new XSLFO_Block();
			PlantGroupTotalAcvrsCell7.Blocks.Add(pgTotal7);
			pgTotal7.fontweight = "bold";
			XSLFO_ValueOf valueOf1a7 = new XSLFO_ValueOf();
			pgTotal7.Items.Add(valueOf1a7);
			// The Report/ path is fixed, so this cell always shows the single farm-wide acres
			// total rather than a per-group value.
			valueOf1a7.Tag = "Report/TotalAcresString";


			XSLFO_TableCell SummaryCell = new XSLFO_TableCell();
			tr5.Cells.Add(SummaryCell);

			SummaryCell.PaddingTop = "6pt";

			// Right-hand per-crop table, with columns of 50 for the crop group, 25 for acres, 25
			// for cost per area and 40 for cost per crop.
			XSLFO_Table AcreSummary = new XSLFO_Table();
			SummaryCell.Items.Add(AcreSummary);
			AcreSummary.TableLayout = "fixed";
			AcreSummary.Columns.Add(new XSLFO_TableColumn(50));
			AcreSummary.Columns.Add(new XSLFO_TableColumn(25));
			AcreSummary.Columns.Add(new XSLFO_TableColumn(25));
			AcreSummary.Columns.Add(new XSLFO_TableColumn(40));


			XSLFO_TableRow AcreTotalHeaderRow = new XSLFO_TableRow();
			AcreSummary.Rows.Add(AcreTotalHeaderRow);
			// The header's first cell is empty because the first column holds crop group names.
			// The other three captions are the area unit from Report/AcresUnit, "Cost/" with the
			// short unit, and "Cost/Crop".
			XSLFO_TableCell FenceCellHead = new XSLFO_TableCell();
			XSLFO_Block fence1 = new XSLFO_Block();
			FenceCellHead.Blocks.Add(fence1);

			AcreTotalHeaderRow.Cells.Add(FenceCellHead);
			XSLFO_TableCell PlantGroupNameCell = new XSLFO_TableCell();
			AcreTotalHeaderRow.Cells.Add(PlantGroupNameCell);
			PlantGroupNameCell.PaddingBottom = "2pt";
			PlantGroupNameCell.TextAlign = "center";
			XSLFO_Block PlantGroupsNameBlock = new XSLFO_Block();
			PlantGroupNameCell.Blocks.Add(PlantGroupsNameBlock);
			PlantGroupsNameBlock.fontweight = "bold";
			PlantGroupsNameBlock.Items.Add(new XSLFO_ValueOf("Report/AcresUnit"));

			XSLFO_TableCell CostPerAcreNameCell = new XSLFO_TableCell();
			AcreTotalHeaderRow.Cells.Add(CostPerAcreNameCell);
			CostPerAcreNameCell.PaddingBottom = "2pt";

			XSLFO_Block CostYieldBlock = new XSLFO_Block();
			CostPerAcreNameCell.Blocks.Add(CostYieldBlock);
			CostYieldBlock.fontweight = "bold";
			CostYieldBlock.Items.Add(new XSLFO_String("Cost/"));
			CostYieldBlock.Items.Add(new XSLFO_ValueOf("Report/AcresUnitShort"));

			XSLFO_TableCell CostPerProductNameCell = new XSLFO_TableCell();
			AcreTotalHeaderRow.Cells.Add(CostPerProductNameCell);
			CostPerProductNameCell.PaddingBottom = "2pt";
			XSLFO_Block CostCropBlock = new XSLFO_Block();
			CostPerProductNameCell.Blocks.Add(CostCropBlock);
			CostCropBlock.fontweight = "bold";
			XSLFO_String vvStringYield = new XSLFO_String("Cost/Crop");
			CostCropBlock.Items.Add(vvStringYield);


			// One row per Report/CropTotals/CropTotal. The three value cells are boxed with 1pt
			// borders, while the group name to their left is not.
			XSLFO_ForEach tal3 = new XSLFO_ForEach();
			AcreSummary.Rows.Add(tal3);
			tal3.Select = "Report/CropTotals/CropTotal";

			XSLFO_TableRow Acresr3 = new XSLFO_TableRow();
			tal3.Items.Add(Acresr3);

			// A new cell
			XSLFO_TableCell PlantGroupDescriptionCell = new XSLFO_TableCell();
			Acresr3.Cells.Add(PlantGroupDescriptionCell);
			PlantGroupDescriptionCell.TextAlign = "right";
			PlantGroupDescriptionCell.PaddingRight = "4pt";
			PlantGroupDescriptionCell.PaddingTop = "2pt";
			PlantGroupDescriptionCell.PaddingBottom = "2pt";
			XSLFO_Block AcrestoCbl = new XSLFO_Block();
			PlantGroupDescriptionCell.Blocks.Add(AcrestoCbl);
			XSLFO_ValueOf valueOf1 = new XSLFO_ValueOf(".//CropGroup");
			AcrestoCbl.Items.Add(valueOf1);

			// A new cell
			XSLFO_TableCell TotalAcvrNameCell = new XSLFO_TableCell();
			Acresr3.Cells.Add(TotalAcvrNameCell);

			TotalAcvrNameCell.BorderStyle = "solid";
			TotalAcvrNameCell.BorderWidth = "1pt";
			TotalAcvrNameCell.PaddingTop = "2pt";
			TotalAcvrNameCell.PaddingBottom = "2pt";
			TotalAcvrNameCell.TextAlign = "center";
			XSLFO_Block slah3 = new XSLFO_Block();
			TotalAcvrNameCell.Blocks.Add(slah3);
			XSLFO_ValueOf valueOf2 = new XSLFO_ValueOf(".//TotalAcresString");
			slah3.Items.Add(valueOf2);

			// A new cell
			XSLFO_TableCell CostPerAcrNameCell = new XSLFO_TableCell();
			Acresr3.Cells.Add(CostPerAcrNameCell);
			CostPerAcrNameCell.BorderStyle = "solid";
			CostPerAcrNameCell.BorderWidth = "1pt";
			CostPerAcrNameCell.PaddingTop = "2pt";
			CostPerAcrNameCell.PaddingBottom = "2pt";
			CostPerAcrNameCell.PaddingLeft = "2pt";
			XSLFO_Block somblock6 = new XSLFO_Block();
			CostPerAcrNameCell.Blocks.Add(somblock6);
			XSLFO_ValueOf value = new XSLFO_ValueOf(".//CostPerAcre");
			somblock6.Items.Add(value);

			// A new cell
			XSLFO_TableCell CostPerYieldNameCell = new XSLFO_TableCell();
			Acresr3.Cells.Add(CostPerYieldNameCell);
			CostPerYieldNameCell.BorderStyle = "solid";
			CostPerYieldNameCell.BorderWidth = "1pt";
			CostPerYieldNameCell.PaddingTop = "2pt";
			CostPerYieldNameCell.PaddingBottom = "2pt";
			CostPerYieldNameCell.PaddingLeft = "2pt";
			XSLFO_Block somblock7 = new XSLFO_Block();
			CostPerYieldNameCell.Blocks.Add(somblock7);
			XSLFO_ValueOf value1 = new XSLFO_ValueOf(".//TotalCostString");
			somblock7.Items.Add(value1);

			// The totals row repeats the farm-wide figures in bold under the matching columns:
			// total acres, average cost per area, and projected total cost. These are the same two
			// cost values shown in the left cell.
			XSLFO_TableRow AcresrTtoal = new XSLFO_TableRow();
			AcreSummary.Rows.Add(AcresrTtoal);
			// A new cell
			XSLFO_TableCell FenceCello = new XSLFO_TableCell();
			XSLFO_Block somblockr = new XSLFO_Block();
			FenceCello.Blocks.Add(somblockr);
			AcresrTtoal.Cells.Add(FenceCello);

			// A new cell
			XSLFO_TableCell PlantGroupTotalAcvrsCella = new XSLFO_TableCell();
			PlantGroupTotalAcvrsCella.TextAlign = "center";
			PlantGroupTotalAcvrsCella.PaddingTop = "4pt";
			PlantGroupTotalAcvrsCella.PaddingBottom = "2pt";
			XSLFO_Block somblock8 = new XSLFO_Block();
			PlantGroupTotalAcvrsCella.Blocks.Add(somblock8);
			somblock8.fontweight = "bold";
			XSLFO_ValueOf value2 = new XSLFO_ValueOf("Report/TotalAcresString");
			somblock8.Items.Add(value2);
			AcresrTtoal.Cells.Add(PlantGroupTotalAcvrsCella);

			// A new cell
			XSLFO_TableCell CostPerAcrNameCella = new XSLFO_TableCell();
			CostPerAcrNameCella.PaddingTop = "4pt";
			CostPerAcrNameCella.PaddingBottom = "2pt";
			CostPerAcrNameCella.PaddingLeft = "2pt";
			XSLFO_Block somblock9 = new XSLFO_Block();
			CostPerAcrNameCella.Blocks.Add(somblock9);
			somblock9.fontweight = "bold";
			XSLFO_ValueOf value3 = new XSLFO_ValueOf("Report/TotalFarmProjectedAvgCostString");
			somblock9.Items.Add(value3);
			AcresrTtoal.Cells.Add(CostPerAcrNameCella);

			// A new cell
			XSLFO_TableCell CostPerYieldNameCella = new XSLFO_TableCell();
			CostPerYieldNameCella.PaddingTop = "4pt";
			CostPerYieldNameCella.PaddingBottom = "2pt";
			CostPerYieldNameCella.PaddingLeft = "2pt";
			XSLFO_Block somblock10 = new XSLFO_Block();
			CostPerYieldNameCella.Blocks.Add(somblock10);
			somblock10.fontweight = "bold";
			XSLFO_ValueOf value4 = new XSLFO_ValueOf("Report/TotalFarmProjectedCostString");
			somblock10.Items.Add(value4);
			AcresrTtoal.Cells.Add(CostPerYieldNameCella);

		}

		/// <summary>
		/// Adds the report's title band as the first body item. It has a 60-wide logo cell and a
		/// 190-wide cell holding the plan title and farm name, 250 in all, the same width as the
		/// section tables. Unlike the other methods, it assembles the whole table first and
		/// attaches it to ReportBody as its last step.
		/// </summary>
		private void AddReportHeader(XSLFO_StyleSheet stylesheet1)
		{
			XSLFO_Table HeaderTable = new XSLFO_Table();

			HeaderTable.SpaceAfterOptimum = "15pt";
			HeaderTable.TableLayout = "fixed";
			HeaderTable.Columns.Add(new XSLFO_TableColumn(60));
			HeaderTable.Columns.Add(new XSLFO_TableColumn(190));

			// A new row
			XSLFO_TableRow HeaderRow = new XSLFO_TableRow();

			// A new cell
			XSLFO_TableCell SquirrelLogoCell = new XSLFO_TableCell();
			SquirrelLogoCell.DisplayAlign = "center";

			XSLFO_Block SquirrelLogoBlockNode = new XSLFO_Block();
			SquirrelLogoBlockNode.textalign = "center";

			// The braces make the source an attribute value template, so the logo file is taken
			// for each report from Report/ReportHeader/ConsultantLogo when the stylesheet is
			// applied. A 24mm content height inside a 25mm area, with auto width and uniform
			// scaling, keeps the image's aspect ratio while capping its height.
			XSLFO_ExternalGraphic SquirrelLogoExternalGraphic = new XSLFO_ExternalGraphic("{Report/ReportHeader/ConsultantLogo}");
			SquirrelLogoExternalGraphic.Height = "25mm";
			SquirrelLogoExternalGraphic.ContentHeight = "24mm";
			SquirrelLogoExternalGraphic.ContentWidth = "auto";
			SquirrelLogoExternalGraphic.Scaling = "uniform";
			SquirrelLogoBlockNode.Items.Add(SquirrelLogoExternalGraphic);
			SquirrelLogoCell.Blocks.Add(SquirrelLogoBlockNode);
			HeaderRow.Cells.Add(SquirrelLogoCell);

			// A new cell
			XSLFO_TableCell FooterInnerTableCell = new XSLFO_TableCell();

			// A new table
			XSLFO_Table innertableCostRows1 = new XSLFO_Table();
			// The inner table's thick bottom border draws a rule under the title and farm name.
			// Its columns, 120 + 70 = 190, fill the right-hand header column.
			innertableCostRows1.TableLayout = "fixed";
			innertableCostRows1.borderbottomcolor = "black";
			innertableCostRows1.borderbottomstyle = "solid";
			innertableCostRows1.borderbottomwidth = "thick";
			innertableCostRows1.Columns.Add(new XSLFO_TableColumn(120));
			innertableCostRows1.Columns.Add(new XSLFO_TableColumn(70));

			// A new row
			XSLFO_TableRow tr3 = new XSLFO_TableRow();
			XSLFO_TableCell tireCell1 = new XSLFO_TableCell();
			XSLFO_Block block1 = new XSLFO_Block();

			block1.fontsize = "14pt";
			block1.fontfamily = "sans-serif";
			block1.fontweight = "bold";
			// Both text blocks use a 40pt line height and 40pt top padding, so they share the same
			// vertical spacing beside the logo. The title is 14pt and the farm name 18pt.
			block1.lineheight = "40pt";
			block1.textalign = "center";
			block1.paddingbottom = "1pt";
			block1.paddingtop = "40pt";
			tireCell1.Blocks.Add(block1);
			XSLFO_ValueOf valueOf1 = new XSLFO_ValueOf();
			block1.Items.Add(valueOf1);
			// The title path starts with .//, so it finds a FertilityPlanTitle element anywhere in
			// the report XML. The farm name uses the fixed path Report/ReportHeader/FarmName.
			valueOf1.Tag = ".//FertilityPlanTitle";
			XSLFO_TableCell FooterCell2 = new XSLFO_TableCell();
			XSLFO_Block FooterBlock2 = new XSLFO_Block();
			FooterBlock2.fontsize = "18pt";
			FooterBlock2.fontfamily = "sans-serif";
			FooterBlock2.fontweight = "bold";
			FooterBlock2.lineheight = "40pt";
			FooterBlock2.textalign = "center";
			FooterBlock2.paddingbottom = "1pt";
			FooterBlock2.paddingtop = "40pt";
			FooterBlock2.Items.Add(new XSLFO_ValueOf("Report/ReportHeader/FarmName"));
			FooterCell2.Blocks.Add(FooterBlock2);
			tr3.Cells.Add(tireCell1);
			tr3.Cells.Add(FooterCell2);
			innertableCostRows1.Rows.Add(tr3);
			FooterInnerTableCell.Items.Add(innertableCostRows1);

			HeaderRow.Cells.Add(FooterInnerTableCell);
			HeaderTable.Rows.Add(HeaderRow);
			stylesheet1.ReportBody.Items.Add(HeaderTable);
		}

		/// <summary>
		/// Builds a three-part footer and places it in the stylesheet's PageFooter rather than
		/// ReportBody. It shows the date on the left, "Page X of Y" in the centre, and two
		/// consultant info lines on the right, with a thick top rule separating it from the body.
		/// </summary>
		private void AddPageFooter(XSLFO_StyleSheet stylesheet1)
		{
			XSLFO_Table FooterTable = new XSLFO_Table();
			FooterTable.TableLayout = "fixed";
			FooterTable.bordertopcolor = "black";
			FooterTable.bordertopstyle = "solid";
			FooterTable.bordertopwidth = "thick";
			// Three columns of 84, 85 and 84; the wider centre column holds the page count.
			FooterTable.Columns.Add(new XSLFO_TableColumn(84));
			FooterTable.Columns.Add(new XSLFO_TableColumn(85));
			FooterTable.Columns.Add(new XSLFO_TableColumn(84));

			// A new row
			XSLFO_TableRow FooterRow = new XSLFO_TableRow();

			// A new cell
			XSLFO_TableCell FooterLeftCell = new XSLFO_TableCell();
			FooterLeftCell.TextAlign = "left";
			XSLFO_Block FooterLeftBlock = new XSLFO_Block();
			FooterLeftBlock.paddingtop = "1pt";
			FooterLeftBlock.Items.Add(new XSLFO_ValueOf("Report/ReportHeader/Date"));
			FooterLeftCell.Blocks.Add(FooterLeftBlock);
			FooterRow.Cells.Add(FooterLeftCell);

			// A new cell
			XSLFO_TableCell FooterCenterCell = new XSLFO_TableCell();
			FooterRow.Cells.Add(FooterCenterCell);
			FooterCenterCell.TextAlign = "center";
			XSLFO_Block FooterCenterBlock = new XSLFO_Block();
			FooterCenterCell.Blocks.Add(FooterCenterBlock);
			FooterCenterBlock.paddingtop = "1pt";
			FooterCenterBlock.Items.Add(new XSLFO_String("Page "));
			// The page number and total pages are filled in when the document is laid out, giving
			// for example "Page 2 of 5".
			FooterCenterBlock.Items.Add(new XSLFO_PageNumber());
			FooterCenterBlock.Items.Add(new XSLFO_String(" of "));
			FooterCenterBlock.Items.Add(new XSLFO_TotalPages());

			// A new cell
			XSLFO_TableCell FooterRight = new XSLFO_TableCell();
			FooterRow.Cells.Add(FooterRight);

			// The right cell nests a one-column table of the same 84 width, so the two consultant
			// info lines stack, each right-aligned.
			XSLFO_Table FooterContanctTable = new XSLFO_Table();
			FooterRight.Items.Add(FooterContanctTable);
			FooterContanctTable.Columns.Add(new XSLFO_TableColumn(84));
			FooterContanctTable.TableLayout = "fixed";

			// A new row
			XSLFO_TableRow LegalDescripLine1Row = new XSLFO_TableRow();
			FooterContanctTable.Rows.Add(LegalDescripLine1Row);

			// A new cell
			XSLFO_TableCell IntroDataCell1 = new XSLFO_TableCell();
			IntroDataCell1.TextAlign = "right";
			XSLFO_Block FooterRightBlock = new XSLFO_Block();
			FooterRightBlock.paddingtop = "1pt";
			IntroDataCell1.Blocks.Add(FooterRightBlock);
			FooterRightBlock.Items.Add(new XSLFO_ValueOf("Report/ReportHeader/ConsultantInfoLine1"));
			LegalDescripLine1Row.Cells.Add(IntroDataCell1);

			// A new row
			XSLFO_TableRow LegalDescripLine2Row = new XSLFO_TableRow();
			FooterContanctTable.Rows.Add(LegalDescripLine2Row);

			// A new cell
			XSLFO_TableCell LegalDescripLine2Cell = new XSLFO_TableCell();
			LegalDescripLine2Cell.TextAlign = "right";
			XSLFO_Block FooterRightBlock2 = new XSLFO_Block();
			FooterRightBlock2.Items.Add(new XSLFO_ValueOf("Report/ReportHeader/ConsultantInfoLine2"));
			LegalDescripLine2Cell.Blocks.Add(FooterRightBlock2);
			LegalDescripLine2Row.Cells.Add(LegalDescripLine2Cell);

			// The row is attached only after all three cells are built. The table then goes into
			// PageFooter as the final step.
			FooterTable.Rows.Add(FooterRow);

			stylesheet1.PageFooter.Items.Add(FooterTable);

		}

		/// <summary>
		/// Returns a table cell that shows the value at the XPath in Tag, inside a centred block
		/// that wraps long text. It is used for every simple data cell in the field rows; callers
		/// add padding, borders and keep settings but no content. Because the centring is set on
		/// the inner block, the text stays centred even when a caller sets TextAlign on the
		/// returned cell.
		/// </summary>
		private XSLFO_TableCell ValueOfCell(string Tag)
		{

			XSLFO_TableCell cellValue = new XSLFO_TableCell();
			// Wrapping is set on both the cell and its block.
			cellValue.WrapOption = "wrap";
			XSLFO_Block bloc12 = new XSLFO_Block();
			cellValue.Blocks.Add(bloc12);
			XSLFO_ValueOf valueOf3 = new XSLFO_ValueOf();
			bloc12.Items.Add(valueOf3);
			bloc12.textalign = "center";
			bloc12.wrapoption = "wrap";

			valueOf3.Tag = Tag;
			return cellValue;
		}

	}
}
