/*
 * Builds XSL-FO and XSLT markup as plain strings from a tree of objects. Each container holds a
 * list of XSLFO_Item children, and its ToString writes an opening tag, appends each child's
 * ToString in list order, then writes the closing tag. Attributes are written only when their
 * string field is set, in a fixed order for each class. XSLFO_ReportBody ends its flow with an
 * empty block whose id XSLFO_TotalPages cites, so together they print a total page count. The
 * loop, condition and value-of items emit XSLT instructions, so the output is a stylesheet
 * fragment and not finished FO.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SkiaSharp;

namespace CropRecordsPCL.Reports
{
    //XSL FO document for report generation
    //FO is flow object
    public class XSLFO_Block
    {
        /// <summary>
        /// Each attribute field holds the raw value as it is written to the output, such as "12pt"
        /// or "bold"; an empty string leaves that attribute out.
        /// </summary>
        public string paddingtop = "";
        public string paddingbottom = "";
        public string fontweight = ""; //normal or bold
        public string textalign = "";
        public string fontsize = "";
        public string fontfamily = "";
        public string lineheight = "";
        public string color = "";
        public string wrapoption = "";
        
        /// <summary>
        /// Children are rendered inside the block in list order; an empty list gives an empty block
        /// element.
        /// </summary>
        public List<XSLFO_Item> Items = new List<XSLFO_Item>();

        /// <summary>
        /// Builds the element in one pass: the open tag, the optional attributes, the children,
        /// then the close tag. For example, paddingtop "5pt" and fontweight "bold" give
        /// &lt;fo:block padding-top="5pt" font-weight="bold"&gt;, and with every field empty and no
        /// items the result is &lt;fo:block&gt;&lt;/fo:block&gt;.
        /// </summary>
        public override string ToString()
        {
            string output = "";

            output += "<fo:block"; //block level element shorthand


            // String.Compare against "" returns 0 for an empty string, so each check skips a field
            // that was never set.
            if (String.Compare(paddingtop, "") != 0)
            {
                output += " " + "padding-top=\"" + paddingtop + "\""; 
            }
            if (String.Compare(paddingbottom, "") != 0)
            {
                output += " " + "padding-bottom=\"" + paddingbottom + "\""; 
            }

            if (String.Compare(fontweight, "") != 0)
            {
                output += " " + "font-weight=\"" + fontweight + "\"";
            }

            if (String.Compare(textalign, "") != 0)
            {
                output += " " + "text-align=\"" + textalign + "\"";
            }

            if (String.Compare(fontsize, "") != 0)
            {
                output += " " + "font-size=\"" + fontsize + "\"";
            }

            if (String.Compare(fontfamily, "") != 0)
            {
                output += " " + "font-family=\"" + fontfamily + "\"";
            }

            if (String.Compare(lineheight, "") != 0)
            {
                output += " " + "line-height=\"" + lineheight + "\"";
            }

            if (String.Compare(color, "") != 0)
            {
                output += " " + "color=\"" + color + "\"";
            }

            if (String.Compare(wrapoption, "") != 0)
            {
                output += " " + "wrap-option=\"" + wrapoption + "\"";
            }
            output += ">"; //end of block open tag

            //add items

            foreach (XSLFO_Item item in Items)
            {
                output += item.ToString();
            }

            output += "</fo:block>";
            return output;
        }

    }

    //Footer for every page
    public class XSLFO_PageFooter
    {
        /// <summary>
        /// These children repeat on every page, because they are wrapped in static content and not
        /// in the flow.
        /// </summary>
        public List<XSLFO_Item> Items = new List<XSLFO_Item>();

        /// <summary>
        /// This is an overload and not an override of ToString, so a plain ToString() call gives
        /// the object default. With IsChildElement false, the children are wrapped in
        /// static-content for xsl-region-after, which is the page-footer area in XSL-FO. With true,
        /// only the children are returned, so they can be embedded inside another wrapper.
        /// </summary>
        public string ToString(bool IsChildElement)
        {
            string output = "";
            if (IsChildElement == false)
            {
                output += "<fo:static-content flow-name=\"xsl-region-after\">"; //This is a page footer
            }
            //...content goes here
            
            foreach (XSLFO_Item item in Items)
            {
                output += item.ToString();
            }
            if (IsChildElement == false)
            {
                output += "</fo:static-content>"; //end page footer
            }
            
            return output;
        }
    }

    //report body
    public class XSLFO_ReportBody
    {
        /// <summary>
        /// Main flow content, written in list order.
        /// </summary>
        public List<XSLFO_Item> Items = new List<XSLFO_Item>();
        /// <summary>
        /// With IsChildElement false, the children are wrapped in an fo:flow for xsl-region-body.
        /// With true, only the children are written.
        /// </summary>
        public string ToString(bool IsChildElement)
        {
            string output = "";
            if (IsChildElement == false)
            {
                output += "<fo:flow flow-name=\"xsl-region-body\">";
            }

            //...content goes here
            
            foreach (XSLFO_Item item in Items)
            {
                output += item.ToString();
            }
            // The terminator block is the last thing in the flow, so the page it lands on is the
            // last page. XSLFO_TotalPages cites its id to print that page number as the total.
            // Only this non-child form writes the block.
            if (IsChildElement == false)
            {
                //used to get total page count
                output += "<fo:block id=\"terminator\"/>";

                output += "</fo:flow>";
            }
            
            return output;
        }
    }

    /// <summary>
    /// An XSLT loop over the nodes matched by Select, an XPath expression written into the select
    /// attribute. Its children are repeated once for each matched node.
    /// </summary>
    public class XSLFO_ForEach : XSLFO_Item
    {
        public List<XSLFO_Item> Items = new List<XSLFO_Item>();

        public string Select = "";

        /// <summary>
        /// The colour for odd rows; an empty value skips the bgcolor variable entirely.
        /// </summary>
        public string AlternateRowBackground = "";

        public override string ToString()
        {
            string Output = "";
            Output += "<xsl:for-each select=\"" + Select + "\">";
            // The variable is declared before the children so that they can read it as $bgcolor.
            // position() counts from 1 inside the loop, so rows 1, 3 and 5 get
            // AlternateRowBackground and rows 2, 4 and 6 get #FFFFFF. The value is wrapped in
            // single quotes, which makes it an XPath string literal rather than a path.
            if(AlternateRowBackground != "")
            {
                Output += @"
<xsl:variable name='bgcolor'>
    <xsl:choose>
        <xsl:when test='position() mod 2 = 1'>
            <xsl:value-of select=""'" + AlternateRowBackground + @"'""/>
        </xsl:when>
        <xsl:otherwise>
            <xsl:value-of select=""'#FFFFFF'""/>
        </xsl:otherwise>
    </xsl:choose>
</xsl:variable>";
            }
            //loop thru all items
            foreach(XSLFO_Item item in Items)
            {
                Output += item.ToString();
            }
            Output += "</xsl:for-each>";
            return Output;
        }

    }

    /// <summary>
    /// An XSLT conditional: its children are output only when the XPath expression in Test is true
    /// for the current node.
    /// </summary>
    public class XSLFO_If : XSLFO_Item
    {
        public List<XSLFO_Item> Items = new List<XSLFO_Item>();

        public string Test = "";

        public override string ToString()
        {
            string Output = "";
            Output += "<xsl:if test=\"";
            Output += Test;
            Output += "\">";
            //loop thru all items
            foreach (XSLFO_Item item in Items)
            {
                Output += item.ToString();
            }
            Output += "</xsl:if>";
            return Output;
        }

    }

    /// <summary>
    /// Writes xsl:value-of, which outputs the string value of the XPath expression in Tag at
    /// transform time. For example, Tag "FarmName" gives &lt;xsl:value-of select="FarmName" /&gt;.
    /// </summary>
    public class XSLFO_ValueOf : XSLFO_Item
    {
        public string Tag = "";

        public XSLFO_ValueOf() { }
        public XSLFO_ValueOf(string Tag)
        {
            this.Tag = Tag;
        }
        public override string ToString()
        {
            string Output = "";
            Output = Output + "<xsl:value-of select=" + "\"" + Tag + "\" " + "/>";
            return Output;
        }
    }

    /// <summary>
    /// Literal text that is appended verbatim with no escaping, so it can also carry hand-written
    /// markup.
    /// </summary>
    public class XSLFO_String : XSLFO_Item
    {
        public XSLFO_String(string Text)
        {
            this.Text = Text;
        }

        public string Text = "";

        public override string ToString()
        {
            string Output = "";

            Output = Output + Text;

            return Output;
        }
    }

    /// <summary>
    /// An inline span inside a block. Each attribute is checked with IsNullOrEmpty, so a null field
    /// is left out in the same way as an empty one.
    /// </summary>
    public class XSLFO_Inline : XSLFO_Item
    {
        public string FontWeight = ""; //normal or bold
        public string FontSize = "";
        public string BackgroundColor = "";
        public string Color = "";

        // Padding and Border Properties
        public string Padding = "";
        public string PaddingLeft = "";
        public string PaddingRight = "";
        public string PaddingTop = "";
        public string PaddingBottom = "";
        public string BorderStyle = ""; // solid, dashed, etc.
        public string BorderWidth = "";
        public string BorderColor = "";
        public string BorderRadius = ""; // For rounded corners, written as an rx attribute

        public List<XSLFO_Item> Items = new List<XSLFO_Item>();

        /// <summary>
        /// Attributes come out in a fixed order: font, then colours, padding, border, and finally
        /// rx. For example, FontWeight "bold" and Color "red" give &lt;fo:inline font-weight="bold"
        /// color="red"&gt;.
        /// </summary>
        public override string ToString()
        {
            string output = "<fo:inline";

            if (!string.IsNullOrEmpty(FontWeight))
            {
                output += $" font-weight=\"{FontWeight}\"";
            }
            if (!string.IsNullOrEmpty(FontSize))
            {
                output += $" font-size=\"{FontSize}\"";
            }
            if (!string.IsNullOrEmpty(BackgroundColor))
            {
                output += $" background-color=\"{BackgroundColor}\"";
            }
            if (!string.IsNullOrEmpty(Color))
            {
                output += $" color=\"{Color}\"";
            }

            // Add padding and border attributes
            if (!string.IsNullOrEmpty(Padding))
            {
                output += $" padding=\"{Padding}\"";
            }
            if (!string.IsNullOrEmpty(PaddingLeft))
            {
                output += $" padding-left=\"{PaddingLeft}\"";
            }
            if (!string.IsNullOrEmpty(PaddingRight))
            {
                output += $" padding-right=\"{PaddingRight}\"";
            }
            if (!string.IsNullOrEmpty(PaddingTop))
            {
                output += $" padding-top=\"{PaddingTop}\"";
            }
            if (!string.IsNullOrEmpty(PaddingBottom))
            {
                output += $" padding-bottom=\"{PaddingBottom}\"";
            }
            if (!string.IsNullOrEmpty(BorderStyle))
            {
                output += $" border-style=\"{BorderStyle}\"";
            }
            if (!string.IsNullOrEmpty(BorderWidth))
            {
                output += $" border-width=\"{BorderWidth}\"";
            }
            if (!string.IsNullOrEmpty(BorderColor))
            {
                output += $" border-color=\"{BorderColor}\"";
            }
            if (!string.IsNullOrEmpty(BorderRadius))
            {
                // XSL-FO has no border radius; the value is written as an rx attribute
                output += $" rx=\"{BorderRadius}\"";
            }

            output += ">"; // Opening tag

            // Add items (content inside <fo:inline>)
            foreach (XSLFO_Item item in Items)
            {
                output += item.ToString();
            }

            output += "</fo:inline>";
            return output;
        }
    }


    /// <summary>
    /// An image element: src is written even when SRC is empty, while each sizing field is written
    /// only when it is set.
    /// </summary>
    public class XSLFO_ExternalGraphic : XSLFO_Item
    {
        public XSLFO_ExternalGraphic(string SRC)
        {
            this.SRC = SRC;
        }
        public string SRC = "";
        public string Height = "";
        public string MaxHeight = "";
        public string MaxWidth = "";
        public string ContentWidth = "";
        public string ContentHeight = "";
        public string Scaling = "";

        /// <summary>
        /// Optional attributes come out in the order height, content-width, content-height,
        /// max-width, max-height, scaling, and then the tag is self-closed.
        /// </summary>
        public override string ToString()
        {
            string Output = "";
            Output += "<fo:external-graphic src=\"" + SRC + "\"";

            if (String.Compare(Height, "") != 0)
            {
                Output += " height=\"" + Height + "\"";
            }

            if (String.Compare(ContentWidth, "") != 0)
            {
                Output += " content-width=\"" + ContentWidth + "\"";
            }
            
            if (String.Compare(ContentHeight, "") != 0)
            {
                Output += " content-height=\"" + ContentHeight + "\"";
            }

            if (String.Compare(MaxWidth, "") != 0)
            {
                Output += " max-width=\"" + MaxWidth + "\"";
            }
            if (String.Compare(MaxHeight, "") != 0)
            {
                Output += " max-height=\"" + MaxHeight + "\"";
            }

            if (String.Compare(Scaling, "") != 0)
            {
                Output += " scaling=\"" + Scaling + "\"";
            }

            Output += " " + "/>";

            return Output;
        }

    }


    /// <summary>
    /// Static content for any named region. Unlike XSLFO_PageFooter, the region comes from flowname
    /// and the wrapper is always written. It does not derive from XSLFO_Item, so it cannot sit in
    /// another element's Items list.
    /// </summary>
    public class XSLFO_StaticContent
    {
        public List<XSLFO_Item> Items = new List<XSLFO_Item>();

        public string flowname = "";

        public override string ToString()
        {
            string output = "";
            
            output += "<fo:static-content";

            // When flowname is empty, the flow-name attribute is omitted entirely.
            if (String.Compare(flowname, "") != 0)
            {
                output += " flow-name=\"" + flowname + "\"";
            } 
            output += ">"; //end of block open tag

            //add items

            foreach (XSLFO_Item item in Items)
            {
                output += item.ToString();
            }

            output += "</fo:static-content>";
            return output;
        }
    }

    /// <summary>
    /// Emits the number of the page on which this element is rendered.
    /// </summary>
    public class XSLFO_PageNumber : XSLFO_Item
    {
        public override string ToString()
        {
            string Output = "";

            Output = Output + "<fo:page-number/>";

            return Output;
        }
    }

    /// <summary>
    /// Cites the page of the terminator block that XSLFO_ReportBody writes at the end of its flow.
    /// That page is the last page, so pairing this with XSLFO_PageNumber gives "page N of M".
    /// </summary>
    public class XSLFO_TotalPages : XSLFO_Item
    {
        public override string ToString()
        {
            string Output = "";

            Output = Output + "<fo:page-number-citation ref-id=\"terminator\"/>";

            return Output;
        }
    }

    /// <summary>
    /// A block with keep-together.within-page set to always, which asks the FO processor to keep
    /// all its children on one page rather than splitting them.
    /// </summary>
    public class XSLFO_KeepTogetherBlock : XSLFO_Item
    {
        public List<XSLFO_Item> Items = new List<XSLFO_Item>();

        public override string ToString()
        {
            string Output = @"<fo:block keep-together.within-page=""always"">";
            
            foreach(XSLFO_Item item in Items)
            {
                Output += item.ToString();
            }
            
            Output += "</fo:block>";

            return Output;
        }
    }
}
