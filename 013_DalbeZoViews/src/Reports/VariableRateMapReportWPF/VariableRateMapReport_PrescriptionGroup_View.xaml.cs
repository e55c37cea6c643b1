/*
 * The view control loads its XAML, makes sure the accent colour is initialized and applies the
 * current theme. The view model wraps one prescription group record and exposes its id, file name,
 * check state and a list of prescription row view models for binding. Callbacks passed to the
 * constructor tie it to the owning screen: check changes are raised as an event, and ungroup and
 * delete requests are handed back with the ids involved. Renaming the group writes the new file
 * name to the group record and to every prescription row in the list, saving each one.
 */
using CropRecordsWPF.Helper;
#nullable enable
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using DynamicData;
using NLog;
using ReactiveUI;
using Sentry;
using SkiaSharp;
using JalmeDor.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using ApplicationThemeManager = Wpf.Ui.Appearance.ApplicationThemeManager;

namespace DalbeZo.Views.Reports.VariableRateMapReportWPF
{
	/// <summary>
	/// Interaction logic for VariableRateMapReport_PrescriptionGroup_View.xaml
	/// </summary>
	public partial class VariableRateMapReport_PrescriptionGroup_View : UserControl
	{
		public VariableRateMapReport_PrescriptionGroup_View()
		{
			this.InitializeComponent();
			InterfaceColourHelper.EnsureAccentColorInitialized();
			ApplicationThemeManager.Apply(this);
		}
	}

	public class VariableRateMapReport_PrescriptionGroup_ViewModel : ViewModelBase
	{
		#region Members
		/// <summary>
		/// Same shape as EventHandler; the owner passes a handler of this type to the constructor,
		/// and it is subscribed to CheckBoxValueChanged.
		/// </summary>
		public delegate void CheckBoxValueChangedHandler(object sender, EventArgs e);

		private VariableRateMapReportPrescriptionGroup
			_variableRateMapReportPrescriptionGroup;

		private Guid _variableRateMapReportPrescriptionGroupId;

		private string _fileName = null!;

		private BindingList<VariableRateMapReport_PrescriptionRow_ViewModel>
			_Prescriptions =
				[];

		private bool _isChecked;

		private bool vrEnabled;
		/// <summary>
		/// Owner callbacks stored at construction; this view model only passes ids to them and does
		/// not change Prescriptions itself.
		/// </summary>
		private Action<Guid, Guid> OnUngroupRx;
		private Action<Guid> OnDeleteGroup;
		#endregion

		#region Properties

		#region PublicProps

		public VariableRateMapReportPrescriptionGroup VariableRateMapReportPrescriptionGroup
		{
			get => _variableRateMapReportPrescriptionGroup;
			set
			{
				_variableRateMapReportPrescriptionGroup = value;
				RaisePropertyChanged(nameof(VariableRateMapReportPrescriptionGroup));
			}
		}

		public Guid VariableRateMapReportPrescriptionGroupId
		{
			get => _variableRateMapReportPrescriptionGroupId;
			set
			{
				_variableRateMapReportPrescriptionGroupId = value;
				RaisePropertyChanged(nameof(VariableRateMapReportPrescriptionGroupId));
			}
		}

		public string FileName
		{
			get => _fileName;
			set
			{
				// Assigning the same name again skips the save, so the group and its prescriptions
				// are written only on a real change.
				if (_fileName != value)
				{
					_fileName = value;
					RaisePropertyChanged(nameof(FileName));
					UpdateGroupFilename();
				}
			}
		}

		public event CheckBoxValueChangedHandler? CheckBoxValueChanged;

		public bool IsChecked
		{
			get => _isChecked;

			set
			{
				// Returning early means the event fires only on an actual change; subscribers are
				// notified before the binding's PropertyChanged.
				if (_isChecked == value) return;

				_isChecked = value;

				CheckBoxValueChanged?.Invoke(this, EventArgs.Empty);

				RaisePropertyChanged(nameof(IsChecked));
			}
		}

		public bool VREnabled
		{
			get => vrEnabled;
			set
			{
				vrEnabled = value;
				RaisePropertyChanged(nameof(VREnabled));
			}
		}

		public BindingList<VariableRateMapReport_PrescriptionRow_ViewModel> Prescriptions
		{
			get => _Prescriptions;
			set
			{
				_Prescriptions = value;
				RaisePropertyChanged(nameof(Prescriptions));
			}
		}
		#endregion

		#endregion

		#region constructors/destructor/cleanup
		/// <summary>
		/// The group is assigned before FileName because the FileName setter saves through
		/// VariableRateMapReportPrescriptionGroup. The handler is subscribed last, and IsChecked is
		/// never set here, so construction raises no check event.
		/// </summary>
		public VariableRateMapReport_PrescriptionGroup_ViewModel(
			VariableRateMapReportPrescriptionGroup variableRateMapReportPrescriptionGroup,
			CheckBoxValueChangedHandler onCheckBoxValueChanged, Action<Guid, Guid> onRemoveRxFromGroup,
			Action<Guid> onDeleteGroup, bool vrEnabled)
		{
			VariableRateMapReportPrescriptionGroup = variableRateMapReportPrescriptionGroup;
			VariableRateMapReportPrescriptionGroupId =
				variableRateMapReportPrescriptionGroup.VariableRateMapReportPrescriptionGroupID;
			OnUngroupRx = onRemoveRxFromGroup;
			OnDeleteGroup = onDeleteGroup;
			VREnabled = vrEnabled;
			// _fileName starts as null, so any non-null Filename counts as a change and runs
			// UpdateGroupFilename, which saves the group record; Prescriptions is still empty at
			// this point, so no prescription is touched.
			FileName = variableRateMapReportPrescriptionGroup.Filename;
			CheckBoxValueChanged += onCheckBoxValueChanged;
		}
		#endregion

		#region Command Buttons

		/// <summary>
		/// Each get builds a new command; running it passes the row's report-prescription id and
		/// this group's id to the ungroup callback. The null return only satisfies the delegate's
		/// result type.
		/// </summary>
		public RelayCommand<VariableRateMapReport_PrescriptionRow_ViewModel> UngroupRx
		{
			get
			{
				return new RelayCommand<VariableRateMapReport_PrescriptionRow_ViewModel>(
					(prescriptionVm) =>
				{
					OnUngroupRx.Invoke(prescriptionVm.VRMapReportPrecriptionID,
						VariableRateMapReportPrescriptionGroupId);
					return null!;
				});
			}
		}
		public ICommand DeleteGroupCommand
		{
			get
			{
				// Nothing happens unless the user answers Yes; then the group record is deleted
				// before the owner is told its id.
				return new DelegateCommand(() =>
					{
						if (MessageBox.Show(
							    "Are you sure you want to un-group these prescriptions and delete this group?",
							    "Confirm Delete Group", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
						{
							VariableRateMapReportPrescriptionGroup.Delete();
							OnDeleteGroup.Invoke(VariableRateMapReportPrescriptionGroupId);
						}
					});
			}
		}
		#endregion

		#region Manager Calls
		/// <summary>
		/// Each row is refreshed from the database before its prescription is updated, then given
		/// the group's name and saved. For example, a group with three rows renamed "north" causes
		/// one group save and three prescription saves.
		/// </summary>
		private void UpdateGroupFilename()
		{
			VariableRateMapReportPrescriptionGroup.Filename = FileName;
			VariableRateMapReportPrescriptionGroup.Save();
			foreach (var prescription in Prescriptions)
			{
				prescription.RefreshReportPrescription();
				prescription.Prescription.PrescriptionFileName = FileName;
				prescription.Prescription.Save();
			}
		}
		#endregion
	}
}
