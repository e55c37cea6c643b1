/*
 * Backs a popup for editing one field's notes, restrictions and two weed texts within a crop
 * report. The weed texts are filled through CropReportEditor_WeedPicker_View_ViewModel, either
 * silently with automatic weed selection or by opening the picker window. While the picker window
 * is open, the parent's ShowFieldEditorPopup flag hides this popup.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using System.ComponentModel;
using System.Windows.Input;
using DalbeZo.Views.Reports.CropReportEditor;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.Reports.CropReportWPF {
    public class CropReport_View_FieldEditorPopup_ViewModel : ViewModelBase {
        private string annuals = string.Empty;
        private Field _field = null;
        private string notes;
        private CropReport_ViewModel parent = null;
        private string restrictions;

        private string winterAnnuals = string.Empty;

        /// <summary>
        /// Read-only and derived from the field, so SetApp raises its change by hand. It is null
        /// until a field is set.
        /// </summary>
        public string FieldName {
            get { return _field?.FieldName; }
        }

        public string Notes {
            get => notes;

            set {
                notes = value;
                RaisePropertyChanged("Notes");
            }
        }

        public string Restrictions {
            get => restrictions;

            set {
                restrictions = value;
                RaisePropertyChanged("Restrictions");
            }
        }

        public string Annuals {
            get => annuals;

            set {
                annuals = value;
                RaisePropertyChanged("Annuals");
            }
        }

        public string WinterAnnuals {
            get => winterAnnuals;

            set {
                winterAnnuals = value;
                RaisePropertyChanged("WinterAnnuals");
            }
        }

        public BindingList<CropRow> Crops { get; set; } = new BindingList<CropRow>();

        public void SetApp(CropRecordsApp app, Field field, string notes, string restrictions, string annuals, string winterAnnuals, CropReport_ViewModel parent) {
            this.App = app;
            this._field = field;
            this.Notes = notes;
            this.Restrictions = restrictions;
            this.Annuals = annuals;
            this.WinterAnnuals = winterAnnuals;
            this.parent = parent;
            RaisePropertyChanged("FieldName");
        }

        /// <summary>
        /// Each getter returns a new command instance. This one never opens a window: it runs one
        /// picker view model twice with automatic adding, first for winter annuals and perennials
        /// and then for annuals, taking its Weeds text each time. Reusing the view model works
        /// because SetApp reloads the type filter and the observations on every call.
        /// </summary>
        public ICommand AddWeedsCommand {
            get {
                return new DelegateCommand(() => {
                    var viewModel = new CropReportEditor_WeedPicker_View_ViewModel();

                    viewModel.SetApp(App,
                        _field, WinterAnnuals,
                        WeedSelectionType.WinterAnnualsPerennials,
                        automaticallyAddWeeds: true);

                    WinterAnnuals = viewModel.Weeds;

                    viewModel.SetApp(App,
                        _field, Annuals,
                        WeedSelectionType.Annuals,
                        automaticallyAddWeeds: true);

                    Annuals = viewModel.Weeds;
                });
            }
        }

        /// <summary>
        /// Hides this popup while the picker window is shown, and keeps the picker's text only if
        /// OkPressed is set when DisplayWPFWindow returns. Cancel leaves Annuals as it was, and the
        /// popup is shown again in both cases.
        /// </summary>
        public ICommand AnnualsCommand {
            get {
                return new DelegateCommand(() => {
                    parent.ShowFieldEditorPopup = false;
                    var viewModel = new CropReportEditor_WeedPicker_View_ViewModel();

                    viewModel.SetApp(App,
                        _field, Annuals,
                        WeedSelectionType.Annuals,
                        automaticallyAddWeeds: false);

                    App.DisplayWPFWindow(null, "Pick Weeds", System.Windows.ResizeMode.CanResizeWithGrip, new CropReportEditor_WeedPicker_View(), viewModel, 800, 700);

                    if (viewModel.OkPressed)
                        Annuals = viewModel.Weeds;
                    parent.ShowFieldEditorPopup = true;
                });
            }
        }

        /// <summary>
        /// Same flow as AnnualsCommand, for the winter annual and perennial group and the
        /// WinterAnnuals text.
        /// </summary>
        public ICommand WinterAnnualsCommand {
            get {
                return new DelegateCommand(() => {
                    parent.ShowFieldEditorPopup = false;
                    var viewModel = new CropReportEditor_WeedPicker_View_ViewModel();

                    viewModel.SetApp(App,
                        _field, WinterAnnuals,
                        WeedSelectionType.WinterAnnualsPerennials,
                        automaticallyAddWeeds: false);

                    App.DisplayWPFWindow(null, "Pick Weeds", System.Windows.ResizeMode.CanResizeWithGrip, new CropReportEditor_WeedPicker_View(), viewModel, 800, 700);

                    if (viewModel.OkPressed)
                        WinterAnnuals = viewModel.Weeds;
                    parent.ShowFieldEditorPopup = true;
                });
            }
        }

        /// <summary>
        /// Plain pair of year and crop name for the Crops list, both kept as strings.
        /// </summary>
        public class CropRow {
            public CropRow(string year, string cropName) {
                Year = year;
                CropName = cropName;
            }

            public string Year { get; set; }

            public string CropName { get; set; }

        }
    }
}
