/*
 * Writes an XSL-FO stylesheet file for custom soil-test tables into the report's temp directory,
 * building one table for each distinct Line value among the columns. Each table gets a fixed
 * leading zone column followed by one column per entry with positive width, then a bold header
 * row, then an xsl:for-each that emits a value row for every FieldArea in the report data. The
 * three helpers must receive the same column list in the same order, or column definitions,
 * headers and cells fall out of step. With isPlaceholder set, the stylesheet is saved with no
 * tables at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scrutor;
using System.IO;


namespace CropRecordsPCL.Reports;

public class VariableRateRxReport_CustomSoilTestsLoader
{
    public void CreateCustomSoilTestTableXSL(VariableRateRxReportXML report, List<SoilTestReportColumn> reportColumns, bool isPlaceholder)
    {
        string pathToFile = Path.Combine(report.TempDirectoryPath, @"VariableRateRxReport_SoilTest_Custom.xsl");

        string reportPath = report.TempDirectoryPath;

        // The directory is created if it is missing, so that SaveAs has somewhere to write.
        if (!Directory.Exists(Path.Combine(reportPath)))
            Directory.CreateDirectory(Path.Combine(reportPath)); 

        XSLFO_StyleSheet    styleSheet = new XSLFO_StyleSheet()
                            {
                                Portrait = true, 
                                Name = "CustomSoilTests",
                                IsChildElement = true,
                            };

        if (isPlaceholder)
        {
            // A placeholder still writes the file, only empty, and reportColumns is not read.
            styleSheet.SaveAs(pathToFile, XSLFO_PageSize.Letter);
            return;
        }

        //Group columns by line for seperation into multiple tables
        var columnsByLine = reportColumns.GroupBy(column => column.Line);

        // GroupBy keeps groups in the order their Line value first appears, so the tables follow
        // that order, each holding only its own line's columns.
        foreach (var line in columnsByLine)
        {
            var lineColumns = line.ToList();

            XSLFO_Table soilTestTable = new XSLFO_Table();
            {
                soilTestTable.Header                = new XSLFO_TableHeader();
                soilTestTable.TableLayout           = "fixed";            
                soilTestTable.FontSize              = "10pt";            
                soilTestTable.LineHeight            = "10pt";            
                soilTestTable.PaddingTop            = "2mm";
                soilTestTable.Width                 = "100%";   
                soilTestTable.SpaceAfterOptimum     = "5pt";            
                soilTestTable.keepTogether          = "always";         
            }

            // The header row is added before the for-each row, so it comes first in the table.
            GenerateTableColumns( soilTestTable, lineColumns );
            AddHeaderRow(         soilTestTable, lineColumns );
            AddSoilTestRows(      soilTestTable, lineColumns );

            styleSheet.ReportBody.Items.Add(soilTestTable);
        }

        styleSheet.SaveAs( pathToFile, XSLFO_PageSize.Letter );
    }
    private void GenerateTableColumns( XSLFO_Table soilTestTable, List<SoilTestReportColumn> reportColumns)
    {
        // This leading column holds the zone or area name written by both the header and the value
        // rows.
        soilTestTable.Columns.Add(new XSLFO_TableColumn( 13 ));

        foreach( var column in reportColumns )
        {
            // Columns with zero or negative width are left out here, and the header and row
            // builders skip them in the same way.
            if( column.ColumnWidth > 0 )
            {
                soilTestTable.Columns.Add(new XSLFO_TableColumn( column.ColumnWidth ));
            }
        }
    }

    private void AddHeaderRow( XSLFO_Table soilTestTable, List<SoilTestReportColumn> reportColumns) 
    {
        XSLFO_TableRow headerRow = new XSLFO_TableRow()
        {
            TextAlign = "center",
        };
        {
            XSLFO_TableCell headerCell = new XSLFO_TableCell();
            {
                XSLFO_Block headerBlock  = new XSLFO_Block()
                {
                    paddingtop = "1pt",
                    fontweight = "bold",
                    fontsize = "10pt"
                };

                // The first header cell is always the literal "Zone".
                string areaDesc = "Zone";
                headerBlock.Items.Add(new XSLFO_String(areaDesc));
                headerCell.Blocks.Add(headerBlock);
            }
            headerRow.Cells.Add(headerCell);
        }

        foreach( var column in reportColumns )
        {
            if( column.ColumnWidth > 0 )
            {
                XSLFO_TableCell headerCell = new XSLFO_TableCell();
                {
                    XSLFO_Block headerBlock  = new XSLFO_Block()
                    {
                        paddingtop = "1pt",
                        fontweight = "bold",
                        fontsize = "10pt"
                    };
                    // A "space" column, matched without regard to case, gets a blank header so
                    // that it leaves a gap.
                    var columnDescription = string.Equals(column.ColumnDescription, "space", StringComparison.OrdinalIgnoreCase) ? string.Empty : column.ColumnDescription;
                    string bracketContent = string.Empty;

                    // Text in brackets moves to a smaller second line, so "Phosphorus (ppm)" gives
                    // the header "Phosphorus" and the line "ppm". The first '(' and the last ')'
                    // are used, so "A (b) (c)" gives "A" and "b) (c".
                    if (columnDescription.Contains('(') && columnDescription.Contains(')'))
                    {
                        var firstBracketIndex = columnDescription.IndexOf('(') + 1;
                        var lastBracketIndex = columnDescription.LastIndexOf(')');

                        // Empty brackets "()", or a ')' that comes before the '(', fail this test,
                        // and the description is then kept whole.
                        if (firstBracketIndex < lastBracketIndex)
                        {
                            bracketContent = columnDescription.Substring(firstBracketIndex, lastBracketIndex - firstBracketIndex).Trim();
                            // Everything from the first '(' onward is removed.
                            columnDescription = columnDescription.Remove(columnDescription.IndexOf('(')).Trim();
                        }
                    }

                    var headerValue = new XSLFO_String(columnDescription);
                    headerBlock.Items.Add(headerValue);
                    headerCell.Blocks.Add(headerBlock);

                    // The second block is only added when the brackets held text.
                    if (!string.IsNullOrEmpty(bracketContent))
                    {
                        XSLFO_Block headerBracketBlock = new XSLFO_Block()
                        {
                            paddingtop = "1mm",
                            fontsize = "9pt",
                        };

                        var headerBracketValue = new XSLFO_String(bracketContent);
                        headerBracketBlock.Items.Add(headerBracketValue);
                        headerCell.Blocks.Add(headerBracketBlock);
                    }
                }
                headerRow.Cells.Add(headerCell);
            }
        }
        
        soilTestTable.Rows.Add(headerRow);
    }

    /// <summary>
    /// Like the column definitions and headers, the rows skip columns whose width is zero or
    /// less.
    /// </summary>
    private static void AddSoilTestRows(XSLFO_Table soilTestTable, List<SoilTestReportColumn> reportColumns)
    {
        //Move reportColumns into IGrouping format, in the same way the columns are ordered in the table
        var columnsByLine = reportColumns.GroupBy(x => x.Line);

        // A single for-each wraps the row templates and repeats them for each FieldArea under
        // CustomSoilTestRows/FieldAreas, relative to the current context, with #F0F0F0 given as
        // its alternate row background.
        XSLFO_ForEach forEach = new XSLFO_ForEach();
        forEach.Select = "CustomSoilTestRows/FieldAreas/FieldArea";
        forEach.AlternateRowBackground = "#F0F0F0";
        //Iterate through the group of lines
        foreach (var line in columnsByLine)
        {
            XSLFO_TableRow soilTestRow = new XSLFO_TableRow()
            {
                TextAlign = "center",
            };

            // The braces make this an XSLT attribute value template, so the colour is read from
            // $bgcolor at transform time.
            XSLFO_TableCell zoneRowCell = new XSLFO_TableCell
            {
                BackgroundColor = "{$bgcolor}",
            };

            XSLFO_Block zoneValueBlock = new XSLFO_Block();
            zoneValueBlock.paddingtop = "3.5pt";
            zoneValueBlock.paddingbottom = "2pt";

            // The XPath .//AreaName finds AreaName anywhere below the current FieldArea.
            XSLFO_ValueOf areaNameValue = new XSLFO_ValueOf(".//AreaName");
            zoneValueBlock.Items.Add(areaNameValue);

            zoneRowCell.Blocks.Add(zoneValueBlock);
            soilTestRow.Cells.Add( zoneRowCell );
            foreach (var column in line)
            {
                // Skipping these keeps the cells aligned with the columns and headers built from
                // the same list.
                if (column.ColumnWidth <= 0)
                    continue;

                XSLFO_TableCell soilTestCell = new XSLFO_TableCell
                {
                    BackgroundColor = "{$bgcolor}",
                };

                XSLFO_Block soilTestValueBlock = new XSLFO_Block();
                soilTestValueBlock.paddingtop = "3.5pt";
                soilTestValueBlock.paddingbottom = "2pt";

                //If we're dealing with a "space" column, just add an empty string so that we don't bother looking for a node
                soilTestValueBlock.Items.Add(!string.Equals(column.ColumnDescription, "space", StringComparison.OrdinalIgnoreCase) ? new XSLFO_ValueOf(".//" + column.ColumnName) : new XSLFO_String(string.Empty)); //If the column is a "space" column, add an empty string to add a gap in the table

                soilTestCell.Blocks.Add(soilTestValueBlock);
                soilTestRow.Cells.Add(soilTestCell);
            }

            forEach.Items.Add( soilTestRow );
        }

        // The for-each goes in as a single row entry after the header row.
        soilTestTable.Rows.Add(forEach);
    }
}
