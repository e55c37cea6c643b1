using CropRecordsClientDB;
using CropRecordsWPF;
using DalbeZo.Views.MainWPF.TabbedView;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace DalbeZo.Views
{
    /// <summary>
    /// The program's view model: ViewModelBaseWPF with the app, the tab view that shows it and its
    /// loading state.
    /// </summary>
    public class ViewModelBase : ViewModelBaseWPF
    {
        public CropRecordsApp App { get; set; }

        public TabbedView_ViewModel TabbedView { get; set; }

        private bool loading;
        public bool Loading
        {
            get { return loading; }
            set
            {
                loading = value;
                RaisePropertyChanged("Loading");
            }
        }

        private bool loadingData;
        public bool LoadingData
        {
            get { return loadingData; }
            set
            {
                loadingData = value;
                RaisePropertyChanged("LoadingData");
            }
        }

        /// <summary>
        /// Runs once the view model is shown, in its tab (TabbedView_ViewModel.AddDocument) or its
        /// window (CropRecordsApp.DisplayWPFWindow).
        /// </summary>
        public virtual void FinishLoading()
        {
        }

        public virtual void CreateFromID(DBInfo dbinfo, Guid ID)
        {
        }

        /// <summary>
        /// Runs the action on the WPF dispatcher, at once when already on it.
        /// </summary>
        public override void RunOnUIThread(Action action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action);
        }

        /// <summary>
        /// Runs the asynchronous action on the WPF dispatcher, at once when already on it, and
        /// completes when the action has.
        /// </summary>
        public async Task RunOnUIThreadAsync(Func<Task> action)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher == null || dispatcher.CheckAccess())
                await action();
            else
                await dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        /// <summary>
        /// Closes this view model's tab: it leaves its tab view and is disposed.
        /// </summary>
        protected override void CloseTab()
        {
            TabbedView?.CloseTabCommand.Execute(this);
        }

        /// <summary>
        /// Empties a list of row view models, disposing each row (ViewModelBase_Manager.ClearBindingList).
        /// </summary>
        public void ClearBindingList<T>(System.ComponentModel.BindingList<T> viewModels)
        {
            viewModels.ClearBindingList();
        }
    }
}
