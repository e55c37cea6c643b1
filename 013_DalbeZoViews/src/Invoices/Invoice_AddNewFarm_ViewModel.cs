/*
 * Backs a pick-a-farm dialog. It keeps the full list of farm summaries it was given, shows a
 * filtered copy in FarmSummaries, and passes the chosen one to a callback from the caller. The
 * constructor subscribes FilterItems to SearchText changes with a 500 ms delay, and each run
 * rebuilds FarmSummaries from the full list. Choosing a farm calls the callback first and only
 * then closes the parent window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsWPF;

namespace DalbeZo.Views.Invoices;

public class Invoice_AddNewFarm_ViewModel : Invoice_AddNew_ViewModelBase {
   private const         int                            TextFilterDelayInMilliseconds = 500;
   private readonly      Action<FarmSummary>            _addSelectedFarmSummary;
   /// <summary>
   /// Each filter run enumerates this sequence again, so a lazy query passed in is evaluated again
   /// on every search.
   /// </summary>
   private readonly      IEnumerable<FarmSummary>       _allFarmSummaries;
   private               ObservableCollection<FarmSummary> _farmSummaries;
   private              ICommand                       _farmSelectedCommand;

   public ObservableCollection<FarmSummary> FarmSummaries {
      get { return _farmSummaries; }
      set {
         // ObservableCollection compares by reference, so each new filtered collection always
         // raises the change notice.
         if( Equals( value, _farmSummaries ) ) return;
         _farmSummaries = value;
         RaisePropertyChanged( nameof( FarmSummaries ) );
      }
   }

   public Invoice_AddNewFarm_ViewModel( Action<FarmSummary> addSelectedFarmSummary, IEnumerable<FarmSummary> farmSummaries ) {
      _addSelectedFarmSummary = addSelectedFarmSummary;
      _allFarmSummaries       = farmSummaries;
      FarmSummaries           = new ObservableCollection<FarmSummary>( farmSummaries );

      _searchTextChangedSubscription = this.SubscribeToPropertyChange( nameof( SearchText ), FilterItems,
                                                                      TimeSpan.FromMilliseconds( TextFilterDelayInMilliseconds ) );

      // Checked only against the initial list; an empty filter result later does not set this
      // message.
      if( !FarmSummaries.Any() )
         WarningMessage = "No Farms to be added!";
   }

   /// <summary>
   /// Replaces the whole collection rather than editing it in place, so bindings see one property
   /// change per search.
   /// </summary>
   private void FilterItems() =>
      FarmSummaries = new ObservableCollection<FarmSummary>( _allFarmSummaries.Where( fs => fs.FarmName.ContainsIgnoreCase( SearchText ) ) );

   public ICommand FarmSelectedCommand
      => _farmSelectedCommand ??= new RelayCommand<FarmSummary>( async x => {
                                                                    _addSelectedFarmSummary.Invoke( x );
                                                                    CloseParentWindow();
                                                                 } );

   /// <summary>
   /// The base disposes the search subscription first, so no filter run can replace the collection
   /// after it is cleared.
   /// </summary>
   public override void Dispose() {
      base.Dispose();
      ViewModelBase_Manager.ClearObservableCollection( FarmSummaries );
   }
}
