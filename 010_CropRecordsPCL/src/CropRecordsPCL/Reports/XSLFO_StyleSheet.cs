using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace CropRecordsPCL.Reports {
  //***********************************************************************
  ///<summary>
  ///Class for defining a style sheet objects.  An XSLT file will eventually
  ///be one of these objects after its composition.  For this class to
  ///function properly each subclass inside of it must implement the ToString functionality.
  ///IE: An XSLT file must "ToString" delegate the message to the "LayoutMaster" object, etc..  
  ///</summary>
  //***********************************************************************
  public class XSLFO_StyleSheet {

    //----------------------------------------
    // Fields
    //----------------------------------------
    public XSLFO_LayoutMaster LayoutMaster = new XSLFO_LayoutMaster();
    /// <summary>
    /// Not read by ToString; page orientation comes only from the width and height chosen by the
    /// layout master.
    /// </summary>
    public Boolean Portrait = true;
    public XSLFO_PageFooter PageFooter = new XSLFO_PageFooter();
    public XSLFO_ReportBody ReportBody = new XSLFO_ReportBody();
    public String Name = String.Empty;
    public Boolean IsChildElement = false;


    //----------------------------------------
    // Methods
    //----------------------------------------
    //***********************************************************************
    ///<summary>
    ///Writes this object as a string to the given file.
    ///</summary>
    //***********************************************************************
    public void SaveAs(String FileName, XSLFO_PageSize pageSize) {
      //
      // Open the file and write the string directly
      //
      StreamWriter sw = new StreamWriter(FileName, false);
      // The file is overwritten, not appended, and written with StreamWriter's default UTF-8
      // encoding, which matches the declaration emitted by ToString.
      sw.Write(this.ToString(pageSize));
      sw.Flush();
      sw.Close();
    }
    //***********************************************************************
    ///<summary>
    ///Returns this object as a string.  For this to work properly ALL FIELDS
    ///within the class must implement their toString function properly.
    ///</summary>
    //***********************************************************************
    public string ToString(XSLFO_PageSize pageSize) {
      string Output = "";
      // The XML declaration must be the very first text in the file, so nothing may be written
      // before this line.
      Output += "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
      Output += "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:fo=\"http://www.w3.org/1999/XSL/Format\">\r\n";
      // Append a "Name" to the match if Name has been defined.
      if (!string.IsNullOrWhiteSpace(Name)) {
        // Name is inserted without escaping, so a quote or angle bracket in it would break the
        // template tag.
        Output = Output + "<xsl:template match=\"/\" name=\"" + Name + "\">\r\n";
      } else {
        Output += "<xsl:template match=\"/\">\r\n";
      }
      // A child stylesheet emits only the footer and body content so it can be called from inside
      // another template; the root, layout master and page sequence are written only for a
      // top-level sheet.
      if (!IsChildElement) {
        Output += "<fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\">\r\n";
        Output += this.LayoutMaster.ToString(pageSize);
        // Must match the master-name "first" emitted by XSLFO_LayoutMaster, or the renderer finds
        // no page master.
        Output += "<fo:page-sequence master-reference=\"first\">\r\n";
      }
      // The footer is written before the body because XSL-FO requires fo:static-content to come
      // before fo:flow within a page sequence.
      Output += this.PageFooter.ToString(IsChildElement);
      Output += this.ReportBody.ToString(IsChildElement);
      if (!IsChildElement) {
        Output += "</fo:page-sequence>\r\n";
        Output += "</fo:root>\r\n";
      }

      // End of Template and Stylesheet
      Output += "</xsl:template>\r\n";
      Output += "</xsl:stylesheet>\r\n";
      return Output;
    }
  }

  //***********************************************************************
  ///<summary>
  ///The XSLFO object that encapsulates the layout master of the file.
  ///</summary>
  //***********************************************************************
  public class XSLFO_LayoutMaster {

    //----------------------------------------
    // Fields
    //----------------------------------------
    public String MarginTop = "1cm";
    public String MarginBottom = "1.2cm";
    public String MarginLeft = "1.2cm";
    public String MarginRight = "1.2cm";
    public String RegionBodyMarginBottom = "1.2cm";
    public String RegionAfterExtent = "1.2cm";


    //----------------------------------------
    // Methods
    //----------------------------------------
    //***********************************************************************
    ///<summary>
    ///Returns this object as a string.  For this to work properly ALL FIELDS
    ///within the class must implement their toString function properly.
    ///</summary>
    //***********************************************************************
    public string ToString(XSLFO_PageSize pageSize) {
      string Output = "";
      string PaperWidth = "";
      string PaperLength = "";

      switch (pageSize) {
      case XSLFO_PageSize.Letter:
        // Width holds the longer side, so every size renders as landscape; for example Letter
        // gives a page 27.8cm wide and 21.5cm high.
        PaperWidth = "27.8cm"; //11in
        PaperLength = "21.5cm"; //8.5in
        break;
      case XSLFO_PageSize.Legal:
        PaperWidth = "35.5cm"; //14in
        PaperLength = "21.5cm"; //8.5in
        break;
      case XSLFO_PageSize.Tabloid:
      // Any size not listed, including new enum values, falls to the tabloid dimensions.
      default:
        PaperWidth = "43.2cm";
        PaperLength = "27.8cm";
        break;
      }

      Output += "<fo:layout-master-set>";
      // The space before the value is kept exactly as written; it is valid XML because whitespace
      // is allowed around the equals sign.
      Output += String.Format("<fo:simple-page-master master-name=\"first\" page-height= \"{0}\" page-width=\"{1}\""
                               , PaperLength, PaperWidth);
      Output = Output + " margin-top=\"" + this.MarginTop + "\"";
      Output = Output + " margin-bottom=\"" + this.MarginBottom + "\"";
      Output = Output + " margin-left=\"" + this.MarginLeft + "\"";
      Output = Output + " margin-right=\"" + this.MarginRight + "\">";
      // The body's bottom margin reserves the room used by region-after, so RegionBodyMarginBottom
      // should stay at least RegionAfterExtent or footer content will overlap the body text.
      Output = Output + "<fo:region-body" + " margin-top=\"0cm\" margin-bottom=\"" + this.RegionBodyMarginBottom + "\"/>"; // this is where the page footer is margined, if it overlaps the body...
      // The before-region is 3cm but the body's top margin is 0cm, so any content placed in
      // region-before would sit over the body.
      Output += "<fo:region-before extent=\"3cm\"/>";
      Output = Output + "<fo:region-after extent=\"" + this.RegionAfterExtent + "\"/>";
      Output += "</fo:simple-page-master>";
      Output += "</fo:layout-master-set>";
      return Output;
    }
  }

  //***********************************************************************
  ///<summary>
  ///The XSLFO object that encapsulates a report table.  The XSLFO_Table
  ///holds an array of XSLFO_TableColumn objects and an array of XSLF_TableRow
  ///objects.  The rows are made up of XSLF_TableCells.
  ///</summary>
  //***********************************************************************
  public class XSLFO_Table : XSLFO_Item {
    //-------------------------------------------------------------------
    // Fields
    //-------------------------------------------------------------------
    public System.Drawing.Color BorderColor = System.Drawing.Color.Black;
    public string TableLayout = "fixed";
    public string SpaceAfterOptimum = "";
    public string SpaceBeforeOptimum = "";
    public string bordertopcolor = "";
    public string bordertopstyle = "";
    public string bordertopwidth = "";
    public string borderbottomcolor = "";
    public string borderbottomstyle = "";
    public string borderbottomwidth = "";
    public string PaddingTop = "";
    public string PaddingBottom = "";
    public string FontSize = "";
    /// <summary>
    /// Defaults to 100%, so the width attribute is always written unless this is set to an empty
    /// string.
    /// </summary>
    public string Width = "100%";
    public string LineHeight = "";
    public string keepTogether = "";
    public string keepTogetherWithinPage = "";
    public string BreakAfter = string.Empty;
    public string BreakBefore = string.Empty;
    public XSLFO_TableHeader Header = null;
    public XSLFO_TableBody Body = new XSLFO_TableBody();
    public List<XSLFO_TableColumn> Columns = new List<XSLFO_TableColumn>();
    public List<XSLFO_Item> Rows = new List<XSLFO_Item>();


    public override String ToString() {
      //
      // This is the raw string representation of the XSLFO Guts of the object
      //
      String Output = "";
      //
      // The table tag
      //
      Output += "<fo:table table-layout=\"" + this.TableLayout + "\"";
      // Every optional attribute follows the same rule: an empty string omits it, and a null value
      // would throw in String.Compare's comparison with a non-null string.
      if (String.Compare(this.SpaceAfterOptimum, "") != 0) {
        Output = Output + " space-after.optimum=\"" + this.SpaceAfterOptimum + "\"";
      }
      if (String.Compare(this.SpaceBeforeOptimum, "") != 0) {
        Output = Output + " space-before.optimum=\"" + this.SpaceBeforeOptimum + "\"";
      }

      if (String.Compare(this.bordertopcolor, "") != 0) {
        Output = Output + " border-top-color=\"" + this.bordertopcolor + "\"";
      }
      if (String.Compare(this.bordertopstyle, "") != 0) {
        Output = Output + " border-top-style=\"" + this.bordertopstyle + "\"";
      }
      if (String.Compare(this.bordertopwidth, "") != 0) {
        Output = Output + " border-top-width=\"" + this.bordertopwidth + "\"";
      }

      if (String.Compare(this.borderbottomcolor, "") != 0) {
        Output = Output + " border-bottom-color=\"" + this.borderbottomcolor + "\"";
      }
      if (String.Compare(this.borderbottomstyle, "") != 0) {
        Output = Output + " border-bottom-style=\"" + this.borderbottomstyle + "\"";
      }
      if (String.Compare(this.borderbottomwidth, "") != 0) {
        Output = Output + " border-bottom-width=\"" + this.borderbottomwidth + "\"";
      }

      if (String.Compare(this.PaddingTop, "") != 0) {
        Output = Output + " padding-top=\"" + this.PaddingTop + "\"";
      }
      if (String.Compare(this.PaddingBottom, "") != 0) {
        Output = Output + " padding-bottom=\"" + this.PaddingBottom + "\"";
      }

      //
      // If a font is defined for the table then apply it
      //
      if (String.Compare(FontSize, "") != 0) {
        Output = Output + " font-size=\"" + this.FontSize + "\"";
      }
      //
      // If a line height is defined for the table then apply it
      //
      if (String.Compare(this.LineHeight, "") != 0) {
        Output = Output + " line-height=\"" + this.LineHeight + "\"";
      }

      //
      // Set the Width of the table, or 100% if one was not defined.
      //
      if (String.Compare(this.Width, "") != 0) {
        Output = Output + " width=\"" + this.Width + "\"";
      }

      if (String.Compare(this.keepTogether, "") != 0) {
        Output = Output + " keep-together=\"" + this.keepTogether + "\"";
      }
      if (String.Compare(this.keepTogetherWithinPage, "") != 0) {
        Output = Output + " keep-together.within-page=\"" + this.keepTogetherWithinPage + "\"";
      }
      // These use IsNullOrWhiteSpace, so unlike the other fields a null or blank value is skipped
      // rather than written.
      if (!string.IsNullOrWhiteSpace(this.BreakAfter)) { // should be 'page'
        Output = Output + " break-after=\"" + this.BreakAfter + "\"";
      }
      if (!string.IsNullOrWhiteSpace(this.BreakBefore)) { // should be 'page'
        Output = Output + " break-before=\"" + this.BreakBefore + "\"";
      }

      //
      // Finish of the table tag
      //
      Output = Output + ">";


      //
      // Define the columns
      //
      foreach (XSLFO_TableColumn Column in this.Columns) {
        // Columns must come before the header and body, as XSL-FO requires table-column elements
        // first in a table.
        Output = Output + Column.ToColumnString();
      }

      //
      // Only use the header if the table has one defined.
      //
      if (this.Header != null) {
        // The header is optional, but when present it must precede the table-body.
        Output = Output + Header.ToString();
      }

      //
      // The table body
      //
      Output = Output + "<fo:table-body";
      if (String.Compare(this.Body.BorderColor, "") != 0) {
        Output = Output + " border-color=\"" + this.Body.BorderColor + "\"";
      }
      if (String.Compare(Body.BorderStyle, "") != 0) {
        Output = Output + " border-style=\"" + this.Body.BorderStyle + "\"";
      }
      if (String.Compare(Body.BorderWidth, "") != 0) {
        Output = Output + " border-width=\"" + this.Body.BorderWidth + "\"";
      }
      if (String.Compare(Body.BackgroundColor, "") != 0) {
        Output = Output + " background-color=\"" + this.Body.BackgroundColor + "\"";
      }

      // A table-body with no rows is written here as empty, which XSL-FO does not allow, so
      // callers must add at least one row.
      Output += ">";

      //
      // Process all rows.
      //
      foreach (XSLFO_Item Row in Rows) {
        // Rows are XSLFO_Item so any item can be placed here, but only table rows are valid inside
        // fo:table-body.
        Output += Row.ToString();
      }

      Output += "</fo:table-body>";
      Output += "</fo:table>";

      return Output;

    }


  }

  //***********************************************************************
  ///<summary>
  ///An XSLFO object that define the column width of a table column.
  ///</summary>
  //***********************************************************************
  public class XSLFO_TableColumn {

    //----------------------------------------
    // Fields
    //----------------------------------------
    public string WidthExpression;
    /// <summary>
    /// Used only when WidthExpression is null, and read as millimetres.
    /// </summary>
    public int Width = 12;


    //--------------------------------------
    // Constructor
    //--------------------------------------
    public XSLFO_TableColumn(int Width) {
      this.Width = Width;
    }
    /// <summary>
    /// The text is inserted as written, so it needs its own unit, for example
    /// "proportional-column-width(1)" or "30mm".
    /// </summary>
    public XSLFO_TableColumn(string widthExpression) {
      this.WidthExpression = widthExpression;
    }

    //----------------------------------------
    // Methods
    //----------------------------------------
    //***********************************************************************
    ///<summary>
    ///Returns the definition of the column in XSLFO format.
    ///</summary>
    //***********************************************************************
    public String ToColumnString() {
      // ?? binds more loosely than +, so an expression is used exactly as given, and only the
      // integer width gets "mm" appended; for example a width of 12 gives "12mm".
      string value = WidthExpression ?? Width.ToString() + "mm";
      return "<fo:table-column column-width=\"" + value + "\"/>";
    }
  }

  //***********************************************************************
  ///<summary>
  ///An XSLFO object that represents a row of a table.  It fulfills the definition
  ///that a row in a table is made up of cells.
  ///</summary>
  //***********************************************************************
  public class XSLFO_TableRow : XSLFO_Item {

    //-------------------------------------------------------------------
    // Fields
    //-------------------------------------------------------------------
    public String KeepWithNext = "";
    public String KeepWithPrevious = "";
    public String KeepTogether = "";
    public String FontWeight = "";
    public String TextAlign = "";
    public String FontSize = "";
    public String KeepTogetherWithinPage = "";
    public String BackgroundColor = "";
    public List<XSLFO_TableCell> Cells = new List<XSLFO_TableCell>();


    //-------------------------------------------------------------------
    // Methods
    //-------------------------------------------------------------------
    //***********************************************************************
    ///<summary>
    ///Returns the string representation of the row in XSLFO format.
    ///</summary>
    //***********************************************************************
    public override String ToString() {
      String Output = "";
      Output += "<fo:table-row";
      if (String.Compare(KeepWithNext, "") != 0) {
        Output = Output + " keep-with-next=\"" + this.KeepWithNext + "\"";
      }

      if (String.Compare(KeepWithPrevious, "") != 0) {
        Output = Output + " keep-with-previous=\"" + this.KeepWithPrevious + "\"";
      }
      if (String.Compare(KeepTogetherWithinPage, "") != 0) {
        Output = Output + " keep-together.within-page=\"" + this.KeepTogetherWithinPage + "\"";
      }

      // Row attributes are written only when set, so unset values inherit from the table.
      if (String.Compare(KeepTogether, "") != 0) {
        Output = Output + " keep-together=\"" + this.KeepTogether + "\"";
      }

      //
      // If the weight is defined then apply it to this line only.
      // this will override the weight that is applied to the table.
      //
      if (String.Compare(FontWeight, "") != 0) {
        Output = Output + " font-weight=\"" + this.FontWeight + "\"";
      }

      //
      // If the text alignment is defined then apply it to this line only.
      //
      if (String.Compare(TextAlign, "") != 0) {
        Output = Output + " text-align=\"" + this.TextAlign + "\"";
      }

      //
      // If the font size is defined then apply it to this line only.
      // this will override the size that is applied to the table.
      //
      if (String.Compare(FontSize, "") != 0) {
        Output = Output + " font-size=\"" + this.FontSize + "\"";
      }

      if (String.Compare(BackgroundColor, "") != 0) {
        Output = Output + " background-color=\"" + this.BackgroundColor + "\"";
      }

      Output += ">";

      //
      // Combine all cells into row.
      //
      foreach (XSLFO_TableCell Cell in Cells) {
        Output += Cell.ToString();
      }

      Output += "</fo:table-row>";
      return Output;
    }

  }

  //***********************************************************************
  ///<summary>
  ///An XSLFO object that represents the header of a table.  The header
  ///object of a table can hold any number of rows.  Typically for the report system
  ///we will only hold one header row but that is not a limitation.
  ///</summary>
  //***********************************************************************
  public class XSLFO_TableHeader : XSLFO_Item {

    //----------------------------------------
    // Fields
    //----------------------------------------
    public String KeepWithNext = "";
    public String FontWeight = "";
    public String TextAlign = "";
    public String FontSize = "";
    public String BorderColor = "";
    public String BackgroundColor = "";
    public String BorderStyle = "";
    public String BorderWidth = "";
    public String SpaceAfterOptimum = "";
    /// <summary>
    /// Items can hold rows or other items; XSL-FO expects either rows or cells here, not both
    /// mixed.
    /// </summary>
    public List<XSLFO_Item> Items = new List<XSLFO_Item>();


    //----------------------------------------
    // Methods
    //----------------------------------------
    //***********************************************************************
    ///<summary>
    ///Returns the string representation in XSLFO format of this object.
    ///</summary>
    //***********************************************************************
    public override String ToString() {
      String Output = "";

      Output += "<fo:table-header";
      if (String.Compare(KeepWithNext, "") != 0) {
        Output = Output + " keep-with-next=\"" + this.KeepWithNext + "\"";
      }

      //
      // If the weight is defined then apply it to this line only.
      // this will override the weight that is applied to the table.
      //
      if (String.Compare(FontWeight, "") != 0) {
        Output = Output + " font-weight=\"" + this.FontWeight + "\"";
      }

      //
      // If the text alignment is defined then apply it to this line only.
      //
      if (String.Compare(TextAlign, "") != 0) {
        Output = Output + " text-align=\"" + this.TextAlign + "\"";
      }

      //
      // If the font size is defined then apply it to this line only.
      // this will override the size that is applied to the table.
      //
      if (String.Compare(FontSize, "") != 0) {
        Output = Output + " font-size=\"" + this.FontSize + "\"";
      }

      //
      // Border color
      //
      if (String.Compare(BorderColor, "") != 0) {
        Output = Output + " border-color=\"" + this.BorderColor + "\"";
      }
      //
      // Background color
      //
      if (String.Compare(BackgroundColor, "") != 0) {
        Output = Output + " background-color=\"" + this.BackgroundColor + "\"";
      }
      //
      // Border style
      //
      if (String.Compare(BorderStyle, "") != 0) {
        Output = Output + " border-style=\"" + this.BorderStyle + "\"";
      }
      //
      // Border width
      //
      if (String.Compare(BorderWidth, "") != 0) {
        Output = Output + " border-width=\"" + this.BorderWidth + "\"";
      }
      //
      // Space After
      //
      if (String.Compare(SpaceAfterOptimum, "") != 0) {
        Output = Output + " space-after.optimum=\"" + this.SpaceAfterOptimum + "\"";
      }

      Output += ">";

      //
      // Cells actually define the grid for the header.
      //
      foreach (XSLFO_Item Item in Items) {
        Output = Output + Item.ToString();
      }

      Output += "</fo:table-header>";

      return Output;

    }
  }

  //***********************************************************************
  ///<summary>
  ///An XSLFO object that represents the body of a table.  It defines the border
  ///and background settings of the table body.
  ///</summary>
  //***********************************************************************
  public class XSLFO_TableBody {

    //----------------------------------------
    // Fields
    //----------------------------------------
    public String BorderColor = "";
    public String BorderStyle = "";
    public String BorderWidth = "";
    public String BackgroundColor = "";

  }

  //***********************************************************************
  ///<summary>
  ///This is an XSLFO object that represents one cell within a table.
  ///</summary>
  //***********************************************************************
  public class XSLFO_TableCell {

    //-------------------------------------------------------------------
    // Fields
    //-------------------------------------------------------------------
    public List<XSLFO_Block> Blocks = new List<XSLFO_Block>();
    public List<XSLFO_Item> Items = new List<XSLFO_Item>();
    public String Font = "";
    public String FontSize = "";
    public String TextAlign = "";
    public String FontFamily = "";
    public String BorderStyle = "";
    public String BorderWidth = "";
    public String BackgroundColor = "";

    //
    // Bottom border values
    //
    public String BorderBottomStyle = "";
    public String BorderBottomWidth = "";
    public String BorderBottomColor = "";
    //
    // Top border values
    //
    public String BorderTopStyle = "";
    public String BorderTopWidth = "";
    public String BorderTopColor = "";
    //
    // Left border values
    //
    public String BorderLeftStyle = "";
    public String BorderLeftWidth = "";
    public String BorderLeftColor = "";
    //
    // Right border values
    //
    public String BorderRightStyle = "";
    public String BorderRightWidth = "";
    public String BorderRightColor = "";

    //
    // Padding
    //
    public String PaddingTop = "";
    public String PaddingBottom = "";
    public String PaddingLeft = "";
    public String PaddingRight = "";

    public string DisplayAlign = "";
    public string WrapOption = "";
    public string KeepTogetherWithinColumn = "";


    //-------------------------------------------------------------------
    // Constructors
    //-------------------------------------------------------------------
    //***********************************************************************
    ///<summary>
    ///Constructor for the XSLFO_TableCell Object.
    ///</summary>
    //***********************************************************************
    public XSLFO_TableCell() {
    }
    //***********************************************************************
    ///<summary>
    ///Constructor for the XSLFO_TableCell Object.
    ///</summary>
    //***********************************************************************
    public XSLFO_TableCell(String Text) {
      XSLFO_Block Block = new XSLFO_Block();
      Block.paddingtop = "1pt";
      Block.paddingbottom = "1pt";
      Block.Items.Add(new XSLFO_String(Text));
      Blocks.Add(Block);
    }


    //-------------------------------------------------------------------
    // Methods
    //-------------------------------------------------------------------

    public override String ToString() {
      String Output = "";
      //
      // Start by putting in our <fo:table-cell> tag.
      //
      Output += "<fo:table-cell";
      //
      // If a font is defined for the cell then apply it
      //
      if (String.Compare(Font, "") != 0) {
        // Writes a font-name attribute, which is not a standard XSL-FO property; font-family below
        // is the standard one.
        Output = Output + " font-name=\"" + this.Font + "\"";
      }

      //
      // If a specific font size is defined for the cell then apply it.
      //
      if (String.Compare(FontSize, "") != 0) {
        Output = Output + " font-size=\"" + this.FontSize + "\"";
      }

      //
      // If a specific justification is defined for the cell then apply it.
      //
      if (String.Compare(TextAlign, "") != 0) {
        Output = Output + " text-align=\"" + this.TextAlign + "\"";
      }

      //
      // If the FontFamily is defined, apply it to this cell.
      //
      if (String.Compare(FontFamily, "") != 0) {
        Output = Output + " font-family=\"" + this.FontFamily + "\"";
      }

      //
      // Border Style
      //
      if (String.Compare(BorderStyle, "") != 0) {
        Output = Output + " border-style=\"" + this.BorderStyle + "\"";
      }

      //
      // Border Width
      //
      if (String.Compare(BorderWidth, "") != 0) {
        Output = Output + " border-width=\"" + this.BorderWidth + "\"";
      }

      //
      // Background Color
      //
      if (String.Compare(BackgroundColor, "") != 0) {
        Output = Output + " background-color=\"" + this.BackgroundColor + "\"";
      }
      //
      // Bottom border options
      //
      if (String.Compare(BorderBottomStyle, "") != 0) {
        Output = Output + " border-bottom-style=\"" + this.BorderBottomStyle + "\"";
      }
      if (String.Compare(BorderBottomWidth, "") != 0) {
        Output = Output + " border-bottom-width=\"" + this.BorderBottomWidth + "\"";
      }
      if (String.Compare(BorderBottomColor, "") != 0) {
        Output = Output + " border-bottom-color=\"" + this.BorderBottomColor + "\"";
      }

      //
      // Top border options
      //
      if (String.Compare(BorderTopStyle, "") != 0) {
        Output = Output + " border-top-style=\"" + this.BorderTopStyle + "\"";
      }
      if (String.Compare(BorderTopWidth, "") != 0) {
        Output = Output + " border-top-width=\"" + this.BorderTopWidth + "\"";
      }
      if (String.Compare(BorderTopColor, "") != 0) {
        Output = Output + " border-top-color=\"" + this.BorderTopColor + "\"";
      }

      //
      // Left border options
      //
      if (String.Compare(BorderLeftStyle, "") != 0) {
        Output = Output + " border-left-style=\"" + this.BorderLeftStyle + "\"";
      }
      if (String.Compare(BorderLeftWidth, "") != 0) {
        Output = Output + " border-left-width=\"" + this.BorderLeftWidth + "\"";
      }
      if (String.Compare(BorderLeftColor, "") != 0) {
        Output = Output + " border-left-color=\"" + this.BorderLeftColor + "\"";
      }

      //
      // Right border options
      //
      if (String.Compare(BorderRightStyle, "") != 0) {
        Output = Output + " border-right-style=\"" + this.BorderRightStyle + "\"";
      }
      if (String.Compare(BorderRightWidth, "") != 0) {
        Output = Output + " border-right-width=\"" + this.BorderRightWidth + "\"";
      }
      if (String.Compare(BorderRightColor, "") != 0) {
        Output = Output + " border-right-color=\"" + this.BorderRightColor + "\"";
      }

      if (String.Compare(PaddingTop, "") != 0) {
        Output = Output + " padding-top=\"" + this.PaddingTop + "\"";
      }

      if (String.Compare(PaddingBottom, "") != 0) {
        Output = Output + " padding-bottom=\"" + this.PaddingBottom + "\"";
      }

      if (String.Compare(PaddingLeft, "") != 0) {
        Output = Output + " padding-left=\"" + this.PaddingLeft + "\"";
      }

      if (String.Compare(PaddingRight, "") != 0) {
        Output = Output + " padding-right=\"" + this.PaddingRight + "\"";
      }

      if (string.Compare(DisplayAlign, "") != 0) {
        Output = Output + " display-align=\"" + this.DisplayAlign + "\"";
      }
      if (string.Compare(WrapOption, "") != 0) {
        Output = Output + " wrap-option=\"" + this.WrapOption + "\"";
      }
      if (string.Compare(KeepTogetherWithinColumn, "") != 0) {
        Output = Output + " keep-together.within-column=\"" + this.KeepTogetherWithinColumn + "\"";
      }

      Output += ">";

      //
      // Add the blocks.  this is a convienant way to get padding
      // and a single block, but a cell can have multiple Blocks.
      //
      foreach (XSLFO_Block Block in Blocks) {
        Output += Block.ToString();
      }

      foreach (XSLFO_Item Item in Items) {
        Output += Item.ToString();
      }

      // A cell with no blocks and no items closes empty here, which XSL-FO does not allow, so such
      // cells need content added.
      Output += "</fo:table-cell>";

      return Output;
    }
  }
}
