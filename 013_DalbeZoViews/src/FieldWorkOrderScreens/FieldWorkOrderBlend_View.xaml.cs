/*
 * Shows one work-order blend row as a read-only summary and offers edit and delete actions for it.
 * SetFieldWorkOrderBlend fills display strings, joining each number with its unit, and keeps the
 * app, user and farm for later calls. EditBlendCommand opens the blend editor in its own window
 * over the same row object, so saves made there land on that row. Refresh reloads the row and
 * rebuilds the summary. Unlike the editor, no setter here writes to the row.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using DalbeZo.Views.FieldWorkOrderScreens;

namespace DalbeZo.Views.FieldWorkOrderScreens
{
    /// <summary>
    /// Interaction logic for FieldWorkOrderBlend_View.xaml
    /// </summary>
    public partial class FieldWorkOrderBlend_View : UserControl
    {
        public FieldWorkOrderBlend_View()
        {
            InitializeComponent();
        }
    }

    public class FieldWorkOrderBlend_View_ViewModel : ViewModelBase
    {
        /// <summary>
        /// The actual FieldWorkOrderBlend BaseRow this view model is wrapping
        /// </summary>
        public FieldWorkOrderBlend? FieldWorkOrderBlend { get; set; }

        /// <summary>
        /// Copied from the row by SetFieldWorkOrderBlend and returned as ID; it is Guid.Empty
        /// before that call.
        /// </summary>
        public Guid FieldWorkOrderBlendID = Guid.Empty;

        public override Guid ID => FieldWorkOrderBlendID;

        /// <summary>
        /// Kept so they can be handed to the editor view model and to Refresh.
        /// </summary>
        private DBInfo? dbinfo;
        private ClientDeviceUser? clientDeviceUser;
        private Farm_Desktop? farm;

        private bool isSelected = false;

        /// <summary>
        /// Selection flag for the view, announced to bindings on every set.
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

        private string blendName = "";

        public string BlendName
        {
            get { return blendName; }
            set
            {
                blendName = value;
                RaisePropertyChanged("BlendName");
            }
        }

        private string rate = "";

        /// <summary>
        /// Holds display text that combines number and unit, set whole by SetFieldWorkOrderBlend.
        /// Nothing here parses it back.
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

        public FieldWorkOrderBlend_View_ViewModel()
            : base()
        {
            SourceScreen = Guid.NewGuid();
        }

        public void SetFieldWorkOrderBlend(CropRecordsApp app, ClientDeviceUser clientDeviceUser, FieldWorkOrderBlend fieldWorkOrderBlend, Farm_Desktop farm)
        {
            App = app;
            dbinfo = fieldWorkOrderBlend.DBInfo;
            this.clientDeviceUser = clientDeviceUser;
            FieldWorkOrderBlend = fieldWorkOrderBlend;
            FieldWorkOrderBlendID = fieldWorkOrderBlend.FieldWorkOrderBlendID;
            this.farm = farm;

            BlendName = fieldWorkOrderBlend.Blend.Description;
            // Joins number and unit with a space; for example, Rate 12.5 and RateUnit "lb/ac" give
            // "12.5 lb/ac". An empty unit leaves a trailing space.
            Rate = fieldWorkOrderBlend.Rate.ToString() + " " + fieldWorkOrderBlend.RateUnit;
            TotalRequired = fieldWorkOrderBlend.TotalQuantityOfProduct.ToString() + " " + fieldWorkOrderBlend.TotalQuantityUnit;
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
        /// Reloads the row first so the editor starts from stored values. It then loads a new
        /// editor view model with the same row object and shows it through App.DisplayWPFWindow
        /// with TabbedView, a resizable 600 by 600 window and a fresh editor view.
        /// </summary>
        public ICommand EditBlendCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    FieldWorkOrderBlend.Reload();
                    var VM = new FieldWorkOrderBlend_Editor_ViewModel();

                    VM.SetFieldWorkOrderBlend(App, clientDeviceUser, FieldWorkOrderBlend, farm);
                    App.DisplayWPFWindow(TabbedView, true, "Edit Fertilizer (Blend)", ResizeMode.CanResizeWithGrip, new FieldWorkOrderBlend_Editor_View(), VM, 600, 600);
                });
            }
        }

        public ICommand DeleteBlendCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // Deletes only when the user answers Yes; No leaves the row as it is. This
                    // command does not rebuild the summary itself.
                    MessageBoxResult result = MessageBox.Show("Are you sure you want to delete this blend?", "Confirm Delete!", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        FieldWorkOrderBlend.Delete();
                    }
                });
            }
        }

        /// <summary>
        /// Reloads the row, then reruns SetFieldWorkOrderBlend with the kept app, user and farm.
        /// This depends on SetFieldWorkOrderBlend having run once.
        /// </summary>
        public override void Refresh()
        {
            FieldWorkOrderBlend.Reload();
            SetFieldWorkOrderBlend(App, clientDeviceUser, FieldWorkOrderBlend, farm);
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
