/*
 * Shared base for the farm and field pickers. It holds the search text, warning text and drop-down
 * state that the views bind to, plus commands to close the window and to open the drop-down.
 * Derived classes set the search subscription in their constructors, and Dispose releases it after
 * the base ViewModelBase cleanup.
 */
using System;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.Invoices;

public abstract class Invoice_AddNew_ViewModelBase : ViewModelBase {
   /// <summary>
   /// Must be assigned before Dispose runs, because Dispose calls it without a null check.
   /// </summary>
   protected IDisposable _searchTextChangedSubscription;
   private   ICommand    _cancelCommand;
   private   ICommand    _gotFocusCommand;
   private   bool        _isDropDownOpen;

   private   string     _searchText;

   public string SearchText {
      get { return _searchText; }
      set {
         // Setting the same text raises nothing, so the delayed filter is not triggered again.
         if( Equals( value, _searchText ) ) return;
         _searchText = value;
         RaisePropertyChanged( nameof( SearchText ) );
      }
   }
   
   private string _warningMessage;
   public string WarningMessage {
      get => _warningMessage;
      set {
         if( value == _warningMessage ) return;
         _warningMessage = value;
         RaisePropertyChanged();
      }
   }

   public bool IsDropDownOpen {
      get => _isDropDownOpen;
      set {
         if( value == _isDropDownOpen ) return;
         _isDropDownOpen = value;
         RaisePropertyChanged();
      }
   }
   public ICommand CancelCommand => _cancelCommand ??= new DelegateCommand( this.CloseParentWindow );

   /// <summary>
   /// Only opens the drop-down; nothing here sets IsDropDownOpen back to false.
   /// </summary>
   public ICommand GotFocusCommand => _gotFocusCommand ??= new DelegateCommand( () => {
                                                                                   IsDropDownOpen = true;
                                                                                } );

   public override void Dispose() {
      base.Dispose();
      _searchTextChangedSubscription.Dispose();
   }
}
