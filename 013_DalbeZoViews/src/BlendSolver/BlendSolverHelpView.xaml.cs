/*
 * Pairs the help view with a view model that reports that view type to its base class, sets the
 * fixed header text and takes the app object through SetApp.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;

namespace DalbeZo.Views.BlendSolver
{
	public partial class BlendSolverHelpView
	{
		public BlendSolverHelpView()
		{
			InitializeComponent();
		}
	}

public class BlendSolverHelpView_ViewModel : ViewModelBase
	{
		public override Type WPFViewType()
		{
			return typeof(BlendSolverHelpView);
		}

		public BlendSolverHelpView_ViewModel()
		{
			HeaderText = "Blend Calculator Help";
			
		}

		public void SetApp(CropRecordsApp app)
		{
			App = app;
		}
	}
}
