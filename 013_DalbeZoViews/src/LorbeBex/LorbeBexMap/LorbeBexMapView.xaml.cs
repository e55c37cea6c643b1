/*
 * Code-behind for the LorbeBex map view. It only loads its XAML layout when it is constructed.
 */
using DalbeZo.Maps;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.LorbeBex.LorbeBexMap
{
	/// <summary>
	/// Interaction logic for LorbeBexMapView.xaml
	/// </summary>
	public partial class LorbeBexMapView : UserControl
	{
		public LorbeBexMapView()
		{
			InitializeComponent();
		}
	}
}
