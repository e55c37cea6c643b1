/*
 * Searches soil test sample IDs by text and lists the matches with a result count. Ticked rows are
 * soft-deleted after a confirmation. The Enter key command and the search button run the same
 * search. It clears and refills the result list, then sets the count, whose setter builds the
 * count message.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDs.SoilTestSampleIDSearchWPF
{
	[SRDITransient]
	public class SoilTestSampleIDSearchView_ViewModel : ViewModelBase
	{
		ClientDeviceUser _clientDeviceUser;

		private int soilSampleIDResultsCount;
		private string soilSampleSearchString = "";
		private string soilSampleIDSearchResultsCountString = "No Results Found.";

		public override Type WPFViewType()
		{
			return typeof(SoilTestSampleIDSearchView);
		}
		/// <summary>
		/// Raises no change notification, so a value set from code does not reach the view.
		/// </summary>
		public string SoilSampleSearchString
		{
			get => soilSampleSearchString;
			set => soilSampleSearchString = value;
		}
		public int SoilSampleIDResultsCount
		{
			get => soilSampleIDResultsCount;
			// Example: 3 gives "3 Results Found."; 0 or a negative gives "No Results Found."
			set
			{
				soilSampleIDResultsCount = value;
				if (soilSampleIDResultsCount > 0)
				{
					SoilSampleIDSearchResultsCountString = soilSampleIDResultsCount.ToString() + " Results Found.";
				}
				else
				{
					SoilSampleIDSearchResultsCountString = "No Results Found.";
				}
			}
		}
		public string SoilSampleIDSearchResultsCountString
		{
			get => soilSampleIDSearchResultsCountString;
			set
			{
				soilSampleIDSearchResultsCountString = value;
				RaisePropertyChanged("SoilSampleIDSearchResultsCountString");
			}
		}
		public BindingList<SoilTestSampleNameSearchResult> SoilSampleIDSearchResults { get; set; } =
			new BindingList<SoilTestSampleNameSearchResult>();

		public SoilTestSampleIDSearchView_ViewModel(ClientDeviceUser clientDeviceUser)
		{
			_clientDeviceUser = clientDeviceUser;
			HeaderText = "Find Sample IDs";
		}

		public void SetApp(CropRecordsApp app)
		{
			App = app;
		}
		#region Commands

		#region SoilSampleIDsSearchEnterKeyCommand
		private ICommand soilSampleIDsSearchEnterKeyCommand;
		public ICommand SoilSampleIDsSearchEnterKeyCommand => soilSampleIDsSearchEnterKeyCommand ?? (soilSampleIDsSearchEnterKeyCommand = new DelegateCommand(SoilSampleIDsSearchEnterKeyAction));
		void SoilSampleIDsSearchEnterKeyAction()
		{
			SearchSoilSampleIDs();
		}
		#endregion SoilSampleIDsSearchEnterKeyCommand

		#region SearchSoilSampleIDsCommand
		private ICommand searchSoilSampleIDsCommand;
		public ICommand SearchSoilSampleIDsCommand => searchSoilSampleIDsCommand ?? (searchSoilSampleIDsCommand = new DelegateCommand(SearchSoilSampleIDsAction));
		void SearchSoilSampleIDsAction()
		{
			SearchSoilSampleIDs();
		}
		#endregion SearchSoilSampleIDsCommand
		private void SearchSoilSampleIDs()
		{
			ViewModelBase_Manager.ClearBindingList(SoilSampleIDSearchResults);
			List<SoilTestSampleNameSearchResult> soilTestSampleNameSearchResults = SoilTestSampleName_Manager.FindSoilTestSampleNames(_clientDeviceUser.UserDB.dbinfo, SoilSampleSearchString);
			foreach (SoilTestSampleNameSearchResult soilTestSampleNameSearchResult in soilTestSampleNameSearchResults)
			{
				// Only the listed properties are copied into a new result, so the selection flag
				// is not taken from the source result.
				SoilSampleIDSearchResults.Add(new SoilTestSampleNameSearchResult
				{
					FarmName = soilTestSampleNameSearchResult.FarmName,
					FieldName = soilTestSampleNameSearchResult.FieldName,
					FieldID = soilTestSampleNameSearchResult.FieldID,
					SoilTestFieldArea = soilTestSampleNameSearchResult.SoilTestFieldArea,
					SoilTestSampleName = soilTestSampleNameSearchResult.SoilTestSampleName,
					SoilTestSampleNameID = soilTestSampleNameSearchResult.SoilTestSampleNameID
				});
			}
			SoilSampleIDResultsCount = soilTestSampleNameSearchResults.Count;
		}
		#region DeleteSoilSampleIDsCommand
		private ICommand deleteSoilSampleIDsCommand;
		public ICommand DeleteSoilSampleIDsCommand => deleteSoilSampleIDsCommand ?? (deleteSoilSampleIDsCommand = new DelegateCommand(DeleteSoilSampleIDsAction));
		void DeleteSoilSampleIDsAction()
		{
			// Ticked rows are gathered first, because the loop below removes them from the shown
			// list.
			List<SoilTestSampleNameSearchResult> soilTestSampleNamesToDelete = new List<SoilTestSampleNameSearchResult>();
			foreach (SoilTestSampleNameSearchResult soilTestSampleNameSearchResult in SoilSampleIDSearchResults)
			{
				if (soilTestSampleNameSearchResult.SoilTestSampleSelected)
				{
					soilTestSampleNamesToDelete.Add(soilTestSampleNameSearchResult);
				}
			}
			if (soilTestSampleNamesToDelete.Count > 0)
			{
				// No prompt appears when no row is ticked, and answering No keeps every row.
				var result = MessageBox.Show("Are you sure you want to delete the selected sample IDs?", "Confirm Delete!", MessageBoxButton.YesNo, MessageBoxImage.Question);
				if (result == MessageBoxResult.Yes)
				{
					DBInfo dbinfo = _clientDeviceUser.UserDB.dbinfo;
					foreach (SoilTestSampleNameSearchResult soilTestSampleNameSearchResult in soilTestSampleNamesToDelete)
					{
						SoilTestSampleName soilTestSampleName = new SoilTestSampleName(dbinfo, soilTestSampleNameSearchResult.SoilTestSampleNameID);
						// Deleting means marking the record Obsolete and saving it. A record that
						// is already obsolete is not saved again, but its row is removed either
						// way.
						if (soilTestSampleName.Obsolete == false)
						{
							soilTestSampleName.Obsolete = true;
							soilTestSampleName.Save();
						}
						SoilSampleIDSearchResults.Remove(soilTestSampleNameSearchResult);
					}
				}
			}
		}
		#endregion DeleteSoilSampleIDsCommand
		#endregion

		#region SubscribeEvents
		/// <summary>
		/// Adds nothing to the base subscription; this view model handles no notifications itself.
		/// </summary>
		public override void SubscribeEvents()
		{
			base.SubscribeEvents();
		}

		public override void UnsubscribeEvents()
		{
			base.UnsubscribeEvents();
		}
		#endregion

		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(SoilSampleIDSearchResults);
			base.Dispose();
		}
	}
}
