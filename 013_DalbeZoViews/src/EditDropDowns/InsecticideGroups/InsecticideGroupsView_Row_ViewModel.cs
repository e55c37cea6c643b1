/*
 * Wraps one InsecticideGroup record for a single editable row and writes name edits straight back
 * to that record. InsecticideGroupLoadData must run before any other member is used, because it
 * sets both the record and the parent view model that the setters dereference. Selection changes
 * are passed up to the parent view model.
 */
using System;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.InsecticideGroups;

public class InsecticideGroupsView_Row_ViewModel
	: ViewModelBase
{
	private InsecticideGroupsView_ViewModel parentViewModel;
	private InsecticideGroup insecticideGroup;
	private Guid insecticideGroupID = Guid.Empty;
	private string insecticideGroupName;
	private bool isSelected;

	public InsecticideGroupsView_Row_ViewModel ()
	{

	}

	public InsecticideGroup InsecticideGroup { get { return insecticideGroup; } }
	public Guid InsecticideGroupID { get { return insecticideGroupID; } }

	/// <summary>
	/// A new name is saved only when it differs from the record's current name, so re-setting the
	/// same text causes no write.
	/// </summary>
	public string InsecticideGroupName {
		get { return insecticideGroupName; }
		set {
			insecticideGroupName = value;
			OnPropertyChanged ("InsecticideGroupName");

			if (insecticideGroup.InsecticideGroupName != insecticideGroupName) {
				insecticideGroup.InsecticideGroupName = insecticideGroupName;
				insecticideGroup.Save ();
			}
		}
	}

	/// <summary>
	/// The record's ID and name are copied into the backing fields, bypassing the setter so that
	/// loading never triggers a save.
	/// </summary>
	public void InsecticideGroupLoadData (InsecticideGroup harvestOperationType, InsecticideGroupsView_ViewModel parentViewModel)
	{
		this.parentViewModel = parentViewModel;

		insecticideGroup = harvestOperationType;
		insecticideGroupID = insecticideGroup.InsecticideGroupID;
		insecticideGroupName = insecticideGroup.InsecticideGroupName;
		OnPropertyChanged ("InsecticideGroupName");
	}

	/// <summary>
	/// Every assignment, even one to the same value, asks the parent to refresh its button state
	/// before change notification is raised.
	/// </summary>
	public bool IsSelected {
		get { return isSelected; }
		set {
			isSelected = value;
			parentViewModel.RefreshButtonIsEnabled ();
			OnPropertyChanged ("IsSelected");
		}
	}
}
