/*
 * Searches tissue test sample names in the current user's database and lets the user obsolete
 * selected matches. SetApp supplies the database info that both actions read. A search clears the
 * bound results, refills them with copies of the manager's results, then sets the count, which
 * rewrites the status text. Deleting marks each checked row obsolete and drops it from the list.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDs.TissueTestSampleIDSearchWPF;

[SRDITransient]
public class TissueTestSampleIDSearchView_ViewModel : ViewModelBase
{
    // keeps track of the logged on user
    private ClientDeviceUser _clientDeviceUser;

    // db info variable used throughout the app to look up and reload data concerning the current DB
    private DBInfo dbinfo;

    //----------- Tissue Test Sample ID Search ----------------------
    private string tissueSampleSearchString = "";

    // NameIDresults - bindings holds data found from  stationId name search
    public BindingList<TissueTestSampleNameSearchResult> TissueSampleIDSearchResults { get; set; } = new();

    // Keeps the count of the results of the  search - used to populate the UI
    private int tissueSampleIDResultsCount;
    /// <summary>
    /// Starts with the same text the count setter uses for zero, so the view reads correctly before
    /// any search.
    /// </summary>
    private string tissueSampleIDSearchResultsCountString = "No Results Found.";
    private ICommand tissueSampleIDsSearchEnterKeyCommand;

    // return the type of the view
    public override Type WPFViewType()
    {
        return typeof(TissueTestSampleIDSearchView);
    }

    /// <summary>
    /// Plain setter with no change notification; the value is only read when a search runs.
    /// </summary>
    public string TissueSampleSearchString
    {
        get => tissueSampleSearchString;
        set => tissueSampleSearchString = value;
    }

    /// <summary>
    /// Setting the count also rewrites the status text: 3 gives "3 Results Found.", while 0 or any
    /// negative value gives "No Results Found.".
    /// </summary>
    public int TissueSampleIDResultsCount
    {
        get => tissueSampleIDResultsCount;
        set
        {
            tissueSampleIDResultsCount = value;
            if (tissueSampleIDResultsCount > 0)
            {
                TissueSampleIDSearchResultsCountString = tissueSampleIDResultsCount + " Results Found.";
            }
            else
            {
                TissueSampleIDSearchResultsCountString = "No Results Found.";
            }
        }
    }

    public string TissueSampleIDSearchResultsCountString
    {
        get => tissueSampleIDSearchResultsCountString;
        set
        {
            tissueSampleIDSearchResultsCountString = value;
            RaisePropertyChanged("TissueSampleIDSearchResultsCountString");
        }
    }

    /// <summary>
    /// Only stores the user; dbinfo stays unset until SetApp runs.
    /// </summary>
    public TissueTestSampleIDSearchView_ViewModel(ClientDeviceUser clientDeviceUser)
    {
        _clientDeviceUser = clientDeviceUser;
        HeaderText = "Find Sample IDs"; 
    }

    /// <summary>
    /// Must run before a search or delete, because both pass the dbinfo taken here from the user's
    /// database.
    /// </summary>
    public void SetApp(CropRecordsApp app)
    {
        App = app;
        dbinfo = _clientDeviceUser.UserDB.dbinfo;
    }

    #region Commands for UI
    /// <summary>
    /// The Enter key and search button commands each call SearchTissueSampleIDs; every command here
    /// is created on first read and then cached.
    /// </summary>
    public ICommand TissueSampleIDsSearchEnterKeyCommand
    {
        get { return tissueSampleIDsSearchEnterKeyCommand ?? (tissueSampleIDsSearchEnterKeyCommand = new DelegateCommand(TissueSampleIDsSearchEnterKeyAction)); }
    }

    private void TissueSampleIDsSearchEnterKeyAction()
    {
        SearchTissueSampleIDs();
    }

    private ICommand searchTissueSampleIDsCommand;

    public ICommand SearchTissueSampleIDsCommand
    {
        get { return searchTissueSampleIDsCommand ?? (searchTissueSampleIDsCommand = new DelegateCommand(SearchTissueSampleIDsAction)); }
    }

    private void SearchTissueSampleIDsAction()
    {
        SearchTissueSampleIDs();
    }

    /// <summary>
    /// Clears the old results first, so each search replaces rather than appends.
    /// </summary>
    private void SearchTissueSampleIDs()
    {
        TissueSampleIDSearchResults.ClearBindingList();

        var results = TissueTestSampleName_Manager.FindTissueTestSampleNames(dbinfo, TissueSampleSearchString);

        foreach (var result in results)
        {
            // Copies each result field by field into a new bound row.
            TissueSampleIDSearchResults.Add(new TissueTestSampleNameSearchResult() 
            { FarmName = result.FarmName, FieldName = result.FieldName, FieldID = result.FieldID, TissueTestFieldArea = result.TissueTestFieldArea, TissueTestSampleName = result.TissueTestSampleName, TissueTestSampleNameID = result.TissueTestSampleNameID });
        }

        // Set after the list is filled so the status text matches the rows shown.
        TissueSampleIDResultsCount = results.Count;
    }
    #endregion

    #region DeleteTissueSampleIDsCommand (Delete Lot Names)

    private ICommand deleteTissueSampleIDsCommand;

    public ICommand DeleteTissueSampleIDsCommand
    {
        get { return deleteTissueSampleIDsCommand ?? (deleteTissueSampleIDsCommand = new DelegateCommand(DeleteTissueSampleIDsAction)); }
    }

    private void DeleteTissueSampleIDsAction()
    {
        // Checked rows are gathered into a separate list first, because removing items from
        // TissueSampleIDSearchResults while enumerating it would fail.
        var list = new List<TissueTestSampleNameSearchResult>();

        foreach (var item in TissueSampleIDSearchResults)
            { if (item.TissueTestSampleSelected) { list.Add(item); } }

        if (list.Count > 0)
        {
            if (MessageBox.Show("Are you sure you want to delete the selected sample IDs?", "Confirm Delete!", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
            {
                foreach (var item in list)
                {
                    // Each row is reloaded from the database by its ID and marked obsolete instead
                    // of being deleted; a record already obsolete is not saved again.
                    var tissueSampleName = new TissueTestSampleName(dbinfo, item.TissueTestSampleNameID);
                    if (!tissueSampleName.Obsolete)
                    {
                        tissueSampleName.Obsolete = true;
                        tissueSampleName.Save();
                    }

                    // The row leaves the bound list whether or not a save was needed.
                    TissueSampleIDSearchResults.Remove(item);
                }
            }
        }
    }
    #endregion
    #region events subscriptions

    public override void SubscribeEvents()
    {
        base.SubscribeEvents();
    }

    public override void UnsubscribeEvents()
    {
        base.UnsubscribeEvents();
    }

    #endregion
    #region cleanup

    /// <summary>
    /// Empties the bound results before the base disposal runs.
    /// </summary>
    public override void Dispose()
    {
        TissueSampleIDSearchResults.ClearBindingList();

        base.Dispose();
    }

    #endregion
}
