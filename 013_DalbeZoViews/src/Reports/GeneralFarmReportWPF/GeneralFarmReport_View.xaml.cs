using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

namespace DalbeZo.Views.Reports.GeneralFarmReportWPF
{
	/// <summary>
	/// Interaction logic for GeneralFarmReport_View.xaml: the rich text box shows the view model's
	/// ReportDocumentXAML and writes each edit back to it.
	/// </summary>
	public partial class GeneralFarmReport_View : UserControl
	{
		private bool loading;
		// the report's rich text box, set when it loads (it sits in the report layout's body, where it can take no name)
		private RichTextBox ReportTextBox;

		public GeneralFarmReport_View()
		{
			InitializeComponent();
			DataContextChanged += (s, e) =>
			{
				if (e.OldValue is INotifyPropertyChanged oldViewModel) oldViewModel.PropertyChanged -= ViewModel_PropertyChanged;
				if (e.NewValue is INotifyPropertyChanged newViewModel) newViewModel.PropertyChanged += ViewModel_PropertyChanged;
				LoadDocument();
			};
		}

		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(GeneralFarmReport_ViewModel.ReportDocumentXAML) && !loading)
				Dispatcher.Invoke(LoadDocument);
		}

		private void LoadDocument()
		{
			if (ReportTextBox == null || DataContext is not GeneralFarmReport_ViewModel viewModel || string.IsNullOrEmpty(viewModel.ReportDocumentXAML)) return;
			loading = true;
			ReportTextBox.Document = (FlowDocument)XamlReader.Parse(viewModel.ReportDocumentXAML);
			loading = false;
		}

		private void ReportTextBox_Loaded(object sender, RoutedEventArgs e)
		{
			ReportTextBox = (RichTextBox)sender;
			LoadDocument();
		}

		private void ReportTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (loading || DataContext is not GeneralFarmReport_ViewModel viewModel) return;
			loading = true;
			viewModel.ReportDocumentXAML = XamlWriter.Save(ReportTextBox.Document);
			viewModel.IsChanged = true;
			loading = false;
		}
	}
}
