/*
 * Edits and prints a farm's general farm reports, each holding an attention line, a fax number and
 * a rich-text body. Selecting a report reads its version-1 data, turns the stored RTF into a
 * FlowDocument, serialises that to XAML in ReportDocumentXAML for the view, and then clears
 * IsChanged. SaveCommand runs the reverse path: it parses the XAML back into a FlowDocument, saves
 * it as RTF and writes the data onto the report. Printing loads the report XML, renders a PDF file
 * and launches it on a background task. Field operations are not supported and throw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using DalbeZo.Views.Reports.GeneralFarmReportWPF;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsWPF;
using NLog;

namespace DalbeZo.Views.Reports.GeneralFarmReportWPF
{
	[BRAMETORTransient]
	public class GeneralFarmReport_ViewModel : PrintReport_ViewModelBase
	{
		private readonly ReportsLauncher _reportsLauncher;
		private readonly GeneralFarmReportLoader _generalFarmReportLaoder;
		private readonly GeneralFarmReportXMLPrinter _generalFarmReportXmlPrinter;

		public GeneralFarmReport_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, ReportsLauncher reportsLauncher, GeneralFarmReportLoader generalFarmReportLaoder,
			GeneralFarmReportXMLPrinter generalFarmReportXmlPrinter) : base(app, clientDeviceUser)
		{
			this._reportsLauncher = reportsLauncher;
			this._generalFarmReportLaoder = generalFarmReportLaoder;
			_generalFarmReportXmlPrinter = generalFarmReportXmlPrinter;

			this.HeaderText = "General Farm Report";
			this.SelectedReportChanged += GeneralFarmReport_ViewModel_SelectedReportChanged;
			this.IsReportFieldSpecific = false;
		}

		/// <summary>
		/// Attention and FaxNumber are reset first, so a missing selection or non-version-1 data
		/// shows empty values. Their setters mark IsChanged, which is cleared again at the end.
		/// </summary>
		private void GeneralFarmReport_ViewModel_SelectedReportChanged(object sender, EventArgs e)
		{
			this.Attention = string.Empty;
			var reportTextRTF = string.Empty;
			this.FaxNumber = string.Empty;
			var row = this.ReportRowsSelectedItem?.Report as GeneralFarmReport;
			if (row != null)
			{
				var data = row.GetReportData();
				// Only version-1 data is read; any other data type leaves every field empty.
				if (data is GeneralFarmReport_Data_V1)
				{
					var version1Data = (GeneralFarmReport_Data_V1)data;
					this.Attention = version1Data.Attention;
					reportTextRTF = version1Data.ReportTextRTF;
					this.FaxNumber = version1Data.FaxNumber;
				}
			}
			var doc = new FlowDocument();
			if (!string.IsNullOrWhiteSpace(reportTextRTF))
			{
				var range = new TextRange(doc.ContentStart, doc.ContentEnd);
				// The stored RTF is turned into ASCII bytes and loaded across the document's full
				// range.
				using (var stream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(reportTextRTF)))
				{
					range.Load(stream, DataFormats.Rtf);
					using (var rtfMemoryStream = new MemoryStream())
					{
						range.Save(rtfMemoryStream, DataFormats.Xaml);
					}
				}
			}
			// The document is serialised even when it is empty, so the view always receives a
			// parseable XAML document.
			this.ReportDocumentXAML = XamlWriter.Save(doc);
			this.IsChanged = false;
		}

		public override Type WPFViewType()
		{
			return typeof(GeneralFarmReport_View);
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		private bool _isPrinting;

		public override bool IsPrinting
		{
			get { return this._isPrinting; }
			set
			{
				this._isPrinting = value;
				this.RaisePropertyChanged(nameof(this.IsPrinting));
			}
		}

		/// <summary>
		/// Builds one row per general farm report with no list columns. The creator name comes from
		/// FarmContactID and stays empty when that contact no longer exists.
		/// </summary>
		protected override List<PrintReport_ReportRow> GetReports()
		{
			var rowList = new List<PrintReport_ReportRow>();

			foreach (var fieldScoutingReport in Farm_Manager.GeneralFarmReports(farm))
			{
				var modifiedTypeDescriptor = string.Empty;
				var contact = new FarmContact(dbinfo, fieldScoutingReport.FarmContactID);
				if (contact.ExistsInDatabase)
				{
					modifiedTypeDescriptor = contact.Contact.FullName;
				}
				var listColumns = new List<DalbeZo.WPF.ListColumn>();
				var row = new PrintReport_ReportRow(fieldScoutingReport, listColumns, modifiedTypeDescriptor);

				rowList.Add(row);
			}


			return rowList;
		}

		/// <summary>
		/// Saves a new report owned by the current contact, with no data set.
		/// </summary>
		protected override void CreateReport()
		{
			var report = new GeneralFarmReport(dbinfo);
			report.FarmID = farm.FarmID;
			report.FarmContactID = farmContact.FarmContactID;
			report.Save();
		}

		/// <summary>
		/// Copies the crop year, raw data JSON and data version, so the copy has the same attention
		/// line, fax number and text. The description follows the same rule as the other report
		/// types: "X" becomes "X (Copy)", and a blank one becomes "Copy".
		/// </summary>
		protected override void DuplicateReport(ReportBaseRow report)
		{
			var addReport = new GeneralFarmReport(farm.DBInfo);
			addReport.FarmID = farm.FarmID;
			addReport.FarmContactID = farmContact.FarmContactID;


			var originalReport = (GeneralFarmReport)report;
			addReport.CropYear = originalReport.CropYear;
			addReport.ReportDataJSON = originalReport.ReportDataJSON;
			addReport.ReportDataVersion = originalReport.ReportDataVersion;

			//set a new Description
			if (!string.IsNullOrWhiteSpace(originalReport.Description))
			{
				addReport.Description = originalReport.Description + " (Copy)";
			}
			else
			{
				addReport.Description = "Copy";
			}
			addReport.Save();
		}

		private string reportDocumentXAML = string.Empty;
		/// <summary>
		/// XAML of the document being edited; SaveCommand parses it back into a FlowDocument.
		/// </summary>
		public string ReportDocumentXAML
		{
			get { return reportDocumentXAML; }
			set
			{
				reportDocumentXAML = value;
				this.RaisePropertyChanged(nameof(ReportDocumentXAML));
			}
		}

		/// <summary>
		/// Writes only when the selected report holds version-1 data and the range can be saved as
		/// RTF. IsChanged is cleared whether or not anything was written.
		/// </summary>
		public ICommand SaveCommand => new DelegateCommand(() =>
		{
			var row = ReportRowsSelectedItem?.Report as GeneralFarmReport;
			if (row != null)
			{
				var data = row.GetReportData();
				if (data is GeneralFarmReport_Data_V1)
				{
					var version1Data = (GeneralFarmReport_Data_V1)data;
					// Strips "&#x0;" entities from the XAML before it is parsed. This writes the
					// backing field directly, so no change notification is raised.
					reportDocumentXAML = reportDocumentXAML.Replace("&#x0;", string.Empty);
					var document = CreateFlowDocumentFromXAML(this.ReportDocumentXAML);
					// CreateFlowDocumentFromXAML returns null when the root element is not a
					// FlowDocument, and this line then throws on document.ContentStart.
					var range = new TextRange(document.ContentStart, document.ContentEnd);
					if (range.CanSave(DataFormats.Rtf))
					{
						using (var stream = new MemoryStream())
						{
							range.Save(stream, DataFormats.Rtf);
							version1Data.Attention = this.Attention;
							version1Data.FaxNumber = this.FaxNumber;
							// Only the RTF form of the body is kept; the plain-text field is
							// cleared.
							version1Data.ReportText = string.Empty;
							// Passes the saved RTF through a WinForms RichTextBox, so the stored
							// value is the RTF that control produces rather than the raw output of
							// range.Save.
							var richTextBox = new System.Windows.Forms.RichTextBox();
							richTextBox.Rtf = System.Text.Encoding.ASCII.GetString(stream.ToArray());
							version1Data.ReportTextRTF = richTextBox.Rtf;
							GeneralFarmReport_Manager.SetReportData(row, version1Data);
							row.Save();
						}
					}
				}
			}
			IsChanged = false;
		});

		/// <summary>
		/// Returns null when the parsed root is not a FlowDocument.
		/// </summary>
		private static FlowDocument CreateFlowDocumentFromXAML(string xamlString)
		{
			return XamlReader.Load(System.Xml.XmlReader.Create(new StringReader(xamlString))) as FlowDocument;
		}

		/// <summary>
		/// Rows here carry no fields, so there is nothing to refresh.
		/// </summary>
		protected override void RefreshFieldsOnReportRow(PrintReport_ReportRow row)
		{

		}

		/// <summary>
		/// Not supported for this report; this method and GetFieldsOnReport always throw.
		/// </summary>
		protected override void AddFieldToReport(ReportBaseRow report, Guid fieldID)
		{
			throw new NotSupportedException();
		}

		protected override List<Field> GetFieldsOnReport(ReportBaseRow report)
		{
			throw new NotSupportedException();
		}

		private bool _isBold;
		public bool IsBold
		{
			get { return _isBold; }
			set
			{
				_isBold = value;
				RaisePropertyChanged(nameof(IsBold));
			}
		}

		private bool _isUnderline;
		public bool IsUnderline
		{
			get { return _isUnderline; }
			set
			{
				_isUnderline = value;
				RaisePropertyChanged(nameof(IsUnderline));
			}
		}


		private bool _isItalic;
		public bool IsItalic
		{
			get { return _isItalic; }
			set
			{
				_isItalic = value;
				RaisePropertyChanged(nameof(IsItalic));
			}
		}

		private bool _isChanged;
		/// <summary>
		/// Set by the Attention and FaxNumber setters, and cleared after a selection change and
		/// after SaveCommand.
		/// </summary>
		public bool IsChanged
		{
			get { return _isChanged; }
			set
			{
				_isChanged = value;
				RaisePropertyChanged(nameof(IsChanged));
			}
		}

		private string _attention;
		public string Attention
		{
			get { return _attention; }
			set
			{
				// An unchanged value returns early, so assigning the same text does not mark the
				// report changed.
				if (_attention == value)
				{
					return;
				}
				_attention = value;
				IsChanged = true;
				this.RaisePropertyChanged(nameof(Attention));
			}
		}

		private string _faxNumber;
		public string FaxNumber
		{
			get { return _faxNumber; }
			set
			{
				if (_faxNumber == value)
				{
					return;
				}
				_faxNumber = value;
				IsChanged = true;
				this.RaisePropertyChanged(nameof(FaxNumber));
			}
		}

		/// <summary>
		/// The flag passed here reaches the loader as asMe: false for this command and true for
		/// PrintWithUserName.
		/// </summary>
		public ICommand PrintWithCreatorName => new DelegateCommand(() =>
		{
			this.PrintReport(false);
		});

		public ICommand PrintWithUserName => new DelegateCommand(() =>
		{
			this.PrintReport(true);
		});

		/// <summary>
		/// The selected row's report must be a GeneralFarmReport for the cast. The loader builds
		/// the XML, the printer writes a PDF and returns its file name, and the launcher opens that
		/// file. There is no catch, so an exception ends the task, and finally still resets
		/// IsPrinting.
		/// </summary>
		private void PrintReport(bool asMe)
		{
			new System.Threading.Tasks.Task(() =>
			{
				try
				{
					this.IsPrinting = true;
					if (this.ReportRowsSelectedItem != null)
					{
						var reportXML = this._generalFarmReportLaoder.LoadReport((GeneralFarmReport)this.ReportRowsSelectedItem.Report, asMe);
						var fileName = this._generalFarmReportXmlPrinter.PrintPDF(reportXML);
						this._reportsLauncher.LaunchPDF(fileName);
					}
				}
				finally
				{
					this.IsPrinting = false;
				}
			}).Start();
		}



		/// <summary>
		/// Not supported for this report; it always throws.
		/// </summary>
		protected override void RefreshData_FieldsPopup(bool viewAllFields)
		{
			throw new NotSupportedException();
		}
	}
}
