/*
 * Backs a pick-a-field dialog. It keeps the full list of field summaries it was given, shows a
 * filtered copy in FieldSummaries, and passes the chosen one to a callback from the caller. The
 * constructor subscribes FilterItems to SearchText changes with a 500 ms delay, and each run
 * rebuilds FieldSummaries from the full list by FieldName. Selecting a field calls the callback
 * and then closes the parent window, in that order. Disposal ends the subscription through the
 * base and then empties the current collection.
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

public class Invoice_AddNewField_ViewModel : Invoice_AddNew_ViewModelBase {
   private const    int                               TextFilterDelayInMilliseconds = 500;
   private readonly Action<FieldSummary>             _setSelectedFieldSummary;
   /// <summary>
   /// Enumerated again on every search, so a lazy sequence passed in is evaluated each time.
   /// </summary>
   private readonly IEnumerable<FieldSummary>        _allFieldSummaries;
   private          ObservableCollection<FieldSummary> _fieldSummaries;
   private         ICommand                          _fieldSelectedCommand;

   public ObservableCollection< FieldSummary> FieldSummaries {
      get { return _fieldSummaries; }
      set {
         if( Equals( value, _fieldSummaries ) ) return;
         _fieldSummaries = value;
         RaisePropertyChanged( nameof( FieldSummaries ) );
      }
   }

   public Invoice_AddNewField_ViewModel( Action<FieldSummary> setSelectedFieldSummary, IEnumerable<FieldSummary> fieldSummaries ) {
      _setSelectedFieldSummary = setSelectedFieldSummary;
      _allFieldSummaries       = fieldSummaries;
      FieldSummaries           = new ObservableCollection<FieldSummary>( fieldSummaries );

      // The base class's Dispose disposes this subscription, so it must be set here.
      _searchTextChangedSubscription = this.SubscribeToPropertyChange( nameof( SearchText ), FilterItems,
                                                                      TimeSpan.FromMilliseconds( TextFilterDelayInMilliseconds ) );

      // Reflects only the list given at construction; searches that match nothing leave this
      // unchanged.
      if( !FieldSummaries.Any() )
         WarningMessage = "No Fields to be added!";
   }

   private void FilterItems() =>
      FieldSummaries = new ObservableCollection<FieldSummary>( _allFieldSummaries.Where( fs => fs.FieldName.ContainsIgnoreCase( SearchText ) ) );

   /// <summary>
   /// Created once on first access and reused.
   /// </summary>
   public ICommand FieldSelectedCommand
      => _fieldSelectedCommand ??= new RelayCommand<FieldSummary>( async x => {
                                                                      _setSelectedFieldSummary.Invoke( x );
                                                                      base.CloseParentWindow();
                                                                   } );

   public override void Dispose() {
      base.Dispose();
      ViewModelBase_Manager.ClearObservableCollection( FieldSummaries );
   }
}
