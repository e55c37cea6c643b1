/*
 * Wraps one herbicide record as a row in the products admin list. SetHerbicide must run first: it
 * stores the record and the parent view model, then copies the ID and name into fields that every
 * later member reads. Editing ProductName writes the new name back to the record, and saves only
 * when the name differs. CompareTo orders rows by name. The select button does nothing itself; it
 * passes this row to whatever command the owner has placed in OnSelectProductButtonCommand.
 * Refresh re-reads the record by calling SetHerbicide again.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.Products
{
    public class AdminProductsView_ProductRow_ViewModel : ViewModelBase, IComparable<AdminProductsView_ProductRow_ViewModel>
    {
        public AdminProductsView_ProductRow_ViewModel()
        {

        }

        AdminProductsView_ViewModel parentViewModel;

        Herbicide herbicide;
        public Herbicide Herbicide { get { return herbicide; } }

        /// <summary>
        /// ID reports the herbicide ID captured in SetHerbicide, so it stays Guid.Empty until a
        /// record has been bound.
        /// </summary>
        public override Guid ID { get => herbicideID; }
        Guid herbicideID = Guid.Empty;
        public Guid HerbicideID { get => herbicideID; }

        string productName;
        public string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
                OnPropertyChanged("ProductName");
                // Requires SetHerbicide to have run, since herbicide is dereferenced here; the
                // save is skipped when the name is unchanged, so setting the same text again costs
                // no database write.
                if (herbicide.Name != productName)
                {
                    herbicide.Name = productName;
                    herbicide.Save();
                }
            }
        }

        public void SetHerbicide(Herbicide herbicide, AdminProductsView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.herbicide = herbicide;
            herbicideID = this.herbicide.HerbicideID;
            // Assigns the backing field rather than ProductName so that loading the name does not
            // run the setter's compare-and-save path.
            productName = this.herbicide.Name;
            OnPropertyChanged("ProductName");
        }

        public int CompareTo(AdminProductsView_ProductRow_ViewModel other)
        {
            // Uses culture-sensitive string comparison, so for example "apple" sorts before
            // "Banana"; ProductName must be non-null on this row.
            return ProductName.CompareTo(other.ProductName);
        }


        bool isSelected = false;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        bool isActiveRow = false;

        public bool IsActiveRow
        {
            get { return isActiveRow; }
            set
            {
                isActiveRow = value;
                OnPropertyChanged("IsActiveRow");
            }
        }
        RelayCommand<AdminProductsView_ProductRow_ViewModel> onSelectProductButtonCommand;
        public RelayCommand<AdminProductsView_ProductRow_ViewModel> OnSelectProductButtonCommand { get { return onSelectProductButtonCommand; } set { onSelectProductButtonCommand = value; } }

        public ICommand SelectProductButtonCommand
        {
            get
            {
                // A new command is built on each read; when no OnSelectProductButtonCommand has
                // been assigned, the null-conditional call makes the click do nothing.
                return new DelegateCommand(async () =>
                {
                    OnSelectProductButtonCommand?.Execute(this);
                });
            }
        }

        public override void Refresh()
        {
            // Re-binds the same record and parent, which re-reads Name into the row and raises the
            // ProductName change; herbicide must already be set, because SetHerbicide dereferences
            // it.
            SetHerbicide(herbicide, parentViewModel);
        }
    }

}
