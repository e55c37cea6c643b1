/*
 * Code-behind for a WPF user control that does nothing beyond loading its XAML-defined layout.
 */
using System.Windows;
using NetTopologySuite.Geometries;
using CropRecordsPCL.Models;
using System.Windows.Controls;
using Size = System.Drawing.Size;
using CropRecordsWPF;

namespace DalbeZo.Views.BayMaps.BayMapObservationMainView
{
	/// <summary>
	/// Interaction logic for BayMapsObservationMainView.xaml
	/// </summary>
	public partial class BayMapsObservationMainView : System.Windows.Controls.UserControl
    {
		public BayMapsObservationMainView()
		{
			// Builds the controls declared in the XAML; named elements stay null until this runs.
			this.InitializeComponent();
		}
	}
}
