/*
 * A WinForms control paints rows of rounded, shadowed boxes, each row being one item whose first
 * sub-item is a root followed by link sub-items, and joins each root to its links with a thick
 * grey connector. OnPaint lays the boxes out horizontally or vertically, draws them through
 * DrawBox2 and DrawLinesInRectangle, and then resizes the control to fit them. Each paint also
 * rebuilds the list of clickable regions, and the mouse handlers read that list to switch the
 * cursor and report clicks to the parent view. ChainedListViewItem, ChainedListViewSubItem and
 * ChainedListViewItemCell hold the text lines, tag, selection and button flag that drive the
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Linq.Expressions;
using System.Collections.Concurrent;

namespace DalbeZo.CropRecordsChainedListView
{
  /// <summary>
  /// Layout settings are read only inside OnPaint, so changing Spacing, the sizes or the
  /// orientation takes effect at the next repaint; this class requests no repaint for those
  /// changes.
  /// </summary>
  class ChainedListViewContainer : UserControl
  {
    #region Private Variables and Structures

    private Orientation _ChainOrientation = Orientation.Horizontal;
    /// <summary>
    /// Receives the sub-item click notifications; while it is null, clicks on button cells are
    /// ignored.
    /// </summary>
    private ChainedListView _ParentChainedListView = null;

    private Font HeaderFont;
    private SolidBrush HeaderBrush;
    private SolidBrush HeaderBackgroundBrush;
    private Pen HeaderPen;

    private Font RowFont;
    private SolidBrush RowBrush;
    private SolidBrush RowBackGroundBrush;
    private Pen RowPen;
    private Pen RowLinePen;
    private SolidBrush RowLinkBrush;

    private SolidBrush LinkBrush;
    private Pen LinkPen;

    private SolidBrush LightGrayBrush;
    private SolidBrush YellowBrush;

    private SolidBrush P1_LightGreenBrush;
    private SolidBrush P1_DarkerGreenBrush;
    private SolidBrush P1_CreamBrush;
    private SolidBrush P1_LightBlueBrush;
    private SolidBrush P1_DarkerBlueBrush;
    private Font P1_NormalFont;
    private SolidBrush P1_BlackBrush;
    private SolidBrush P1_GrayBrush;
    private Pen ConnectorPen;

    private SolidBrush ChainRootBackgroundBrush;
    private SolidBrush ChainLinkBackgroundBrush;
    private SolidBrush ChainRootSelectedBrush;
    private SolidBrush ChainLinkSelectedBrush;

    /// <summary>
    /// Hit regions for the cells flagged as buttons, rebuilt on every paint, so hit testing always
    /// uses the geometry of the most recent paint.
    /// </summary>
    private List<ChainedListView_Button> buttons = new List<ChainedListView_Button>();

    #endregion

    #region Form Variables

    [DefaultValue(10),
      Description("Gets or sets the spacing between chained list view items"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Int32 Spacing
    {
      get { return _Spacing; }
      set { _Spacing = value; }
    }
    /// <summary>
    /// Used both as the outer margin of the whole drawing and as the gap between neighbouring boxes
    /// and rows.
    /// </summary>
    private Int32 _Spacing = 10;

    [Description("Gets or sets the size of the chain root element"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Size ChainRootSize
    {
      get { return _ChainRootSize; }
      set { _ChainRootSize = value; }
    }
    private Size _ChainRootSize = new Size(120, 60);

    [Description("Gets or sets the size of the chain link elements"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Size ChainLinkSize
    {
      get { return _ChainLinkSize; }
      set { _ChainLinkSize = value; }
    }
    private Size _ChainLinkSize = new Size(120, 60);

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Color ChainRootBackColor
    {
      get { return _ChainRootBackColor; }
      set
      {
        _ChainRootBackColor = value;
        // The brushes are created from the colour fields, so each colour setter rebuilds every
        // drawing tool to pick up the new value.
        InitializeDrawingTools();
      }
    }
    private Color _ChainRootBackColor = Color.FromArgb(242, 240, 223);

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Color ChainRootSelectedColor
    {
      get { return _ChainRootSelectedColor; }
      set
      {
        _ChainRootSelectedColor = value;
        InitializeDrawingTools();
      }
    }
    private Color _ChainRootSelectedColor = Color.FromArgb(142, 158, 130);

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Color ChainLinkBackColor
    {
      get { return _ChainLinkBackColor; }
      set
      {
        _ChainLinkBackColor = value;
        InitializeDrawingTools();
      }
    }
    private Color _ChainLinkBackColor = Color.FromArgb(202, 204, 182);

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public Color ChainLinkSelectedColor
    {
      get { return _ChainLinkSelectedColor; }
      set
      {
        _ChainLinkSelectedColor = value;
        InitializeDrawingTools();
      }
    }
    private Color _ChainLinkSelectedColor = Color.FromArgb(142, 158, 130);

    [DefaultValue(Orientation.Horizontal),
      Description("Gets or sets the orientation of the chain"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Orientation ChainOrientation
    {
      get { return _ChainOrientation; }
      set { _ChainOrientation = value; }
    }

    [Description("Gets or sets the parent chained list view"),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ChainedListView ParentChainedListView
    {
      get { return _ParentChainedListView; }
      set { _ParentChainedListView = value; }
    }

    BindingList<ChainedListViewItem> _Items = new BindingList<ChainedListViewItem>();
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BindingList<ChainedListViewItem> Items
    {
      get { return _Items; }
      // Assigning a new list subscribes it so that later additions, removals or changes repaint
      // the control.
      set 
      { 
        _Items = value;
        _Items.ListChanged += _Items_ListChanged;
      }
    }

    #endregion

    #region Constructors, Destructors and Public Functions

    public ChainedListViewContainer()
    {
      InitializeComponent();
      // InitializeDrawingTools runs after InitializeComponent, so the colour brushes exist before
      // the first paint.
      InitializeDrawingTools();
    }

    /// <summary>
    /// Creates every font, pen and brush used by the painting code, including the four chain
    /// brushes built from the current colour fields; every colour setter calls it again.
    /// </summary>
    private void InitializeDrawingTools()
    {
      // Double buffering avoids flicker because OnPaint redraws every box, shadow and connector on
      // each paint.
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

      // Set up the drawing tools
      HeaderFont = new Font("Arial", 10, FontStyle.Bold);
      HeaderBrush = new SolidBrush(Color.Black);
      HeaderPen = new Pen(HeaderBrush, 1);
      HeaderBackgroundBrush = new SolidBrush(Color.Green);

      RowFont = new Font("Arial", 10, FontStyle.Bold);
      RowBrush = new SolidBrush(Color.Black);
      RowPen = new Pen(RowBrush, 1);
      RowBackGroundBrush = new SolidBrush(Color.White);
      RowLinePen = new Pen(Color.LightBlue, 1);
      RowLinkBrush = new SolidBrush(Color.LightGray);

      LinkBrush = new SolidBrush(Color.Green);
      LinkPen = new Pen(LinkBrush, 1);

      LightGrayBrush = new SolidBrush(Color.LightGray);
      YellowBrush = new SolidBrush(Color.Wheat);

      P1_LightGreenBrush = new SolidBrush(Color.FromArgb(202, 204, 182));
      P1_DarkerGreenBrush = new SolidBrush(Color.FromArgb(142, 158, 130));
      P1_CreamBrush = new SolidBrush(Color.FromArgb(242, 240, 223));
      P1_LightBlueBrush = new SolidBrush(Color.FromArgb(169, 193, 217));
      P1_DarkerBlueBrush = new SolidBrush(Color.FromArgb(96, 120, 144));
      P1_NormalFont = new Font("Arial", 10, FontStyle.Regular);
      P1_BlackBrush = new SolidBrush(Color.Black);
      P1_GrayBrush = new SolidBrush(Color.DarkGray);
      ConnectorPen = new Pen(P1_GrayBrush, 3);

      ChainRootBackgroundBrush = new SolidBrush(_ChainRootBackColor);
      ChainLinkBackgroundBrush = new SolidBrush(_ChainLinkBackColor);
      ChainRootSelectedBrush = new SolidBrush(_ChainRootSelectedColor);
      ChainLinkSelectedBrush = new SolidBrush(_ChainLinkSelectedColor);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Any change to the bound item list only requests a repaint; layout and hit regions are then
    /// rebuilt in OnPaint.
    /// </summary>
    private void _Items_ListChanged(object sender, ListChangedEventArgs e)
    {
      Invalidate();
    }

    #endregion

    #region Form Overrides

    /// <summary>
    /// Walks every item and sub-item, placing boxes with a moving pen position (Draw_X, Draw_Y) and
    /// tracking the furthest right and bottom edges, so the control can be resized to its content
    /// at the end.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      // Starting extents of 10 mean an empty item list shrinks the control to 10 by 10 pixels.
      Int32 ChainedListView_Width = 10;
      Int32 ChainedListView_Height = 10;

      base.OnPaint(e);

      e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

      // Clearing before drawing keeps hit regions from earlier layouts out of the new list.
      buttons.Clear();

      // Dimensions
      Int32 Cell_Spacing = _Spacing;
      // Passed to DrawBox2 as the corner radius of each box.
      Int32 Cell_Padding = 10;

      Int32 Root_Width = _ChainRootSize.Width;
      Int32 Root_Height = _ChainRootSize.Height;

      Int32 Link_Width = _ChainLinkSize.Width;
      Int32 Link_Height = _ChainLinkSize.Height;

      Int32 Initial_X = Cell_Spacing;
      Int32 Initial_Y = Cell_Spacing;

      Int32 Draw_X = Initial_X;
      Int32 Draw_Y = Initial_Y;

      // In a vertical chain both widths become the larger of the two, so roots and links in a
      // column line up and each column advances by the same step.
      if (_ChainOrientation == Orientation.Vertical)
      {
        if (Root_Width > Link_Width)
        {
          Link_Width = Root_Width;
        }
        if (Link_Width > Root_Width)
        {
          Root_Width = Link_Width;
        }
      }

      foreach (ChainedListViewItem Item in _Items)
      {
        foreach (ChainedListViewSubItem SubItem in Item.SubItems)
        {
          // A root starts a new chain: it resets the position along the chain, draws the
          // connector, then draws its own box.
          if (SubItem.SubItemType == ChainedListViewSubItemType.Root)
          {
            if (_ChainOrientation == Orientation.Horizontal)
            {
              Draw_X = Initial_X;
              Point Point1 = new Point(Draw_X + (Root_Width / 2), Draw_Y + (Root_Height / 2));
              // The end point is the centre of the last link, assuming the links follow the root.
              // With a root and two links, widths of 120 and spacing of 10, the end is Draw_X +
              // 120 + 2*10 + 1.5*120 = Draw_X + 320, the middle of the box spanning Draw_X + 260
              // to + 380. With only a root, the end equals the start.
              Point Point2 = new Point(Draw_X + Root_Width + ((Item.SubItems.Count - 1) * Cell_Spacing) + Convert.ToInt16(((Convert.ToDouble(Item.SubItems.Count - 1) - 0.5) * Convert.ToDouble(Link_Width))), Draw_Y + (Root_Height / 2));

              // The connector is painted before the boxes so the boxes cover it and only the parts
              // between them show.
              e.Graphics.DrawLine(ConnectorPen, Point1, Point2);
            }
            else
            {
              Draw_Y = Initial_Y;
              Point Point1 = new Point(Draw_X + (Root_Width / 2), Draw_Y + (Root_Height / 2));
              Point Point2 = new Point(Draw_X + (Root_Width / 2), Draw_Y + Root_Height + ((Item.SubItems.Count - 1) * Cell_Spacing) + Convert.ToInt16(((Convert.ToDouble(Item.SubItems.Count - 1) - 0.5) * Convert.ToDouble(Link_Height))));

              e.Graphics.DrawLine(ConnectorPen, Point1, Point2);
            }

            // The right and bottom edges of the box plus one spacing become the candidate control
            // size, which leaves a margin after the last box.
            Int32 x = Draw_X + Root_Width + Cell_Spacing;
            Int32 y = Draw_Y + Root_Height + Cell_Spacing;
            if (x > ChainedListView_Width)
            {
              ChainedListView_Width = x;
            }
            if (y > ChainedListView_Height)
            {
              ChainedListView_Height = y;
            }

            // Selected sub-items use the selected colour, others the normal root colour.
            Brush ast_color = SubItem.Selected ? ChainRootSelectedBrush : ChainRootBackgroundBrush;
            // DrawBox2 draws the box and returns its outline path, which is kept as the hit region
            // when the cell is a button.
            System.Drawing.Drawing2D.GraphicsPath aGraphicsPath = this.DrawBox2(e, new Rectangle(Draw_X, Draw_Y, Root_Width, Root_Height), Cell_Padding, RowPen, ast_color, SubItem.Cell.Lines);
            if (SubItem.Cell.IsButton)
            {
              buttons.Add(new ChainedListView_Button(aGraphicsPath, SubItem));
            }
            // Moves the pen position along the chain to where the next box starts.
            if (_ChainOrientation == Orientation.Horizontal)
            {
              Draw_X = Draw_X + Root_Width + Cell_Spacing;
            }
            else
            {
              Draw_Y = Draw_Y + Root_Height + Cell_Spacing;
            }
          }
          else
          {
            // Links follow the same steps as the root but use the link size and link brushes and
            // draw no connector.
            Int32 x = Draw_X + Link_Width + Cell_Spacing;
            Int32 y = Draw_Y + Link_Height + Cell_Spacing;
            if (x > ChainedListView_Width)
            {
              ChainedListView_Width = x;
            }
            if (y > ChainedListView_Height)
            {
              ChainedListView_Height = y;
            }

            Brush ast_color = SubItem.Selected ? ChainLinkSelectedBrush : ChainLinkBackgroundBrush;
            System.Drawing.Drawing2D.GraphicsPath aGraphicsPath = this.DrawBox2(e, new Rectangle(Draw_X, Draw_Y, Link_Width, Link_Height), Cell_Padding, RowPen, ast_color, SubItem.Cell.Lines);
            if (SubItem.Cell.IsButton)
            {
              buttons.Add(new ChainedListView_Button(aGraphicsPath, SubItem));
            }
            if (_ChainOrientation == Orientation.Horizontal)
            {
              Draw_X = Draw_X + Link_Width + Cell_Spacing;
            }
            else
            {
              Draw_Y = Draw_Y + Link_Height + Cell_Spacing;
            }
          }
        }

        // After an item, the next chain starts one root height (horizontal) or one root width
        // (vertical) plus spacing further on, whatever the link size.
        if (_ChainOrientation == Orientation.Horizontal)
        {
          Draw_Y = Draw_Y + Root_Height + Cell_Spacing;
        }
        else
        {
          Draw_X = Draw_X + Root_Width + Cell_Spacing;
        }
      }

      // The control sizes itself to the laid-out content rather than clipping or scrolling it.
      if (ChainedListView_Width != this.Width)
      {
        this.Width = ChainedListView_Width;
      }
      if (ChainedListView_Height != this.Height)
      {
        this.Height = ChainedListView_Height;
      }
    }
    /// <summary>
    /// Builds a rounded rectangle using radius as the corner radius, paints a soft shadow offset by
    /// 3 pixels, then the outline, the fill and the centred text. It returns the unshifted path for
    /// hit testing.
    /// </summary>
    protected System.Drawing.Drawing2D.GraphicsPath DrawBox2(PaintEventArgs e, Rectangle r, Int32 radius, Pen p, Brush FillBrush, List<String> lines)
    {
      System.Drawing.Drawing2D.GraphicsPath aGraphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
      // Straight edges and quarter arcs are added clockwise from the top-left corner. The arcs use
      // 2*radius squares whose sweep angles go 270, 0, 90 and 180 degrees to turn each corner.
      aGraphicsPath.AddLine(r.X + radius, r.Y, r.X + r.Width - (radius * 2), r.Y);
      aGraphicsPath.AddArc(r.X + r.Width - (radius * 2), r.Y, radius * 2, radius * 2, 270, 90);
      aGraphicsPath.AddLine(r.X + r.Width, r.Y + radius, r.X + r.Width, r.Y + r.Height - (radius * 2));
      aGraphicsPath.AddArc(r.X + r.Width - (radius * 2), r.Y + r.Height - (radius * 2), radius * 2, radius * 2, 0, 90);
      aGraphicsPath.AddLine(r.X + r.Width - (radius * 2), r.Y + r.Height, r.X + radius, r.Y + r.Height);
      aGraphicsPath.AddArc(r.X, r.Y + r.Height - (radius * 2), radius * 2, radius * 2, 90, 90);
      aGraphicsPath.AddLine(r.X, r.Y + r.Height - (radius * 2), r.X, r.Y + radius);
      aGraphicsPath.AddArc(r.X, r.Y, radius * 2, radius * 2, 180, 90);
      aGraphicsPath.CloseFigure();

      // Translation matrix to offset a graphic for "shadow" effect
      System.Drawing.Drawing2D.Matrix translateMatrix = new System.Drawing.Drawing2D.Matrix();
      // The shadow is a copy of the outline shifted 3 pixels right and down; the returned path
      // itself stays unshifted.
      translateMatrix.Translate(3, 3);

      System.Drawing.Drawing2D.GraphicsPath pathClone = (System.Drawing.Drawing2D.GraphicsPath)aGraphicsPath.Clone();
      pathClone.Transform(translateMatrix);
      using (System.Drawing.Drawing2D.PathGradientBrush pthGrBrush = new System.Drawing.Drawing2D.PathGradientBrush(pathClone))
      {
        // set the wrap mode so the background is drawn correctly
        pthGrBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;

        // create a color blend to control the transparency levels
        System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend(3);
        colorBlend.Colors = new Color[]
          {
              Color.Transparent,
              Color.FromArgb(180, Color.DimGray),
              Color.FromArgb(180, Color.DimGray)
          };
        // For a path gradient, position 0 is the outline and 1 is the centre, so the shadow is
        // clear at its rim and reaches semi-transparent grey one tenth of the way in.
        colorBlend.Positions = new float[] {0, 0.1f, 1};

        // set the InterpolationColors property to the color blend
        pthGrBrush.InterpolationColors = colorBlend;

        // draw the path
        e.Graphics.FillPath(pthGrBrush, pathClone);
      }

      // The shadow goes first so the box covers all of it except the offset rim.
      e.Graphics.DrawPath(p, aGraphicsPath);
      e.Graphics.FillPath(FillBrush, aGraphicsPath);
      // Text uses the fixed regular font and black brush with 2 pixels of padding, not the radius
      // used for the corners.
      DrawLinesInRectangle(e, r, P1_NormalFont, P1_BlackBrush, 2, lines);

      return aGraphicsPath;
    }
    /// <summary>
    /// Joins the lines with newlines into one string and draws it centred both ways inside the
    /// padded rectangle; an empty list draws nothing.
    /// </summary>
    protected void DrawLinesInRectangle(PaintEventArgs e, Rectangle r, Font font, Brush brush, Int32 padding, List<String> lines)
    {
      if (lines.Count > 0)
      {
        Rectangle paddedRectangle = this.GetPaddedRectangle(r, padding);

        // Each line after the first gets a newline in front of it, so the text has no trailing
        // line break.
        String RowString = "";
        foreach (String Line in lines)
        {
          if (RowString != "")
          {
            RowString += Environment.NewLine;
          }

          RowString += Line;
        }

        // FitBlackBox lets glyphs extend past the layout rectangle instead of being clipped at its
        // edges.
        StringFormat aStringFormat = new StringFormat(StringFormatFlags.FitBlackBox);

        aStringFormat.LineAlignment = StringAlignment.Center;
        aStringFormat.Alignment = StringAlignment.Center;

        e.Graphics.DrawString(RowString, font, brush, paddedRectangle, aStringFormat);
      }
    }
    /// <summary>
    /// Shrinks the rectangle by padding on every side; 120 by 60 at (0,0) with padding 2 becomes
    /// 116 by 56 at (2,2).
    /// </summary>
    protected Rectangle GetPaddedRectangle(Rectangle r, Int32 padding)
    {
      return new Rectangle(r.X + padding, r.Y + padding, r.Width - (padding * 2), r.Height - (padding * 2));
    }
    /// <summary>
    /// Returns one measured size per line, in the same order as the input.
    /// </summary>
    protected List<SizeF> MeasureLines(PaintEventArgs e, List<String> lines, Font font)
    {
      List<SizeF> anArray = new List<SizeF>();

      foreach (String Line in lines)
      {
        anArray.Add(e.Graphics.MeasureString(Line, font));
      }

      return anArray;
    }
    /// <summary>
    /// Height is padding plus each line's height plus padding, and width is the widest line plus
    /// padding on both sides. Lines measuring 50x15 and 70x15 with padding 2 give 74 by 36. An
    /// empty list gives width 2*padding and height 0.
    /// </summary>
    protected SizeF MinimumBoundingBox(PaintEventArgs e, List<String> lines, Font font, Int32 padding)
    {
      SizeF aSizeF = new SizeF();

      List<SizeF> Array = this.MeasureLines(e, lines, font);
      if (Array.Count > 0)
      {
        aSizeF.Height += padding;
        foreach (SizeF MeasurementSizeF in Array)
        {
          if (MeasurementSizeF.Width > aSizeF.Width)
          {
            aSizeF.Width = MeasurementSizeF.Width;
          }
          aSizeF.Height += MeasurementSizeF.Height + padding;
        }
      }
      aSizeF.Width += 2 * padding;

      return aSizeF;
    }

    #endregion

    /// <summary>
    /// Shows the hand cursor while the pointer is inside any button region from the last paint,
    /// otherwise the arrow.
    /// </summary>
    private void ChainedListViewContainer_MouseMove(object sender, MouseEventArgs e)
    {
      Boolean IsOverButton = false;

      Point aPoint = new Point(e.X, e.Y);
      foreach (ChainedListView_Button ChainedListView_Button in buttons)
      {
        if (ChainedListView_Button.MouseIsOverButton(aPoint))
        {
          IsOverButton = true;
          break;
        }
      }

      if (IsOverButton)
      {
        // The cursor is only assigned when it differs from the wanted one.
        if (Cursor.Current != Cursors.Hand)
        {
          Cursor.Current = Cursors.Hand;
        }
      }
      else
      {
        if (Cursor.Current != Cursors.Arrow)
        {
          Cursor.Current = Cursors.Arrow;
        }
      }
    }

    /// <summary>
    /// Finds the first button region containing the click and passes its sub-item to the parent
    /// view. Overlapping regions resolve in paint order, and only one sub-item is reported per
    /// click.
    /// </summary>
    private void ChainedListViewContainer_MouseClick(object sender, MouseEventArgs e)
    {

      Point aPoint = new Point(e.X, e.Y);
      foreach (ChainedListView_Button ChainedListView_Button in buttons)
      {
        if (ChainedListView_Button.MouseIsOverButton(aPoint))
        {
          if (_ParentChainedListView == null)
          {
            break;
          }
          _ParentChainedListView.RaiseSubItemClickedHandlerEvent(ChainedListView_Button.ChainedListViewSubItem);
          break;
        }
      }
    }

    #region Windows Generated Code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here; the fonts, pens and brushes are left to the
      // base Dispose.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Name = "ChainedListViewContainer";
      this.MouseClick += new MouseEventHandler(this.ChainedListViewContainer_MouseClick);
      this.MouseMove += new MouseEventHandler(this.ChainedListViewContainer_MouseMove);
      this.ResumeLayout(false);
    }

    #endregion
  }
  #region ChainedListViewItem
  /// <summary>
  /// One chain: its SubItems hold the root followed by its links, in drawing order.
  /// </summary>
  [SerializableAttribute()]
  public class ChainedListViewItem
  {
    private BindingList<ChainedListViewSubItem> _SubItems = new BindingList<ChainedListViewSubItem>();
    public BindingList<ChainedListViewSubItem> SubItems
    {
      get { return _SubItems; }
      set { _SubItems = value; }
    }

    /// <summary>
    /// The item's tag is stored on its first sub-item, which is the root when a text or lines
    /// constructor built the item. With no sub-items the getter returns null and the setter does
    /// nothing.
    /// </summary>
    public System.Object Tag
    {
      get { if (_SubItems.Count > 0) return _SubItems[0].Tag; else return null; }
      set { if (_SubItems.Count > 0) _SubItems[0].Tag = value; }
    }

    /// <summary>
    /// Leaves SubItems empty, so callers must add a root themselves for the chain to get a
    /// connector.
    /// </summary>
    public ChainedListViewItem()
      : base()
    {
    }

    public ChainedListViewItem(System.String Text)
      : this(Text, false, null)
    {
    }

    public ChainedListViewItem(List<string> Lines)
      : this(Lines, false, null)
    {
    }

    public ChainedListViewItem(System.String Text, System.Boolean IsButton)
      : this(Text, IsButton, null)
    {
    }

    public ChainedListViewItem(List<string> Lines, System.Boolean IsButton)
      : this(Lines, IsButton, null)
    {
    }

    /// <summary>
    /// Each text or lines constructor adds exactly one sub-item, typed as the root, through the
    /// internal sub-item constructors.
    /// </summary>
    public ChainedListViewItem(System.String Text, System.Boolean IsButton, System.Object Tag)
      : base()
    {
      this.SubItems.Add(new ChainedListViewSubItem(Text, IsButton, Tag, ChainedListViewSubItemType.Root));
    }

    public ChainedListViewItem(List<string> Lines, System.Boolean IsButton, System.Object Tag)
      : base()
    {
      this.SubItems.Add(new ChainedListViewSubItem(Lines, IsButton, Tag, ChainedListViewSubItemType.Root));
    }
  }
  #endregion

  #region ChainedListViewItemCell
  /// <summary>
  /// Content of one box: the text lines to draw, whether it acts as a button, and a caller-owned
  /// tag.
  /// </summary>
  public class ChainedListViewItemCell
  {
    private System.Boolean _IsButton;
    private System.Object _Tag;

    private List<String> _Lines = new List<String>();
    public List<String> Lines
    {
      get { return _Lines; }
      set { _Lines = value; }
    }

    public System.Boolean IsButton
    {
      get { return _IsButton; }
      set { _IsButton = value; }
    }

    public System.Object Tag
    {
      get { return _Tag; }
      set { _Tag = value; }
    }

    public ChainedListViewItemCell()
      : base()
    {
    }

    public ChainedListViewItemCell(System.String Line)
      : base()
    {
      this._Lines.Add(Line);
    }

    /// <summary>
    /// The passed list itself is stored, not copied, so later changes made through the caller's
    /// reference show up in the cell.
    /// </summary>
    public ChainedListViewItemCell(List<String> Lines)
      : base()
    {
      this._Lines = Lines;
    }

    public ChainedListViewItemCell(System.String Line, System.Boolean IsButton)
      : base()
    {
      this._Lines.Add(Line);
      this._IsButton = IsButton;
    }

    public ChainedListViewItemCell(List<String> Lines, System.Boolean IsButton)
      : base()
    {
      this._Lines = Lines;
      this._IsButton = IsButton;
    }
  }
  #endregion

  #region ChainedListViewSubItem
  /// <summary>
  /// One box in a chain. Its tag is stored on its cell, and its type decides root or link drawing.
  /// </summary>
  [SerializableAttribute()]
  public class ChainedListViewSubItem
  {
    private ChainedListViewItemCell _Cell = new ChainedListViewItemCell();
    internal ChainedListViewItemCell Cell
    {
      get { return _Cell; }
      set { _Cell = value; }
    }

    public System.Object Tag
    {
      get { return _Cell.Tag; }
      set { _Cell.Tag = value; }
    }

    /// <summary>
    /// Defaults to Link; only the internal constructors can set Root, and ChainedListViewItem uses
    /// them to create the root.
    /// </summary>
    private ChainedListViewSubItemType _SubItemType = ChainedListViewSubItemType.Link;
    internal ChainedListViewSubItemType SubItemType
    {
      get { return _SubItemType; }
      set { _SubItemType = value; }
    }

    /// <summary>
    /// Chooses the selected brush for the box on the next paint.
    /// </summary>
    private Boolean _Selected;
    public Boolean Selected
    {
      get { return _Selected; }
      set { _Selected = value; }
    }

    public ChainedListViewSubItem()
      : base()
    {
    }

    public ChainedListViewSubItem(System.String Text)
      : base()
    {
      this._Cell.Lines.Add(Text);
    }

    public ChainedListViewSubItem(List<String> Lines)
      : base()
    {
      this._Cell.Lines = Lines;
    }

    public ChainedListViewSubItem(System.String Text, System.Object Tag)
      : base()
    {
      this._Cell.Lines.Add(Text);
      this._Cell.Tag = Tag;
    }

    public ChainedListViewSubItem(List<String> Lines, System.Object Tag)
      : base()
    {
      this._Cell.Lines = Lines;
      this._Cell.Tag = Tag;
    }

    public ChainedListViewSubItem(System.String Text, System.Boolean IsButton)
      : base()
    {
      this._Cell.Lines.Add(Text);
      this._Cell.IsButton = IsButton;
    }

    public ChainedListViewSubItem(List<String> Lines, System.Boolean IsButton)
      : base()
    {
      this._Cell.Lines = Lines;
      this._Cell.IsButton = IsButton;
    }

    public ChainedListViewSubItem(System.String Text, System.Boolean IsButton, System.Object Tag)
      : base()
    {
      this._Cell.Lines.Add(Text);
      this._Cell.IsButton = IsButton;
      this._Cell.Tag = Tag;
    }

    /// <summary>
    /// The public lines constructor always creates a link by passing Link to the internal
    /// constructor.
    /// </summary>
    public ChainedListViewSubItem(List<String> Lines, System.Boolean IsButton, System.Object Tag) : this(Lines, IsButton, Tag, ChainedListViewSubItemType.Link)
    {
    }
    internal ChainedListViewSubItem(System.String Text, System.Boolean IsButton, System.Object Tag, ChainedListViewSubItemType SubItemType)
      : base()
    {
      this._Cell.Lines.Add(Text);
      this._Cell.IsButton = IsButton;
      this._Cell.Tag = Tag;
      this._SubItemType = SubItemType;
    }

    internal ChainedListViewSubItem(List<String> Lines, System.Boolean IsButton, System.Object Tag, ChainedListViewSubItemType SubItemType)
      : base()
    {
      this._Cell.Lines = Lines;
      this._Cell.IsButton = IsButton;
      this._Cell.Tag = Tag;
      this._SubItemType = SubItemType;
    }
  }
  #endregion

  #region ChainedListView_Button
  /// <summary>
  /// Pairs a painted box outline with its sub-item so mouse positions can be matched back to the
  /// cell they fall in.
  /// </summary>
  class ChainedListView_Button
  {
    private System.Drawing.Drawing2D.GraphicsPath graphicsPath;

    private ChainedListViewSubItem _ChainedListViewSubItem;
    public ChainedListViewSubItem ChainedListViewSubItem
    {
      get { return _ChainedListViewSubItem; }
      set { _ChainedListViewSubItem = value; }
    }

    internal ChainedListView_Button()
    {
    }

    internal ChainedListView_Button(System.Drawing.Drawing2D.GraphicsPath GraphicsPath, ChainedListViewSubItem chainedListViewSubItem)
    {
      this.graphicsPath = GraphicsPath;
      this._ChainedListViewSubItem = chainedListViewSubItem;
    }

    /// <summary>
    /// IsVisible tests the filled interior of the rounded outline, so the whole box counts as the
    /// button and not just its border.
    /// </summary>
    internal bool MouseIsOverButton(System.Drawing.Point point)
    {
      return this.graphicsPath.IsVisible(point);
    }
  }
  #endregion
}
