/*
 * Builds an XSL-FO stylesheet that lays out a soil test report and writes it to a file. SaveAs
 * adds the page footer, the report header and the comment once. It then builds one for-each over
 * Report/Fields/FieldSoilTestResult whose items, in order, are a page break for every field after
 * the first, the field header table, one results table per column Line, and the Soil History graph
 * section. Each generator method appends to the stylesheet, table or loop it is given, so the
 * order of the calls in SaveAs is the order in which the parts appear. The header loop, the column
 * loop and the data-row loop apply the same filter, so each row has as many cells as its table has
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.Reports
{
    public class SoilTestReportStyleSheet
    {
        /// <summary>
        /// Column names that hold no test result, matched without regard to case. AddSoilTestRows
        /// leaves these out of the test that hides an area row when all of its results are empty.
        /// </summary>
        private static readonly HashSet<string> NonNutrientColumns = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "SampleDepth", "Sampling_Date", "Texture", "Texture2", "CMPTDate", "space"
        };

        /// <summary>
        /// ReportColumns decides the result tables, their columns and their headings. The comment
        /// shown in the report is read at transform time from Report/ReportComment in the data.
        /// </summary>
        public void SaveAs(string FileName, List<SoilTestReportColumn> ReportColumns, string ReportComment)
        {
            var stylesheet = new XSLFO_StyleSheet();

            // Set the layout master properties
            stylesheet.Portrait = true;
            stylesheet.LayoutMaster.MarginBottom = "0.5cm";
            // The 1.2cm bottom margin of the body region leaves room for the 0.8cm after-region
            // that holds the page footer, so body content does not run into the footer.
            stylesheet.LayoutMaster.RegionBodyMarginBottom = "1.2cm";
            stylesheet.LayoutMaster.RegionAfterExtent = "0.8cm";

            // Add the page footer
            GeneratePageFooter(stylesheet);

            // Add the report header
            GenerateReportHeader(stylesheet);

            // Add the report comment
            GenerateReportComment(stylesheet);

            // Open a for-each element that will select fields from the data file
            XSLFO_ForEach forEachField = new XSLFO_ForEach
            {
                Select = "Report/Fields/FieldSoilTestResult"
            };

            // Add a page break on all but the first field
            var pageBreakTable = new XSLFO_Table();
            // This one-column table has a single empty row and carries only break-before="page".
            pageBreakTable.Columns.Add(new XSLFO_TableColumn(253));
            pageBreakTable.BreakBefore = "page";
            pageBreakTable.Rows.Add(new XSLFO_TableRow());
            // The test is written pre-escaped as "&gt;", so it reads as "position() > 1" once the
            // stylesheet is written; only the second and later fields start on a new page.
            var pageBreakWrapper = new XSLFO_If
            {
                Test = "position() &gt; 1"
            };
            pageBreakWrapper.Items.Add(pageBreakTable);
            forEachField.Items.Add(pageBreakWrapper);

            // Add the field header
            XSLFO_Table FieldTable = new XSLFO_Table();
            // The field header table is one full-width column. GenerateFieldHeader adds its
            // heading row and its name/date row to it.
            FieldTable.SpaceAfterOptimum = "5pt";
            FieldTable.Columns.Add(new XSLFO_TableColumn(253));
            GenerateFieldHeader(FieldTable);

            // Add the field header table
            forEachField.Items.Add(FieldTable);

            // Add each table
            GenerateFieldTables(ReportColumns, forEachField);

            // Add the graph table
            GenerateGraphTable(forEachField);

            // Add the for-each element to the report body
            stylesheet.ReportBody.Items.Add(forEachField);

            // Save
            stylesheet.SaveAs(FileName, XSLFO_PageSize.Letter);
        }

        #region Generation Methods

        /// <summary>
        /// Splits the footer into two 125-wide columns. The left cell shows "Page N/M" built from
        /// the page-number and total-pages elements, and the right cell shows ConsultantInfoLine1
        /// from the report header in the data. Both cells use display-align after, so their text
        /// sits at the bottom of the footer region.
        /// </summary>
        static void GeneratePageFooter(XSLFO_StyleSheet stylesheet)
        {
            // Create the footer table
            var footerTable = new XSLFO_Table();
            footerTable.TableLayout = "fixed";
            footerTable.FontSize = "10pt";
            footerTable.Columns.Add(new XSLFO_TableColumn(125));
            footerTable.Columns.Add(new XSLFO_TableColumn(125));

            // Create an empty table row
            var footerRow = new XSLFO_TableRow();
            footerTable.Rows.Add(footerRow);

            // Create the page number cell
            var cell = new XSLFO_TableCell
            {
                TextAlign = "left",
                DisplayAlign = "after"
            };
            var block = new XSLFO_Block();
            block.Items.Add(new XSLFO_String("Page "));
            block.Items.Add(new XSLFO_PageNumber());
            block.Items.Add(new XSLFO_String("/"));
            block.Items.Add(new XSLFO_TotalPages());
            cell.Blocks.Add(block);
            footerRow.Cells.Add(cell);

            // Create a second cell
            cell = new XSLFO_TableCell
            {
                TextAlign = "right",
                DisplayAlign = "after"
            };
            block = new XSLFO_Block();
            block.Items.Add(new XSLFO_ValueOf("Report/ReportHeader/ConsultantInfoLine1"));
            cell.Blocks.Add(block);
            footerRow.Cells.Add(cell);

            // Add the table
            stylesheet.PageFooter.Items.Add(footerTable);
        }

        /// <summary>
        /// Adds a two-column table (200 and 50) to the body ahead of the field loop, so it appears
        /// only once. The title and the farm name stack in the left cell and the consultant logo
        /// sits in the right cell.
        /// </summary>
        static void GenerateReportHeader(XSLFO_StyleSheet stylesheet)
        {
            XSLFO_Table headerTable = new XSLFO_Table
            {
                TableLayout = "fixed",
                SpaceAfterOptimum = "6pt"
            };

            headerTable.Columns.Add(new XSLFO_TableColumn(200));
            headerTable.Columns.Add(new XSLFO_TableColumn(50));

            XSLFO_TableRow titleRow = new XSLFO_TableRow();

            // Add the "Soil Test Report" block
            XSLFO_TableCell titleCell = new XSLFO_TableCell
            {
                DisplayAlign = "before"
            };
            XSLFO_Block titleBlock = new XSLFO_Block
            {
                textalign = "left",
                fontweight = "bold",
                fontsize = "20px"
            };
            titleBlock.Items.Add(new XSLFO_String("Soil Test Report"));
            titleCell.Blocks.Add(titleBlock);

            // Add the farm name block
            XSLFO_Block farmNameBlock = new XSLFO_Block
            {
                textalign = "left",
                paddingtop = "2pt",
                fontsize = "10px"
            };
            farmNameBlock.Items.Add(new XSLFO_ValueOf("Report/ReportHeader/FarmName"));
            titleCell.Blocks.Add(farmNameBlock);
            titleRow.Cells.Add(titleCell);

            // Add the consultant logo
            XSLFO_TableCell consultantLogoCell = new XSLFO_TableCell
            {
                DisplayAlign = "center"
            };
            XSLFO_Block logoBlock = new XSLFO_Block();
            logoBlock.textalign = "right";

            // The braces make the source an attribute value template, so the image path is read
            // from the data's ConsultantLogo at transform time. Uniform scaling fixes the height
            // at 15mm and keeps the image's aspect ratio.
            XSLFO_ExternalGraphic logo = new XSLFO_ExternalGraphic("{Report/ReportHeader/ConsultantLogo}")
            {
                Height = "15mm",
                ContentHeight = "15mm",
                ContentWidth = "auto",
                Scaling = "uniform"
            };

            logoBlock.Items.Add(logo);
            consultantLogoCell.Blocks.Add(logoBlock);
            titleRow.Cells.Add(consultantLogoCell);

            headerTable.Rows.Add(titleRow);

            // Add the table 
            stylesheet.ReportBody.Items.Add(headerTable);
        }

        /// <summary>
        /// Places the comment in a 251-wide column after a 2-wide spacer column, which insets the
        /// text slightly from the left edge.
        /// </summary>
        static void GenerateReportComment(XSLFO_StyleSheet stylesheet)
        {
            // Create the table
            XSLFO_Table placeholder = new XSLFO_Table();
            placeholder.Columns.Add(new XSLFO_TableColumn(2));
            placeholder.Columns.Add(new XSLFO_TableColumn(251));

            //Create the row
            XSLFO_TableRow row = new XSLFO_TableRow();

            XSLFO_TableCell consultantAddressPlaceholderCell = new XSLFO_TableCell();
            // The spacer cell still gets an empty block, because an XSL-FO table cell must contain
            // at least one block.
            consultantAddressPlaceholderCell.Blocks.Add(new XSLFO_Block());
            row.Cells.Add(consultantAddressPlaceholderCell);

            // Create the comment cell
            XSLFO_TableCell commentParagraphCell = new XSLFO_TableCell();
            commentParagraphCell.FontSize = "8pt";
            commentParagraphCell.TextAlign = "left";
            XSLFO_Block commentBlock = new XSLFO_Block();
            commentBlock.paddingtop = "1pt";
            commentBlock.paddingbottom = "4pt";
            commentBlock.Items.Add(new XSLFO_ValueOf("Report/ReportComment"));
            commentParagraphCell.Blocks.Add(commentBlock);
            row.Cells.Add(commentParagraphCell);

            placeholder.Rows.Add(row);

            //Add the table
            stylesheet.ReportBody.Items.Add(placeholder);

        }

        /// <summary>
        /// Adds two rows to FieldTable. The first is the orange FIELD SUMMARY heading with a rule
        /// under it. The second holds a nested 170/83 table with the field name on the left and the
        /// latest soil test date on the right. Both rows keep with the next row, so the heading is
        /// not left alone at the end of a page.
        /// </summary>
        static void GenerateFieldHeader(XSLFO_Table FieldTable)
        {
            // Add the "Field Reports" text
            XSLFO_TableRow fieldSummaryHeadingRow = new XSLFO_TableRow();
            fieldSummaryHeadingRow.KeepWithNext = "always";
            XSLFO_TableCell fieldSummaryHeadingCell = new XSLFO_TableCell();
            fieldSummaryHeadingCell.PaddingBottom = "1mm";
            fieldSummaryHeadingCell.BorderBottomStyle = "solid";
            fieldSummaryHeadingCell.BorderBottomWidth = "1pt";
            fieldSummaryHeadingCell.BorderBottomColor = "#EA5725";
            XSLFO_Block block = new XSLFO_Block();
            block.fontsize = "13pt";
            block.fontfamily = "Helvetica";
            block.fontweight = "bold";
            block.color = "#EA5725";
            block.textalign = "left";
            block.Items.Add(new XSLFO_String("FIELD SUMMARY"));
            fieldSummaryHeadingCell.Blocks.Add(block);
            fieldSummaryHeadingRow.Cells.Add(fieldSummaryHeadingCell);
            FieldTable.Rows.Add(fieldSummaryHeadingRow);

            // Add the details
            XSLFO_TableRow fieldInformationRow = new XSLFO_TableRow();
            fieldInformationRow.KeepWithNext = "always";

            XSLFO_TableCell fieldInformationCell = new XSLFO_TableCell();
            XSLFO_Table fieldHeaderTable = new XSLFO_Table();
            fieldHeaderTable.TableLayout = "fixed";
            fieldHeaderTable.Columns.Add(new XSLFO_TableColumn(170));
            fieldHeaderTable.Columns.Add(new XSLFO_TableColumn(83));

            XSLFO_TableRow tableRow = new XSLFO_TableRow();

            // Add the field name cell
            XSLFO_TableCell fieldNameCell = new XSLFO_TableCell();
            XSLFO_Block fieldNameBlock = new XSLFO_Block();
            fieldNameBlock.paddingbottom = "2mm";
            fieldNameBlock.paddingtop = "2pt";
            fieldNameBlock.fontsize = "10pt";
            fieldNameBlock.textalign = "left";
            XSLFO_Inline inline = new XSLFO_Inline();
            inline.FontWeight = "bold";
            inline.Items.Add(new XSLFO_String("Field Name: "));
            fieldNameBlock.Items.Add(inline);
            // Relative paths such as .//FieldName are evaluated against the current
            // FieldSoilTestResult node of the enclosing for-each.
            fieldNameBlock.Items.Add(new XSLFO_ValueOf(".//FieldName"));
            fieldNameCell.Blocks.Add(fieldNameBlock);
            tableRow.Cells.Add(fieldNameCell);

            // Add the report date cell
            XSLFO_TableCell reportDateCell = new XSLFO_TableCell();
            XSLFO_Block reportSummaryBlock = new XSLFO_Block();
            reportSummaryBlock.paddingbottom = "2mm";
            reportSummaryBlock.paddingtop = "2pt";
            reportSummaryBlock.fontsize = "10pt";
            reportSummaryBlock.textalign = "right";
            XSLFO_Inline inline1 = new XSLFO_Inline();
            inline1.FontWeight = "bold";
            inline1.Items.Add(new XSLFO_String("Report Date: "));
            reportSummaryBlock.Items.Add(inline1);
            reportSummaryBlock.Items.Add(new XSLFO_ValueOf(".//MostRecentSoilTestDate"));
            reportDateCell.Blocks.Add(reportSummaryBlock);
            tableRow.Cells.Add(reportDateCell);

            fieldHeaderTable.Rows.Add(tableRow);
            fieldInformationCell.Items.Add(fieldHeaderTable);
            fieldInformationRow.Cells.Add(fieldInformationCell);
            FieldTable.Rows.Add(fieldInformationRow);
        }

        private static void GenerateFieldTables(List<SoilTestReportColumn> reportColumns, XSLFO_ForEach forEachField)
        {
            var groupedColumns = reportColumns
                .Where(c => !SoilTestReportXML.SubSoilExclusions.Contains(c.ColumnName))
                .ToList()
                .GroupBy(c => c.Line)  // Group by Line
                .OrderBy(g => g.Key);   // Order by Line number for consistent ordering

            // Loop through the grouped columns
            foreach (var lineGroup in groupedColumns)
            {
                var sectionColumns = lineGroup.ToList();
                // Create the table
                XSLFO_Table soilTestTable = new XSLFO_Table
                {
                    Header = new XSLFO_TableHeader(),
                    TableLayout = "fixed",
                    FontSize = "10pt",
                    LineHeight = "14pt",
                    PaddingTop = "2mm",
                    Width = "100%",
                    SpaceAfterOptimum = "5pt"
                };
                // The columns, the header row and the data rows are built from the same list with
                // the same ColumnWidth > 0 filter, which keeps the cell count equal to the column
                // count in every row.
                GenerateTableColumns(soilTestTable, sectionColumns);

                AddHeaderRow(soilTestTable, sectionColumns);
                AddSoilTestRows(soilTestTable, sectionColumns);

                XSLFO_If skipIfNoAreas = new XSLFO_If
                {
                    Test = "count(FieldAreas/FieldArea) &gt; 0"
                };
                skipIfNoAreas.Items.Add(soilTestTable);
                forEachField.Items.Add(skipIfNoAreas);
            }
        }

        /// <summary>
        /// The first column, width 19, holds the zone name. Each column with a positive ColumnWidth
        /// follows with a proportional width, and a column with zero or negative width gets no
        /// table column at all. For widths 10, 0 and 15 the table has three columns: 19,
        /// proportional-column-width(10) and proportional-column-width(15).
        /// </summary>
        static void GenerateTableColumns(XSLFO_Table soilTestTable,
                                         List<SoilTestReportColumn> columns)
        {
            // Add the zone column
            soilTestTable.Columns.Add(new XSLFO_TableColumn(19));

            foreach (SoilTestReportColumn reportColumn in columns)
            {
                if (reportColumn.ColumnWidth > 0)
                {
                    soilTestTable.Columns.Add(new XSLFO_TableColumn(System.String.Format("proportional-column-width({0})", reportColumn.ColumnWidth)));
                }
            }

        }

        /// <summary>
        /// Builds the single header row: a bold Zone cell, then one cell per visible column.
        /// Keep-with-next holds the header on the same page as the first data row.
        /// </summary>
        static void AddHeaderRow(XSLFO_Table soilTestTable,
                                 List<SoilTestReportColumn> columns)
        {
            XSLFO_TableRow row = new XSLFO_TableRow
            {
                TextAlign = "center",
                KeepWithNext = "always"
            };

            XSLFO_TableCell cell = new XSLFO_TableCell();
            XSLFO_Block block = new XSLFO_Block()
            {
                paddingtop = "1pt",
                fontweight = "bold",
                fontsize = "10pt"
            };
            block.Items.Add(new XSLFO_String("Zone"));
            cell.Blocks.Add(block);
            row.Cells.Add(cell);

            foreach (SoilTestReportColumn reportColumn in columns)
            {
                if (reportColumn.ColumnWidth > 0)
                {
                    cell = new XSLFO_TableCell();
                    block = new XSLFO_Block()
                    {
                        paddingtop = "1pt",
                        fontweight = "bold",
                        fontsize = "10pt"
                    };

                    // A description of "space", in any case, counts as empty. An empty description
                    // falls back to the manager's description for the column name.
                    string mainColumnContent = string.Equals(reportColumn.ColumnDescription, "space", System.StringComparison.OrdinalIgnoreCase)
                        ? string.Empty
                        : reportColumn.ColumnDescription;
                    string? subColumnContent = null;
                    if (string.IsNullOrEmpty(mainColumnContent))
                        mainColumnContent = ISoilTestReport_Manager.GetSoilTestColumnDescription(reportColumn.ColumnName);

                    // Split description if it has parentheses
                    if (mainColumnContent.Contains('(') && mainColumnContent.Contains(')'))
                    {
                        // The text between the first '(' and the last ')' becomes a smaller second
                        // line, and the text before '(' stays as the heading. For "P (ppm)",
                        // openIndex is 3 and closeIndex is 6, which gives "ppm" under "P". For
                        // "a)b(", openIndex 4 exceeds closeIndex 1, so the text is left whole.
                        // Empty parentheses "()" give equal indexes and are also left whole.
                        int openIndex = mainColumnContent.IndexOf('(') + 1;
                        int closeIndex = mainColumnContent.LastIndexOf(')');

                        if (openIndex < closeIndex)
                        {
                            subColumnContent = mainColumnContent.Substring(openIndex, closeIndex - openIndex).Trim();
                            mainColumnContent = mainColumnContent.Remove(mainColumnContent.IndexOf('(')).Trim();
                        }
                    }

                    block.Items.Add(new XSLFO_String(mainColumnContent));
                    cell.Blocks.Add(block);

                    if (!string.IsNullOrEmpty(subColumnContent))
                    {
                        var subBlock = new XSLFO_Block
                        {
                            paddingtop = "1mm", // slightly smaller gap
                            fontsize = "9pt"    // smaller font for subcolumn
                        };
                        subBlock.Items.Add(new XSLFO_String(subColumnContent));
                        cell.Blocks.Add(subBlock);
                    }

                    row.Cells.Add(cell);
                }
            }
            soilTestTable.Rows.Add(row);
        }

        /// <summary>
        /// Adds one for-each over the field's FieldArea elements, which produces a data row per
        /// area with alternating #F0F0F0 shading. Each cell takes its background from the $bgcolor
        /// variable through an attribute value template.
        /// </summary>
        static void AddSoilTestRows(XSLFO_Table soilTestTable,
                                    List<SoilTestReportColumn> columns)
        {
            // Create the for-each loop
            XSLFO_ForEach forEachSoilTest = new XSLFO_ForEach
            {
                Select = "FieldAreas/FieldArea",
                AlternateRowBackground = "#F0F0F0"
            };

            // Builds one XPath test per visible result column, skipping NonNutrientColumns. For
            // columns P and K this yields "string(.//P) != ''" and "string(.//K) != ''".
            List<string> nonEmptyColumnTests = columns
                .Where(c => c.ColumnWidth > 0 && 
                            !NonNutrientColumns.Contains(c.ColumnName))
                .Select(c => "string(.//" + c.ColumnName + ") != ''")
                .ToList();

            // Add a soil test for each row
            XSLFO_TableRow dataRow = new XSLFO_TableRow
            {
                TextAlign = "center",
                KeepWithPrevious = "always"
            };

            // Add the zone name column, with zone color if exists
            XSLFO_TableCell cell = new XSLFO_TableCell
            {
                BackgroundColor = "{$bgcolor}"
            };
            // Raw XSL is inserted for the zone cell. When the area has a ZoneColor, the name is
            // drawn bold at 8pt on that color in ZoneFontColor. Otherwise the name is plain, with
            // the same 3.5pt/2pt padding the result cells use, so the text in the row lines up.
            XSLFO_String inlineXsl = new XSLFO_String(@"
<xsl:choose>
  <xsl:when test="".//ZoneColor != ''"">
    <fo:block font-weight=""bold"" font-size=""8pt"" text-align=""center"" padding-top=""1pt"" padding-bottom=""1pt"" padding-left=""1pt"" padding-right=""1pt"" margin-top=""1.5pt"" margin-bottom=""1.5pt"">
      <xsl:attribute name=""background-color""><xsl:value-of select="".//ZoneColor""/></xsl:attribute>
      <xsl:attribute name=""color""><xsl:value-of select="".//ZoneFontColor""/></xsl:attribute>
      <xsl:value-of select="".//AreaName""/>
    </fo:block>
  </xsl:when>
  <xsl:otherwise>
    <fo:block padding-top=""3.5pt"" padding-bottom=""2pt"" text-align=""center"">
      <xsl:value-of select="".//AreaName""/>
    </fo:block>
  </xsl:otherwise>
</xsl:choose>");

            cell.Items.Add(inlineXsl);
            dataRow.Cells.Add(cell);

            // Add the result before adding the row
            foreach (SoilTestReportColumn reportColumn in columns)
            {
                if (reportColumn.ColumnWidth > 0)
                {
                    cell = new XSLFO_TableCell
                    {
                        BackgroundColor = "{$bgcolor}"
                    };

                    XSLFO_Block block = new XSLFO_Block
                    {
                        paddingtop = "3.5pt",
                        paddingbottom = "2pt"
                    };

                    // A "space" column keeps its cell for layout but shows nothing. Any other
                    // column shows the value found at .//ColumnName under the current area.
                    block.Items.Add(string.Equals(reportColumn.ColumnDescription, "space", System.StringComparison.OrdinalIgnoreCase)
                        ? new XSLFO_String(string.Empty)
                        : new XSLFO_ValueOf(".//" + reportColumn.ColumnName));

                    cell.Blocks.Add(block);

                    dataRow.Cells.Add(cell);
                }
            }
            // Joined with "or", the test keeps an area row when at least one result column has a
            // value, e.g. "string(.//P) != '' or string(.//K) != ''". When there are no result
            // columns to test, every area row is written.
            if (nonEmptyColumnTests.Any())
            {
                // Combine all null/empty checks into a single XPath condition with "or"
                string condition = string.Join(" or ", nonEmptyColumnTests);

                XSLFO_If skipIfAllEmpty = new XSLFO_If
                {
                    Test = condition
                };
                skipIfAllEmpty.Items.Add(dataRow);
                forEachSoilTest.Items.Add(skipIfAllEmpty);
            }
            else
            {
                forEachSoilTest.Items.Add(dataRow);
            }
            soilTestTable.Rows.Add(forEachSoilTest);
        }

        /// <summary>
        /// Builds the Soil History section: a heading row, a row holding three side-by-side graph
        /// columns, and a row with the field's zones legend at width 160. The section is wrapped in
        /// a test, so a field with no Graph elements under Graphs shows none of it.
        /// </summary>
        static void GenerateGraphTable(XSLFO_ForEach forEachField)
        {
            // Create the placement table
            var placement3TablesTable = new XSLFO_Table();
            placement3TablesTable.Columns.Add(new XSLFO_TableColumn(85));
            placement3TablesTable.Columns.Add(new XSLFO_TableColumn(85));
            placement3TablesTable.Columns.Add(new XSLFO_TableColumn(85));

            var placement3TablesRow = new XSLFO_TableRow();
            CreateGraphColumn(placement3TablesRow, 0);
            CreateGraphColumn(placement3TablesRow, 1);
            CreateGraphColumn(placement3TablesRow, 2);

            placement3TablesTable.Rows.Add(placement3TablesRow);

            // Create the topmost table
            var outeremostGraphTable = new XSLFO_Table();
            outeremostGraphTable.Columns.Add(new XSLFO_TableColumn(253));
            outeremostGraphTable.SpaceBeforeOptimum = "5pt";

            // Create the soil history header
            outeremostGraphTable.Rows.Add(GenerateHistoryHeading());

            // Add the placement3TablesTable
            var cell = new XSLFO_TableCell();
            cell.Items.Add(placement3TablesTable);
            var outerGraphRow = new XSLFO_TableRow();
            outerGraphRow.Cells.Add(cell);
            outeremostGraphTable.Rows.Add(outerGraphRow);

            // Add the legend
            var outerLegendRow = new XSLFO_TableRow();
            // ZonesLegend is read relative to the current field, and padding 0 leaves no space
            // under the legend.
            var legendCell = CreateExternalGraphicTableCell("ZonesLegend", 160, 0);
            outerLegendRow.Cells.Add(legendCell);
            outeremostGraphTable.Rows.Add(outerLegendRow);

            // Skip field graph tables if field has no consolidated graphs
            XSLFO_If skipIfNoGraphs = new XSLFO_If
            {
                Test = "count(Graphs/Graph) &gt; 0"
            };
            skipIfNoGraphs.Items.Add(outeremostGraphTable);
            forEachField.Items.Add(skipIfNoGraphs);

        }

        static XSLFO_TableRow GenerateHistoryHeading()
        {
            XSLFO_TableCell titleCell = new XSLFO_TableCell { TextAlign = "center" };
            XSLFO_Block titleBlock = new XSLFO_Block
            {
                fontsize = "14pt",
                fontfamily = "sans-serif",
                fontweight = "bold",
                paddingtop = "5pt",
                paddingbottom = "5pt"
            };
            titleBlock.Items.Add(new XSLFO_String("Soil History"));
            titleCell.Blocks.Add(titleBlock);
            // Keep-with-next keeps the heading on the same page as the graphs below it.
            return new XSLFO_TableRow { Cells = { titleCell }, KeepWithNext = "always" };
        }

        /// <summary>
        /// Creates a column table and adds it to the given row. Then calls forEach to add graphs to the column,
        /// using select xpath filter to select which graphs go in which column
        /// </summary>
        /// <param name="row">TableRow to add the column table to</param>
        /// <param name="column">Which column in the "root" graphs directory to select the graphs</param>
        static void CreateGraphColumn(XSLFO_TableRow row, int column)
        {
            var columnTable = CreateColumnTable(row);

            // Graphs are dealt round-robin across the three columns by position. With five sibling
            // Graph elements, column 0 gets positions 1 and 4, column 1 gets 2 and 5, and column 2
            // gets 3, so the graphs read left to right, then down.
            XSLFO_ForEach forEachGraph = new XSLFO_ForEach
            {
                // Filters branch nodes to add to this instance's column
                Select = "Graphs//Graph[(position() - 1) mod 3 = " + column.ToString() + "]"
            };

            columnTable.Rows.Add(forEachGraph);

            var fieldBranchRow = new XSLFO_TableRow();
            // Each selected graph becomes its own row, with the image taken from the graph's Path
            // at width 85 and 10pt of space below it.
            var cell = CreateExternalGraphicTableCell(".//Path", 85, 10);
            fieldBranchRow.Cells.Add(cell);
            forEachGraph.Items.Add(fieldBranchRow);
        }

        /// <summary>
        /// Wraps a new single-column (85) table in a new cell, appends the cell to row and returns
        /// the table. Callers add rows to the table while it already sits in place.
        /// </summary>
        static XSLFO_Table CreateColumnTable(XSLFO_TableRow row)
        {
            // Create the wrapping table
            var columnTable = new XSLFO_Table();

            // Add its container to the row
            var cell = new XSLFO_TableCell();
            row.Cells.Add(cell);
            cell.Items.Add(columnTable);

            // Add the one column to the table
            var tableColumn = new XSLFO_TableColumn(85);
            columnTable.Columns.Add(tableColumn);

            return columnTable;
        }

        /// <summary>
        /// path is wrapped in braces to form an attribute value template evaluated against the
        /// current node. The image is drawn at width mm, capped at width minus 5 mm, with uniform
        /// scaling. For 85 that gives a content width of 85mm and a max width of 80mm; for the 160
        /// legend it gives 160mm and 155mm.
        /// </summary>
        static XSLFO_TableCell CreateExternalGraphicTableCell(string path, int width, int padding)
        {
            // Create the table cell
            var tableCell = new XSLFO_TableCell
            {
                DisplayAlign = "center"
            };

            // Create the wrapper block for the graphic
            var block = new XSLFO_Block();
            block.textalign = "center";
            block.paddingbottom = padding.ToString() + "pt";

            // Create the graphic itself
            var graphic = new XSLFO_ExternalGraphic("{" + path + "}");
            graphic.MaxWidth = (width - 5).ToString() + "mm";
            graphic.ContentWidth = width.ToString() + "mm";
            graphic.Scaling = "uniform";

            // Combine them together
            block.Items.Add(graphic);
            tableCell.Blocks.Add(block);

            return tableCell;
        }

        #endregion
    }
}
