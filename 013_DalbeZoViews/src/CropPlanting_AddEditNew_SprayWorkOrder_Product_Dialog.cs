/*
 * A dialog for editing one unsaved spray work order product, which is held in the public product
 * field and changed in place. The caller calls SetFieldWorkOrderProduct first, which stores the
 * app, planting and acres and fills the fields from product. Picking a product, picking a rate and
 * calculating totals each happen in an overlay control stretched over the whole client area.
 * Choosing a product chains straight into choosing a rate. Accept copies the edited boxes into
 * product and returns OK; Cancel returns Cancel, but changes the overlays already wrote into
 * product stay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CropRecordsClientDB;

namespace DalbeZo.Views;

/// <summary>
/// A spray product of a work order that is not saved yet. Each one gets its own ID, so the lists
/// can find it again when products are moved up or down.
/// </summary>
public class FieldWorkOrder_Product_Unsaved
{
  /// <summary>
  /// A fresh ID is made for every instance, so two unsaved products never share one even when every
  /// other field matches.
  /// </summary>
  public Guid FieldWorkOrderProductID = Guid.NewGuid();
  public Guid HerbicideID = Guid.Empty;
  public string HerbicideName = "";
  public string HerbicideGroup = "";
  public string HoursRainFast = "";
  public string Rate = "";
  public string RateType = "";
  public string Notes = "";
  public long SortOrder = 0;
  public double TotalQuantityOfProduct = 0;
  public string TotalQuantityUnit = "";

  /// <summary>
  /// Works out the total product for the acres from the rate, as a saved work order product does:
  /// rate text that does not parse counts as 0, and no result leaves the totals as they were.
  /// </summary>
  public void CalculateTotals(double acres)
  {
    double.TryParse(Rate, out double amountPerAcre);
    var totals = CropRecordsPCL.Models.Spraying.Spraying_Helper.GetTotalProduct(amountPerAcre, RateType, acres);
    if (totals != null)
    {
      TotalQuantityOfProduct = totals.TotalQuantityOfProduct;
      TotalQuantityUnit = totals.TotalQuantityUnit;
    }
  }
}

public partial class CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog : Form
{
  #region Private Members ...................................................................................

  private Guid _CropID = Guid.Empty;
  private Guid _CropPlantingID = Guid.Empty;
  private bool _AddingNewProduct;
  private List<Guid> ProductIDs = new List<Guid>();
  private double _Acres;

  private CropRecordsApp _App;

  #endregion

  #region Public properties ....................................................................................

  /// <summary>
  /// Callers may set this before SetFieldWorkOrderProduct, because RefreshData shows its values,
  /// and they read it back after the dialog returns OK.
  /// </summary>
  public FieldWorkOrder_Product_Unsaved product = new FieldWorkOrder_Product_Unsaved();
  private List<Herbicide> _Herbicides = new List<Herbicide>();

  #endregion

  #region Constructors ...........................................................................................

  /// <summary>
  /// The overlay events can only be subscribed after InitializeComponent, since that is where the
  /// overlay controls are created.
  /// </summary>
  public CropPlanting_AddEditNew_SprayWorkOrder_Product_Dialog()
  {
    StartPosition = FormStartPosition.CenterParent;

    InitializeComponent();

    product_Selector1.OnNextButtonPressed += product_Selector1_OnNextButtonPressed;
    rate_Selector1.OnNextButtonPressed += rate_Selector1_OnNextButtonPressed;
    recommendedHerbicideTotalsCalculator1.OnOkClicked += recommendedHerbicideTotalsCalculator1_OnOkClicked;
  }



  #endregion

  #region RecommendedHerbicideTotalsCalculator1 .............................................................................

  /// <summary>
  /// The total is shown with at most three decimals, so 12.34567 becomes "12.346". The rate and its
  /// unit are replaced only when the calculator reports UpdateRate.
  /// </summary>
  private void recommendedHerbicideTotalsCalculator1_OnOkClicked(double Rate, string RateUnit, double TotalRequired, string TotalUnit, bool UpdateRate)
  {
    product.TotalQuantityOfProduct = TotalRequired;
    product.TotalQuantityUnit = TotalUnit;

    textBoxTotalRequired.Text = product.TotalQuantityOfProduct.ToString("0.###");
    textBoxTotalQuantityUnit.Text = product.TotalQuantityUnit;

    if (UpdateRate)
    {
      product.Rate = Rate.ToString("0.###");
      product.RateType = RateUnit;

      comboBoxRateUnit.Text = product.RateType;
      textBoxRate.Text = product.Rate;
    }
  }

  #endregion
  #region Rate_Selector1 ...................................................................................

  /// <summary>
  /// Loads the chosen rate record by the selector's ID. Without _App, product keeps its previous
  /// rate, but the boxes are still refreshed from it.
  /// </summary>
  private void rate_Selector1_OnNextButtonPressed()
  {
    if (_App != null)
    {
      HerbicideRate Rate = new HerbicideRate(_App.NavigationState.dbinfo, rate_Selector1.HerbicideRateID);

      product.Rate = Rate.Rate.ToString();
      product.RateType = Rate.HerbicideRateUnit;
    }
    textBoxRate.Text = product.Rate;
    comboBoxRateUnit.Text = product.RateType;

    rate_Selector1.Visible = false;
  }

  #endregion

  #region Product_Selector1 ................................................................................
  private void product_Selector1_OnNextButtonPressed()
  {
    product.HerbicideID = product_Selector1.HerbicideID;
    // The name is cleared first so that without _App the product box ends up empty. The group and
    // rain-fast hours keep their old values in that case.
    product.HerbicideName = "";

    if (_App != null)
    {
      Herbicide herb = new Herbicide(_App.NavigationState.dbinfo, product.HerbicideID);

      product.HerbicideName = herb.Name;
      product.HerbicideGroup = herb.HerbicideGroup;
      product.HoursRainFast = herb.HoursRainFast;
    }

    textBoxProduct.Text = product.HerbicideName;
    textBoxHoursRainFast.Text = product.HoursRainFast;
    textBoxHerbicideGroup.Text = product.HerbicideGroup;

    product_Selector1.Visible = false;

    // Opens the rate picker right away, filtered to the herbicide just chosen.
    SelectRate();
  }

  #endregion


  #region Update Values on Form ..........................................................................

  /// <summary>
  /// Must run before RefreshData, since that method and the unit dropdown both read _App without
  /// checking it for null.
  /// </summary>
  public void SetFieldWorkOrderProduct(CropRecordsApp App, bool AddingNewProduct, Guid CropPlantingID, double Acres)
  {
    _App = App;

    _AddingNewProduct = AddingNewProduct;
    _CropPlantingID = CropPlantingID;
    _Acres = Acres;

    product_Selector1.SetApp(App);
    rate_Selector1.SetApp(App);

    RefreshData();
  }

  public void RefreshData()
  {
    PopulateHerbicideRateUnitsDropDown();

    textBoxProduct.Text = product.HerbicideName;

    textBoxHoursRainFast.Text = product.HoursRainFast;
    textBoxHerbicideGroup.Text = product.HerbicideGroup;

    // The crop text is loaded only for a known planting; with Guid.Empty, textBoxCrop keeps
    // whatever text it had.
    if (_CropPlantingID != Guid.Empty)
    {
      CropPlanting plant = new CropPlanting(_App.NavigationState.dbinfo, _CropPlantingID);

      textBoxCrop.Text = plant.CropsAndVarietiesPlantedString();
    }

    textBoxAcres.Text = _Acres.ToString();
    textBoxRate.Text = product.Rate.ToString();
    comboBoxRateUnit.Text = product.RateType;
    textBoxTotalRequired.Text = product.TotalQuantityOfProduct.ToString();
    textBoxTotalQuantityUnit.Text = product.TotalQuantityUnit.ToString();

    textBoxNote.Text = product.Notes;

    UpdateButtonStates();
  }

  private void buttonCancel_Click(object sender, EventArgs e)
  {
    DialogResult = DialogResult.Cancel;
    Close();
  }

  private void buttonAccept_Click(object sender, EventArgs e)
  {
    UpdateAndClose();
  }

  private void buttonUpdate_Click(object sender, EventArgs e)
  {
    UpdateAndClose();
  }

  /// <summary>
  /// A total that does not parse is saved as 0. The herbicide name and ID are not read here; they
  /// come from the product selector or from textBoxProduct_Validated.
  /// </summary>
  private void UpdateAndClose()
  {
    product.Rate = textBoxRate.Text;
    product.RateType = comboBoxRateUnit.Text;

    double val = 0;
    double.TryParse(textBoxTotalRequired.Text, out val);

    product.TotalQuantityOfProduct = val;
    product.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

    product.Notes = textBoxNote.Text;

    product.HerbicideGroup = textBoxHerbicideGroup.Text;
    product.HoursRainFast = textBoxHoursRainFast.Text;

    DialogResult = DialogResult.OK;
    Close();
  }


  private void UpdateButtonStates()
  {
    buttonAccept.Visible = true;
    buttonAccept.Enabled = true;
  }

  private void PopulateHerbicideRateUnitsDropDown()
  {
    // Clearing the items does not decide the shown unit: RefreshData sets comboBoxRateUnit.Text
    // afterwards, so a saved unit that is not in the list still shows.
    comboBoxRateUnit.Items.Clear();

    List<string> units = Common.HerbicideRateUnitNames(_App.NavigationState.dbinfo);

    comboBoxRateUnit.Items.AddRange(units.ToArray());
  }

  private void comboBoxProduct_Validated(object sender, EventArgs e)
  {
    product.HerbicideName = textBoxProduct.Text;
    product.HerbicideID = Guid.Empty;

    IEnumerable<Herbicide> herbs = _Herbicides.Where(herbicide => herbicide.Name == product.HerbicideName);

    if (herbs.Count() > 0)
    {
      Herbicide herb = herbs.First();

      product.HerbicideID = herb.HerbicideID;

      textBoxHoursRainFast.Text = product.HoursRainFast;
      textBoxHerbicideGroup.Text = product.HerbicideGroup;
    }
  }

  private void PopulateRateDropDown(Guid HerbicideID)
  {
    comboBoxRateUnit.Items.Clear();
  }
  #endregion

  private void buttonSelectProduct_Click(object sender, EventArgs e)
  {
    SelectProduct();
  }

  private void SelectProduct()
  {
    // The selector covers the whole client area, and BringToFront lifts it above panel1. It stays
    // visible until it raises OnNextButtonPressed.
    product_Selector1.Location = new System.Drawing.Point(0, 0);
    product_Selector1.Size = ClientSize;

    product_Selector1.Visible = true;
    product_Selector1.BringToFront();
  }

  private void SelectRate()
  {
    // Passes the current herbicide so the rate list matches the chosen product; with Guid.Empty
    // the selector gets no product to filter by.
    rate_Selector1.HerbicideID = product.HerbicideID;

    rate_Selector1.Location = new System.Drawing.Point(0, 0);
    rate_Selector1.Size = ClientSize;

    rate_Selector1.Visible = true;
    rate_Selector1.BringToFront();
  }

  private void buttonPickRate_Click(object sender, EventArgs e)
  {
    SelectRate();
  }

  private void buttonCalculateTotals_Click(object sender, EventArgs e)
  {
    OpenRateCalculator();
  }

  private void OpenRateCalculator()
  {
    // Hand-typed rate and total values are pushed into product first, so the calculator starts
    // from what the user sees. Text that does not parse is passed as 0: a rate of "abc" arrives as
    // 0.
    product.Rate = textBoxRate.Text;
    product.RateType = comboBoxRateUnit.Text;

    double rate = 0;
    double.TryParse(product.Rate, out rate);

    double val = 0;
    double.TryParse(textBoxTotalRequired.Text, out val);

    product.TotalQuantityOfProduct = val;
    product.TotalQuantityUnit = textBoxTotalQuantityUnit.Text;

    recommendedHerbicideTotalsCalculator1.SetFieldInfo(_Acres, rate, product.RateType, val, product.TotalQuantityUnit);

    recommendedHerbicideTotalsCalculator1.Location = new System.Drawing.Point(0, 0);
    recommendedHerbicideTotalsCalculator1.Size = ClientSize;
    recommendedHerbicideTotalsCalculator1.Visible = true;
    recommendedHerbicideTotalsCalculator1.BringToFront();
  }

  private void textBoxProduct_Validated(object sender, EventArgs e)
  {
    // Typing a different name detaches the product from its herbicide record by clearing the ID.
    // Leaving the text unchanged keeps the ID set by the selector.
    if (product.HerbicideName != textBoxProduct.Text)
    {
      product.HerbicideID = Guid.Empty;
      product.HerbicideName = textBoxProduct.Text;
    }
  }
}
