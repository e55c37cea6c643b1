/*
 * Lists candidate product totals for a spray job so the user can pick one that is easy to measure,
 * and reports the choice back to the caller. SetFieldInfo stores acres, rate and units in the
 * underscore fields, and PopulateList asks Spraying_Helper for the exact total, then adds
 * whole-unit and checkbox-selected fractional totals around it, each paired with the per-acre rate
 * it implies. A list click copies a row's total, and optionally its rate, into the fields and text
 * boxes. Either update button raises OnOkClicked with those fields and then hides the control.
 */
using System.ComponentModel;
using CropRecordsPCL.Models.Spraying;
using System.Drawing;
using System.Windows.Forms;

namespace DalbeZo.Views;
public class RecommendedHerbicideTotalsCalculator : UserControl
{
    private IContainer components;
    private TextBox textBoxAcres;
    private Label label1;
    private Label label7;
    private TextBox textBoxTotalRequiredUnit;
    private Label label6;
    private TextBox textBoxTotalRequired;
    private Label label2;
    private TextBox textBoxRateUnit;
    private Label label3;
    private TextBox textBoxRate;
    private Button buttonCancel;
    private Button buttonOk;
    private ListView listViewCaseOptions;
    private ColumnHeader columnHeaderTotalRequired;
    private ColumnHeader columnHeaderEffectiveRate;
    /// <summary>
    /// Candidate totals for the current list. It is cleared and refilled on every PopulateList
    /// call, and the Contains checks keep each value in it once.
    /// </summary>
    private List<double> Rates = [];
    private CheckBox checkBoxHalves;
    private CheckBox checkBoxQuarters;
    private CheckBox checkBoxThirds;
    private CheckBox checkBoxEighths;
    private CheckBox checkBoxTenths;
    private ColumnHeader columnHeaderExact;
    private CheckBox checkBoxChangeRate;
    private Button button1;

    /// <summary>
    /// State shared by SetFieldInfo, PopulateList, the list click and both buttons. List clicks
    /// change the rate and total values, and PopulateList replaces the total unit with the unit the
    /// helper returns.
    /// </summary>
    private double _Acres = 0;
    private double _Rate = 0;
    private string _RateUnit;
    private double _TotalRequired = 0;
    private string _TotalUnit;

    public RecommendedHerbicideTotalsCalculator()
    {
        InitializeComponent();
    }

    private void buttonCancel_Click(object sender, EventArgs e) => Visible = false;

    private void RecommendedHerbicideTotalsCalculator_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Shows acres, rate and total with at most two decimals. The list does not use the
    /// TotalRequired passed in: PopulateList works the total out again from rate, unit and acres.
    /// </summary>
    public void SetFieldInfo(double Acres, double Rate, string RateUnit, double TotalRequired, string TotalUnit)
    {
        _Acres = Acres;
        _Rate = Rate;
        _RateUnit = RateUnit;
        _TotalRequired = TotalRequired;
        _TotalUnit = TotalUnit;

        textBoxAcres.Text = _Acres.ToString("0.##");
        textBoxRate.Text = _Rate.ToString("0.##");
        textBoxRateUnit.Text = _RateUnit;
        textBoxTotalRequired.Text = _TotalRequired.ToString("0.##");
        textBoxTotalRequiredUnit.Text = _TotalUnit;

        PopulateList();
    }

    private void PopulateList()
    {
        listViewCaseOptions.Items.Clear();
        double ExactTotal = 0;

        RateTotal totalproducts = Spraying_Helper.GetTotalProduct(_Rate, _RateUnit, _Acres);

        ExactTotal = totalproducts.TotalQuantityOfProduct;
        // Rounds to three decimals through a string round trip, so the exact total can match
        // candidates in Contains and in the "Exact" test below.
        ExactTotal = double.Parse(ExactTotal.ToString("0.###"));

        // The helper decides the total's unit, which may differ from the rate unit, so the shown
        // unit is updated to match.
        _TotalUnit = totalproducts.TotalQuantityUnit;
        textBoxTotalRequiredUnit.Text = _TotalUnit;

        Rates.Clear();
        if (!Rates.Contains(ExactTotal))
        {
            Rates.Add(ExactTotal);
        }

        // Adds the whole units on either side. For example, 7.3 gives 7 and 8. A whole total such
        // as 7 adds no 8, and a total below 1 adds no 0.
        double FullTotal = Math.Floor(ExactTotal);

        if (FullTotal > 0 && !Rates.Contains(FullTotal))
        {
            Rates.Add(FullTotal);
        }

        if (FullTotal != ExactTotal && !Rates.Contains(FullTotal + 1))
        {
            Rates.Add(FullTotal + 1);
        }
       
        if (checkBoxHalves.Checked)
        {
            double unit = 0.5;
            // Rounds down to the nearest half. For example, 7.3 gives floor(14.6) = 14, so the
            // value is 7, which is already listed, and nexthalf is 7.5. The next value is added
            // without the three-decimal rounding.
            double halfway = Math.Floor((1 / unit) * ExactTotal) * unit;
            halfway = double.Parse((halfway).ToString("0.###"));

            double nexthalf = halfway + unit;
           
            if (halfway > 0 && !Rates.Contains(halfway))
            {
                Rates.Add(halfway);
            }

            if (nexthalf > 0 && !Rates.Contains(nexthalf))
            {
                Rates.Add(nexthalf);
            }
        }

        if (checkBoxQuarters.Checked)
        {
            double unit = 0.25;
            // With 7.3, floor(29.2) = 29 gives 7.25. The next quarter, 7.5, is skipped if halves
            // already added it.
            double quarterway = Math.Floor((1 / unit) * ExactTotal) * unit;
            quarterway = double.Parse((quarterway).ToString("0.###"));

            double nextquarter = quarterway + unit;
      
            if (quarterway > 0 && !Rates.Contains(quarterway))
            {
                Rates.Add(quarterway);
            }

            if (nextquarter > 0 && !Rates.Contains(nextquarter))
            {
                Rates.Add(nextquarter);
            }
        }

        if (checkBoxThirds.Checked)
        {
            // A third cannot be held exactly in a double, so both candidates can carry long
            // fractions. That is why the floored value is rounded to three decimals, while the
            // next third keeps full precision and only its display is rounded.
            double unit = 0.3333333333333333;
            double thirds = Math.Floor((1 / unit) * ExactTotal) * unit;
            thirds = double.Parse((thirds).ToString("0.###"));

            double nextthird = thirds + unit;

            if (thirds > 0 && !Rates.Contains(thirds))
            {
                Rates.Add(thirds);
            }

            if (nextthird > 0 && !Rates.Contains(nextthird))
            {
                Rates.Add(nextthird);
            }
        }

        if (checkBoxEighths.Checked)
        {
            double unit = 0.125;
            double eighths = Math.Floor((1 / unit) * ExactTotal) * unit;
            eighths = double.Parse((eighths).ToString("0.###"));

            double nexteight = eighths + unit;

            if (eighths > 0 && !Rates.Contains(eighths))
            {
                Rates.Add(eighths);
            }

            if (nexteight > 0 && !Rates.Contains(nexteight))
            {
                Rates.Add(nexteight);
            }
        }

        if (checkBoxTenths.Checked)
        {
            double unit = 0.1;
            double tenths = Math.Floor((1 / unit) * ExactTotal) * unit;
            tenths = double.Parse((tenths).ToString("0.###"));

            double nexttenth = tenths + unit;

            if (tenths > 0 && !Rates.Contains(tenths))
            {
                Rates.Add(tenths);
            }

            if (nexttenth > 0 && !Rates.Contains(nexttenth))
            {
                Rates.Add(nexttenth);
            }
        }

        // Sorts ascending, so rows run from the smallest to the largest total whatever order the
        // blocks added them in.
        Rates.Sort();

        foreach (var t in Rates)
        {
            ListViewItem li = new ListViewItem(t.ToString("0.###") + " " + _TotalUnit);

            // Turns each candidate total back into the per-acre rate it would mean over these
            // acres. That rate goes into the third column and into the row's Tag.
            StandardRateStub ActualRate = Spraying_Helper.GetActualRate(t, _TotalUnit, _Acres);

            RateAndTotal rt = new RateAndTotal();
            rt.Rate = ActualRate;
            rt.Total.TotalQuantityUnit = _TotalUnit;
            rt.Total.TotalQuantityOfProduct = t;

            li.Tag = rt;

            // The exact match works only because ExactTotal was rounded the same way the
            // candidates were.
            if (t == ExactTotal)
            {
                li.SubItems.Add("Exact");
            }
            else
            {
                li.SubItems.Add("");
            }

            li.SubItems.Add(ActualRate.Rate.ToString("0.###") + " " + ActualRate.RateUnit);

            listViewCaseOptions.Items.Add(li);
        }
    }

    private void checkBoxHalves_CheckedChanged(object sender, EventArgs e) => PopulateList();
    private void checkBoxThirds_CheckedChanged(object sender, EventArgs e) => PopulateList();
    private void checkBoxQuarters_CheckedChanged(object sender, EventArgs e) => PopulateList();
    private void checkBoxEighths_CheckedChanged(object sender, EventArgs e) => PopulateList();
    private void checkBoxTenths_CheckedChanged(object sender, EventArgs e) => PopulateList();

    /// <summary>
    /// Rows carry a RateAndTotal in Tag. Any failure while reading it is swallowed, which leaves
    /// the fields and boxes as they were.
    /// </summary>
    private void listViewCaseOptions_Click(object sender, EventArgs e)
    {
        if (listViewCaseOptions.SelectedItems.Count > 0)
        {
            try
            {
                RateAndTotal rt = (RateAndTotal)listViewCaseOptions.SelectedItems[0].Tag;

                _TotalRequired = rt.Total.TotalQuantityOfProduct;
                textBoxTotalRequired.Text = _TotalRequired.ToString("0.###");
                _TotalUnit = rt.Total.TotalQuantityUnit;
                textBoxTotalRequiredUnit.Text = _TotalUnit;

                // When this box is unchecked, only the total follows the selected row and the rate
                // stays as it was.
                if (checkBoxChangeRate.Checked)
                {
                    _Rate = rt.Rate.Rate;
                    textBoxRate.Text = _Rate.ToString("0.###");

                    _RateUnit = rt.Rate.RateUnit;
                    textBoxRateUnit.Text = _RateUnit;
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// UpdateRate tells the subscriber whether to apply the rate as well as the total.
    /// </summary>
    public delegate void OnOkClickedHandler(double Rate, string RateUnit, double TotalRequired, string TotalUnit, bool UpdateRate);
    public event OnOkClickedHandler OnOkClicked;

    private void buttonOk_Click(object sender, EventArgs e)
    {
        if (OnOkClicked != null)
        {
            double tr = _TotalRequired;
            try
            {
                 // The total is read back from the editable text box, so anything typed by hand
                 // wins over the list choice. Text that cannot be parsed keeps the current total.
                 tr = double.Parse(textBoxTotalRequired.Text);
            }
            catch { }
            // Sends UpdateRate as false. The rate sent may still have been changed by an earlier
            // list click if the change-rate box was checked.
            OnOkClicked(_Rate, _RateUnit, tr, _TotalUnit, false);
        }
        Visible = false;
    }

    /// <summary>
    /// Works the same as buttonOk_Click, except that it sends UpdateRate as true.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        if (OnOkClicked != null)
        {
            double tr = _TotalRequired;
            try
            {
                tr = double.Parse(textBoxTotalRequired.Text);
            }
            catch { }
            OnOkClicked(_Rate, _RateUnit, tr, _TotalUnit, true);
        }
        Visible = false;
    }

    protected override void Dispose(bool disposing)
    {
        // Only the components container is disposed here. Child controls are released by
        // base.Dispose through the Controls collection.
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The CheckedChanged handlers are attached after each default Checked value
    /// is set, so building the control does not call PopulateList before SetFieldInfo.
    /// </summary>
    private void InitializeComponent()
    {
        textBoxAcres = new TextBox();
        label1 = new Label();
        label7 = new Label();
        textBoxTotalRequiredUnit = new TextBox();
        label6 = new Label();
        textBoxTotalRequired = new TextBox();
        label2 = new Label();
        textBoxRateUnit = new TextBox();
        label3 = new Label();
        textBoxRate = new TextBox();
        buttonCancel = new Button();
        buttonOk = new Button();
        listViewCaseOptions = new ListView();
        columnHeaderTotalRequired = new ColumnHeader();
        columnHeaderExact = new ColumnHeader();
        columnHeaderEffectiveRate = new ColumnHeader();
        checkBoxHalves = new CheckBox();
        checkBoxQuarters = new CheckBox();
        checkBoxThirds = new CheckBox();
        checkBoxEighths = new CheckBox();
        checkBoxTenths = new CheckBox();
        checkBoxChangeRate = new CheckBox();
        button1 = new Button();
        SuspendLayout();
        // 
        // textBoxAcres
        // 
        textBoxAcres.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        textBoxAcres.Location = new Point(85, 12);
        textBoxAcres.Name = "textBoxAcres";
        textBoxAcres.ReadOnly = true;
        textBoxAcres.Size = new Size(114, 20);
        textBoxAcres.TabIndex = 0;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label1.Location = new Point(42, 15);
        label1.Name = "label1";
        label1.Size = new Size(39, 13);
        label1.TabIndex = 1;
        label1.Text = "Acres";
        // 
        // label7
        // 
        label7.AutoSize = true;
        label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label7.Location = new Point(177, 195);
        label7.Name = "label7";
        label7.Size = new Size(30, 13);
        label7.TabIndex = 30;
        label7.Text = "Unit";
        // 
        // textBoxTotalRequiredUnit
        // 
        textBoxTotalRequiredUnit.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        textBoxTotalRequiredUnit.Location = new Point(215, 192);
        textBoxTotalRequiredUnit.Name = "textBoxTotalRequiredUnit";
        textBoxTotalRequiredUnit.ReadOnly = true;
        textBoxTotalRequiredUnit.Size = new Size(116, 20);
        textBoxTotalRequiredUnit.TabIndex = 29;
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label6.Location = new Point(134, 170);
        label6.Name = "label6";
        label6.Size = new Size(73, 13);
        label6.TabIndex = 28;
        label6.Text = "Total Req'd";
        // 
        // textBoxTotalRequired
        // 
        textBoxTotalRequired.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        textBoxTotalRequired.Location = new Point(215, 167);
        textBoxTotalRequired.Name = "textBoxTotalRequired";
        textBoxTotalRequired.Size = new Size(116, 20);
        textBoxTotalRequired.TabIndex = 27;
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label2.Location = new Point(18, 79);
        label2.Name = "label2";
        label2.Size = new Size(61, 13);
        label2.TabIndex = 32;
        label2.Text = "Rate Unit";
        // 
        // textBoxRateUnit
        // 
        textBoxRateUnit.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        textBoxRateUnit.Location = new Point(85, 76);
        textBoxRateUnit.Name = "textBoxRateUnit";
        textBoxRateUnit.ReadOnly = true;
        textBoxRateUnit.Size = new Size(114, 20);
        textBoxRateUnit.TabIndex = 31;
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        label3.Location = new Point(47, 56);
        label3.Name = "label3";
        label3.Size = new Size(34, 13);
        label3.TabIndex = 33;
        label3.Text = "Rate";
        // 
        // textBoxRate
        // 
        textBoxRate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        textBoxRate.Location = new Point(85, 53);
        textBoxRate.Name = "textBoxRate";
        textBoxRate.ReadOnly = true;
        textBoxRate.Size = new Size(114, 20);
        textBoxRate.TabIndex = 34;
        // 
        // buttonCancel
        // 
        buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        buttonCancel.Location = new Point(605, 174);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(69, 37);
        buttonCancel.TabIndex = 36;
        buttonCancel.Text = "CANCEL";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += buttonCancel_Click;
        // 
        // buttonOk
        // 
        buttonOk.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        buttonOk.Location = new Point(482, 175);
        buttonOk.Name = "buttonOk";
        buttonOk.Size = new Size(117, 37);
        buttonOk.TabIndex = 35;
        buttonOk.Text = "Update Total Required Only";
        buttonOk.UseVisualStyleBackColor = true;
        buttonOk.Click += buttonOk_Click;
        // 
        // listViewCaseOptions
        // 
        listViewCaseOptions.Columns.AddRange(new ColumnHeader[] { columnHeaderTotalRequired, columnHeaderExact, columnHeaderEffectiveRate });
        listViewCaseOptions.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        listViewCaseOptions.FullRowSelect = true;
        listViewCaseOptions.HideSelection = false;
        listViewCaseOptions.Location = new Point(215, 27);
        listViewCaseOptions.Name = "listViewCaseOptions";
        listViewCaseOptions.Size = new Size(459, 135);
        listViewCaseOptions.TabIndex = 37;
        listViewCaseOptions.UseCompatibleStateImageBehavior = false;
        listViewCaseOptions.View = View.Details;
        listViewCaseOptions.Click += listViewCaseOptions_Click;
        // 
        // columnHeaderTotalRequired
        // 
        columnHeaderTotalRequired.Text = "Total Required";
        columnHeaderTotalRequired.Width = 260;
        // 
        // columnHeaderExact
        // 
        columnHeaderExact.Text = "";
        // 
        // columnHeaderEffectiveRate
        // 
        columnHeaderEffectiveRate.Text = "Effective Rate";
        columnHeaderEffectiveRate.Width = 160;
        // 
        // checkBoxHalves
        // 
        checkBoxHalves.AutoSize = true;
        checkBoxHalves.Checked = true;
        checkBoxHalves.CheckState = CheckState.Checked;
        checkBoxHalves.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        checkBoxHalves.Location = new Point(317, 4);
        checkBoxHalves.Name = "checkBoxHalves";
        checkBoxHalves.Size = new Size(50, 17);
        checkBoxHalves.TabIndex = 38;
        checkBoxHalves.Text = " 1/2";
        checkBoxHalves.UseVisualStyleBackColor = true;
        checkBoxHalves.CheckedChanged += checkBoxHalves_CheckedChanged;
        // 
        // checkBoxQuarters
        // 
        checkBoxQuarters.AutoSize = true;
        checkBoxQuarters.Checked = true;
        checkBoxQuarters.CheckState = CheckState.Checked;
        checkBoxQuarters.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        checkBoxQuarters.Location = new Point(438, 4);
        checkBoxQuarters.Name = "checkBoxQuarters";
        checkBoxQuarters.Size = new Size(50, 17);
        checkBoxQuarters.TabIndex = 39;
        checkBoxQuarters.Text = " 1/4";
        checkBoxQuarters.UseVisualStyleBackColor = true;
        checkBoxQuarters.CheckedChanged += checkBoxQuarters_CheckedChanged;
        // 
        // checkBoxThirds
        // 
        checkBoxThirds.AutoSize = true;
        checkBoxThirds.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        checkBoxThirds.Location = new Point(373, 4);
        checkBoxThirds.Name = "checkBoxThirds";
        checkBoxThirds.Size = new Size(50, 17);
        checkBoxThirds.TabIndex = 40;
        checkBoxThirds.Text = " 1/3";
        checkBoxThirds.UseVisualStyleBackColor = true;
        checkBoxThirds.CheckedChanged += checkBoxThirds_CheckedChanged;
        // 
        // checkBoxEighths
        // 
        checkBoxEighths.AutoSize = true;
        checkBoxEighths.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        checkBoxEighths.Location = new Point(494, 4);
        checkBoxEighths.Name = "checkBoxEighths";
        checkBoxEighths.Size = new Size(50, 17);
        checkBoxEighths.TabIndex = 41;
        checkBoxEighths.Text = " 1/8";
        checkBoxEighths.UseVisualStyleBackColor = true;
        checkBoxEighths.CheckedChanged += checkBoxEighths_CheckedChanged;
        // 
        // checkBoxTenths
        // 
        checkBoxTenths.AutoSize = true;
        checkBoxTenths.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        checkBoxTenths.Location = new Point(550, 4);
        checkBoxTenths.Name = "checkBoxTenths";
        checkBoxTenths.Size = new Size(57, 17);
        checkBoxTenths.TabIndex = 42;
        checkBoxTenths.Text = " 1/10";
        checkBoxTenths.UseVisualStyleBackColor = true;
        checkBoxTenths.CheckedChanged += checkBoxTenths_CheckedChanged;
        // 
        // checkBoxChangeRate
        // 
        checkBoxChangeRate.AutoSize = true;
        checkBoxChangeRate.Checked = true;
        checkBoxChangeRate.CheckState = CheckState.Checked;
        checkBoxChangeRate.Location = new Point(21, 121);
        checkBoxChangeRate.Name = "checkBoxChangeRate";
        checkBoxChangeRate.Size = new Size(161, 17);
        checkBoxChangeRate.TabIndex = 43;
        checkBoxChangeRate.Text = "Change Rate to Match Total";
        checkBoxChangeRate.UseVisualStyleBackColor = true;
        // 
        // button1
        // 
        button1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        button1.Location = new Point(373, 175);
        button1.Name = "button1";
        button1.Size = new Size(103, 37);
        button1.TabIndex = 44;
        button1.Text = "Update Totals and Rate";
        button1.UseVisualStyleBackColor = true;
        button1.Click += button1_Click;
        // 
        // RecommendedHerbicideTotalsCalculator
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.White;
        BorderStyle = BorderStyle.FixedSingle;
        Controls.Add(button1);
        Controls.Add(checkBoxChangeRate);
        Controls.Add(checkBoxTenths);
        Controls.Add(checkBoxEighths);
        Controls.Add(checkBoxThirds);
        Controls.Add(checkBoxQuarters);
        Controls.Add(checkBoxHalves);
        Controls.Add(label6);
        Controls.Add(listViewCaseOptions);
        Controls.Add(buttonCancel);
        Controls.Add(buttonOk);
        Controls.Add(textBoxRate);
        Controls.Add(label3);
        Controls.Add(label2);
        Controls.Add(textBoxRateUnit);
        Controls.Add(label7);
        Controls.Add(textBoxTotalRequiredUnit);
        Controls.Add(textBoxTotalRequired);
        Controls.Add(label1);
        Controls.Add(textBoxAcres);
        Name = "RecommendedHerbicideTotalsCalculator";
        Size = new Size(681, 225);
        Load += RecommendedHerbicideTotalsCalculator_Load;
        ResumeLayout(false);
        PerformLayout();
    }
}
