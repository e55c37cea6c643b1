/*
 * Opens a report as a tab and lets the user step through its assessments one at a time.
 * ReportView_TabNavigator builds a ReportViewModel over a new ReportModel and adds it to the
 * tabbed view as a document. The view model keeps a private index into the model's Assessments
 * list. The Next and Previous commands move that index with wrap-around and put the matching item
 * into SelectedAssessment, which raises a change notification for the bound view.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalbeZo.Views.AssessmentView_WPF
{
    [SRDISingleton]
    public class ReportView_TabNavigator
    {
        public void AssessmentView_Screen(TabbedView_ViewModel tabbedView)
        {
            ReportViewModel vm = new ReportViewModel(new ReportModel());
            vm.TabbedView = tabbedView;
            tabbedView.AddDocument(vm);
        }
    }
    public class ReportViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// A new command object is built on every read of this property, so the current position is
        /// held only in selectedAssessmentIndex.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                return new RelayCommand<AssessmentModel>(
                    async (AssessmentModel o) =>
                    {
                        // From the last item it wraps to the first: with 3 assessments, index 2 is
                        // reset to -1 and then incremented to 0.
                        if (selectedAssessmentIndex >= _reportModel.Assessments.Count - 1)
                        {
                            selectedAssessmentIndex = -1;
                        }
                        selectedAssessmentIndex++;
                        SelectedAssessment = _reportModel.Assessments[selectedAssessmentIndex];
                        await Task.CompletedTask;
                    }
                );
            }
        }
        public ICommand PreviousCommand
        {
            get
            {
                return new RelayCommand<AssessmentModel>(
                    async (AssessmentModel o) =>
                    {
                        // From the first item it wraps to the last: with 3 assessments, index 0 is
                        // set to 3 and then decremented to 2.
                        if (selectedAssessmentIndex == 0)
                        {
                            selectedAssessmentIndex = _reportModel.Assessments.Count;
                        }
                        selectedAssessmentIndex--;
                        SelectedAssessment = _reportModel.Assessments[selectedAssessmentIndex];
                        await Task.CompletedTask;
                    }
                );
            }
        }
        public Guid _assessmentId;
        private BindingList<AssessmentModel> _assessments;
        private ReportModel _reportModel;
        private AssessmentModel _selectedAssessment;
        /// <summary>
        /// Starts at 0, which matches the first assessment selected by the constructor; the
        /// commands index _reportModel.Assessments, not the Assessments BindingList.
        /// </summary>
        private int selectedAssessmentIndex;

        public ReportViewModel(ReportModel reportModel)
        {
            _reportModel = reportModel;

            if (reportModel == null)
            {
                throw new ArgumentNullException(nameof(reportModel));
            }
            // The model's assessments are exposed as a BindingList for binding, and the first
            // entry becomes the selection, or null when there are none.
            Assessments = new BindingList<AssessmentModel>(reportModel.Assessments);
            SelectedAssessment = Assessments.FirstOrDefault();
        }

        public Guid AssessmentId
        {
            get => _assessmentId;
            set
            {
                _assessmentId = value;
                RaisePropertyChanged();
            }
        }
        public BindingList<AssessmentModel> Assessments
        {
            get => _assessments;
            set
            {
                _assessments = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Replacing the model changes which list the commands index, but Assessments,
        /// SelectedAssessment and the index keep their current values.
        /// </summary>
        public ReportModel Model
        {
            get => _reportModel;
            set
            {
                _reportModel = value;
                RaisePropertyChanged();
            }
        }

        public AssessmentModel SelectedAssessment
        {
            get => _selectedAssessment;
            set
            {
                _selectedAssessment = value;
                RaisePropertyChanged();
            }
        }
    }
}
