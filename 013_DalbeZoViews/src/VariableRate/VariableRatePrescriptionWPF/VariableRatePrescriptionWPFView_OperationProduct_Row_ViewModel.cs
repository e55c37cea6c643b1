using System;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;

namespace DalbeZo.Views.VariableRate.VariableRatePrescriptionWPF;

/// <summary>
/// One blend or fertilizer offered in the product popup of a layer. ProductType is "Blend" or
/// "Fertilizer"; rows sort by name and hide when the search text does not match.
/// </summary>
public class VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel : ViewModelBase, IComparable<VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel>
{
    private DBInfo dbinfo;
    public Guid productID = Guid.Empty;

    public override Guid ID => productID;

    private string productName = "";
    public string ProductName
    {
        get { return productName; }
        set { productName = value; RaisePropertyChanged("ProductName"); }
    }

    private string productType = "";
    public string ProductType
    {
        get { return productType; }
        set { productType = value; RaisePropertyChanged("ProductType"); }
    }

    private string shortName = "";
    public string ShortName
    {
        get { return shortName; }
        set { shortName = value; RaisePropertyChanged("ShortName"); }
    }

    private bool isVisible = true;
    public bool IsVisible
    {
        get { return isVisible; }
        set { isVisible = value; RaisePropertyChanged("IsVisible"); }
    }

    public void SetReport(DBInfo dbinfo, string productName, string productType, Guid productID, string shortName)
    {
        this.dbinfo = dbinfo;
        this.productID = productID;
        ProductName = productName;
        ProductType = productType;
        ShortName = shortName;
    }

    /// <summary>
    /// Reloads the name and short name from the stored blend or fertilizer after it changed.
    /// </summary>
    public override void Refresh()
    {
        if (ProductType == "Blend")
        {
            var blend = new Blend(dbinfo, productID);
            ProductName = blend.Description;
            ShortName = blend.VRShortName;
        }
        else if (ProductType == "Fertilizer")
        {
            var fertilizer = new Fertilizer(dbinfo, productID);
            ProductName = fertilizer.FertilizerName;
            ShortName = fertilizer.VRShortName;
        }
    }

    public void Filter(string searchText)
    {
        var isMatch = StringSearch.LooseCompare(productName, searchText);
        if (isVisible != isMatch)
        {
            IsVisible = isMatch;
        }
    }

    public int CompareTo(VariableRatePrescriptionWPFView_OperationProduct_Row_ViewModel other)
    {
        return string.Compare(ProductName, other?.ProductName, StringComparison.CurrentCultureIgnoreCase);
    }
}
