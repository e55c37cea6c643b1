/*
 * Shows one work-order fertilizer row as a read-only summary with edit and delete actions.
 * SetFieldWorkOrderFertilizer builds the display strings, pairing each number with its unit, and
 * keeps the app and user for later. EditFertilizerCommand hands the same row object to a new
 * fertilizer editor in its own window, so changes saved there land on this row. Refresh reloads
 * the row and rebuilds the summary. Unlike the editor, none of these setters write to the row.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using DalbeZo.Views.FieldWorkOrderScreens;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderFertilizer_View.xaml
    /// </summary>
    public partial class FieldWorkOrderFertilizer_View : UserControl
    {
        public FieldWorkOrderFertilizer_View()
        {
            InitializeComponent();
        }
    }

    public class FieldWorkOrderFertilizer_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The actual FieldWorkOrderFertilizer BaseRow this view model is wrapping
        /// </summary>
        public FieldWorkOrderFertilizer? FieldWorkOrderFertilizer { get; set; }

        /// <summary>
        /// Set from the row by SetFieldWorkOrderFertilizer and returned as ID; it is Guid.Empty
        /// until then.
        /// </summary>
        public Guid FieldWorkOrderFertilizerID = Guid.Empty;

        public override Guid ID => FieldWorkOrderFertilizerID;

        /// <summary>
        /// Kept only so it can be passed to the editor view model and to Refresh.
        /// </summary>
        private DBInfo? dbinfo;
        private ClientDeviceUser? clientDeviceUser;

        private bool isSelected = false;

        /// <summary>
        /// Selection flag for the view, announced on every set.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private string fertilizerName = "";

        public string FertilizerName
        {
            get { return fertilizerName; }
            set
            {
                fertilizerName = value;
                RaisePropertyChanged("FertilizerName");
            }
        }

        private string rate = "";

        /// <summary>
        /// Holds display text that combines number and unit. It is filled whole by
        /// SetFieldWorkOrderFertilizer and never parsed back.
        /// </summary>
        public string Rate
        {
            get
            {
                return rate;
            }
            set
            {
                rate = value;
                RaisePropertyChanged("Rate");
            }
        }


        private string totalRequired = "";

        public string TotalRequired
        {
            get
            {
                return totalRequired;
            }
            set
            {
                totalRequired = value;
                RaisePropertyChanged("TotalRequired");
            }
        }

        public FieldWorkOrderFertilizer_View_ViewModel()
            : base()
        {
            SourceScreen = Guid.NewGuid();
        }

        public void SetFieldWorkOrderFertilizer(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrderFertilizer fieldWorkOrderFertilizer)
        {
            App = app;
            dbinfo = fieldWorkOrderFertilizer.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            FieldWorkOrderFertilizer = fieldWorkOrderFertilizer;
            FieldWorkOrderFertilizerID = fieldWorkOrderFertilizer.FieldWorkOrderFertilizerID;

            FertilizerName = fieldWorkOrderFertilizer.Fertilizer.FertilizerName;
            // Number and unit are joined with a space; for example, Rate 150 and RateUnit "kg/ha"
            // give "150 kg/ha". An empty unit leaves a trailing space.
            Rate = fieldWorkOrderFertilizer.Rate.ToString() + " " + fieldWorkOrderFertilizer.RateUnit;
            TotalRequired = fieldWorkOrderFertilizer.TotalQuantityOfProduct.ToString() + " " + fieldWorkOrderFertilizer.TotalQuantityUnit;
        }


        public override void SubscribeEvents()
        {
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// Reloads the row so the editor opens on stored values. It then builds an editor view
        /// model over the same row object and shows it through App.DisplayWPFWindow with
        /// TabbedView, a resizable 600 by 600 window and a fresh editor view.
        /// </summary>
        public ICommand EditFertilizerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    FieldWorkOrderFertilizer.Reload();
                    var VM = new FieldWorkOrderFertilizer_Editor_ViewModel();

                    VM.SetFieldWorkOrderFertilizer(App, clientDeviceUser, FieldWorkOrderFertilizer);
                    App.DisplayWPFWindow(TabbedView, true, "Edit Fertilizer (With Seed)", ResizeMode.CanResizeWithGrip, new FieldWorkOrderFertilizer_Editor_View(), VM, 600, 600);
                });
            }
        }

        public ICommand DeleteFertilizerCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The row is deleted only on a Yes answer. This command does not rebuild the
                    // summary afterwards.
                    MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this fertilizer?", "Confirm Delete!", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        FieldWorkOrderFertilizer.Delete();
                    }
                });
            }
        }

        /// <summary>
        /// Reloads the row, then reruns SetFieldWorkOrderFertilizer with the kept app and user.
        /// This requires an earlier SetFieldWorkOrderFertilizer call.
        /// </summary>
        public override void Refresh()
        {
            FieldWorkOrderFertilizer.Reload();
            SetFieldWorkOrderFertilizer(App, clientDeviceUser, FieldWorkOrderFertilizer);
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        public override void RefreshChildTabbedViews()
        {
        }
    }
}
