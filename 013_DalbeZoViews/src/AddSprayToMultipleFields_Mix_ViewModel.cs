/*
 * Wraps a product mix for display, copying its crop name, description, product text and sort order
 * into properties that raise change notifications. The mix itself stays reachable through a public
 * field. Instances sort by crop name, then by sort order.
 */
using System;
using System.Windows;
using CropRecordsClientDB;

using GongSolutions.Wpf.DragDrop;



namespace DalbeZo.Views;

public class AddSprayToMultipleFields_Mix_ViewModel : ViewModelBase, IComparable<AddSprayToMultipleFields_Mix_ViewModel>
{
	public ProductMix productMix;
		
	private string cropName;
	public string CropName
	{
		get { return this.cropName; }
		set { this.cropName = value; this.OnPropertyChanged("CropName"); }
	}

	private string description;
	public string Description
	{
		get { return this.description; }
		set { this.description = value; this.OnPropertyChanged("Description"); }
	}

	private string products;
	public string Products
	{
		get { return this.products; }
		set { this.products = value; this.OnPropertyChanged("Products"); }
	}


	private long sortOrder;
	public long SortOrder
	{
		get { return this.sortOrder; }
		set { this.sortOrder = value; this.OnPropertyChanged("SortOrder"); }
	}
		
	/// <summary>
	/// The constructor writes the backing fields directly, so no change notifications fire during
	/// setup.
	/// </summary>
	public AddSprayToMultipleFields_Mix_ViewModel(ProductMix productMix)
	{
		this.cropName = productMix.Crop.CropName;
		this.description = productMix.Description;
		this.products = ProductMix_Manager.ProductsString(productMix);
		this.sortOrder = productMix.SortOrder;
		this.productMix = productMix;
	}

		

	#region IComparable<AddSprayToMultipleFields_Mix_ViewModel> Members

	public int CompareTo(AddSprayToMultipleFields_Mix_ViewModel other)
	{
		// Example: two mixes for the same crop compare equal on name, so sort orders 2 and 5
		// decide, giving -1 and placing the first earlier.
		var value = this.CropName.CompareTo(other.CropName);
		if (value != 0)
			return value;
		else
			return this.SortOrder.CompareTo(other.SortOrder);

	}

	#endregion
}
