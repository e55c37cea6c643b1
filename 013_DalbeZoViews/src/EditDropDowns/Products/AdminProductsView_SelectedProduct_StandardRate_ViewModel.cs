/*
 * Represents one standard application rate of a herbicide as an editable row. SetHerbicideRate
 * must run first: it stores the rate record and the parent panel, then copies rate, unit,
 * description and formulation into backing fields without saving. Each property setter then writes
 * its value back to the record, saving only when it differs. DeleteCommand deletes the record
 * after confirmation. The row itself is not removed here; the parent panel drops it when it
 * handles a Destroy notification for this rate ID.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.Products
{
    public class AdminProductsView_SelectedProduct_StandardRate_ViewModel : ViewModelBase, IComparable<AdminProductsView_SelectedProduct_StandardRate_ViewModel>
    {
        public AdminProductsView_SelectedProduct_StandardRate_ViewModel()
        { }

        AdminProductsView_SelectedProductView_ViewModel parentViewModel;

        HerbicideRate herbicideRate;
        /// <summary>
        /// Returns the rate ID captured in SetHerbicideRate, which is the key the parent uses to
        /// remove this row on Destroy.
        /// </summary>
        public override Guid ID { get => herbicideRateID; }
        Guid herbicideRateID = Guid.Empty;
        public HerbicideRate HerbicideRate { get { return herbicideRate; } }
        public Guid HerbicideRateID { get => herbicideRateID; }

        string rate;
        public string Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                OnPropertyChanged("Rate");
                double rateToSave;
                // TryParse uses the current culture, and text that does not parse, such as "abc"
                // or an empty string, stays in the box but is not saved. For example, "2.5" parses
                // to 2.5 and is saved only if the record holds a different value.
                bool parsable = Double.TryParse(Rate, out rateToSave);
                if (parsable)
                {
                    if (herbicideRate.Rate != rateToSave)
                    {
                        herbicideRate.Rate = rateToSave;
                        herbicideRate.Save();
                    }
                }
            }
        }

        string description;
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");

                // Needs a bound record, and saves only when the description changes.
                if (herbicideRate.Description != description)
                {
                    herbicideRate.Description = description;
                    herbicideRate.Save();
                }
            }
        }

        string herbicideRateUnit;
        public string HerbicideRateUnit
        {
            get { return herbicideRateUnit; }
            set
            {
                herbicideRateUnit = value;
                OnPropertyChanged("HerbicideRateUnit");
                if (herbicideRate.HerbicideRateUnit != herbicideRateUnit)
                {
                    herbicideRate.HerbicideRateUnit = herbicideRateUnit;
                    herbicideRate.Save();
                }
            }
        }

        string formulation;
        public string Formulation
        {
            get { return formulation; }
            set
            {
                formulation = value;
                OnPropertyChanged("Formulation");
                if (herbicideRate.Formulation != formulation)
                {
                    herbicideRate.Formulation = formulation;
                    herbicideRate.Save();
                }
            }
        }

        public void SetHerbicideRate(HerbicideRate herbicideRate, AdminProductsView_SelectedProductView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.herbicideRate = herbicideRate;
            herbicideRateID = herbicideRate.HerbicideRateID;
            // Formatted with "0.##", so 2.456 shows as "2.46" and 3.0 as "3". Fields are set
            // directly so that loading does not trigger the saving setters.
            rate = herbicideRate.Rate.ToString("0.##"); OnPropertyChanged("Rate");
            herbicideRateUnit = herbicideRate.HerbicideRateUnit; OnPropertyChanged("HerbicideRateUnit");
            description = herbicideRate.Description; OnPropertyChanged("Description");
            formulation = herbicideRate.Formulation; OnPropertyChanged("Formulation");
        }

        public ICommand DeleteCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Deletes only on Yes; the row stays in the list until the parent handles the
                    // Destroy notification.
                    MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this Herbicide Rate?", "Confirm Delete!", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        HerbicideRate.Delete();
                    }
                });
            }
        }


        public RelayCommand<ViewModelBaseWPF> ChooseHerbicideRateUnitCommand
        {
            get
            {
                return new RelayCommand<ViewModelBaseWPF>(async (viewModelBase) =>
                {
                    // Only UnLinkedComboBoxTextViewModel picks set the unit, and that assignment
                    // saves through the HerbicideRateUnit setter.
                    if (viewModelBase is UnLinkedComboBoxTextViewModel)
                    {
                        UnLinkedComboBoxTextViewModel view;
                        view = (viewModelBase as UnLinkedComboBoxTextViewModel);
                        if (view != null)
                            HerbicideRateUnit = view.Text;
                    }
                });
            }
        }


        public int CompareTo(AdminProductsView_SelectedProduct_StandardRate_ViewModel other)
        {
            // Orders by description using culture-sensitive comparison; Description must be
            // non-null on this row.
            return this.Description.CompareTo(other.Description);
        }


        /// <summary>
        /// Does nothing, so the row keeps the values loaded by SetHerbicideRate.
        /// </summary>
        public override void Refresh()
        {
        }

    }
}
