/*
 * Holds the registered tabbed views and moves view models in and out of their document lists. New
 * documents go to the first view or to a given registered view and become the selected tab.
 * Closing a document moves the selection, removes and disposes it. Screen ID lookups search all
 * views in list order.
 */
using DalbeZo.Views.About;
using DalbeZo.Views.Main;
using DalbeZo.Views.Main.DiagnosticSystemInformation;
using DalbeZo.Views.Main.DisplayEulaScreen;
using DalbeZo.Views.Main.DisplayLicenseScreen;
using DalbeZo.Views.Main.MainSettings;
using DalbeZo.Views.Map3DObservation.Map3DObservationAddEditView;
using DalbeZo.Views.Map3DObservation.Map3DObservationMainView;
using DalbeZo.Views.Mapping;
using DalbeZo.Views.Mapping.MappingStatsScreen;
using DalbeZo.Views.MapsTesting;
using DalbeZo.Views.MultiKMZExport;
using DalbeZo.Views.NetCdfView.NetCdf_Viewer;
using DalbeZo.Views.Notes;
using DalbeZo.Views.Notifications;
using DalbeZo.Views.WPFControlsTest;
using CropRecordsClientDB;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;
using CropRecordsPCL;
using CropRecordsPCL.Models;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    public class Tab_Navigator
    {
        private CropRecordsApp App;

        public System.Windows.Window ParentWindow { get; set; }
        /// <summary>
        /// Index 0 is the target of the one-argument AddDocument, and every search walks the views
        /// in this order.
        /// </summary>
        public List<TabbedView_ViewModel> TabbedViews { get; set; } = new List<TabbedView_ViewModel>();

        public Tab_Navigator(CropRecordsApp app)
        {
            App = app;
        }

		public void AddDocument(object viewModelBase)
		{
			// Non-ViewModelBase objects are ignored, and so is any call made while TabbedViews is
			// empty.
			if (viewModelBase is ViewModelBase)
			{
				var viewModel = (ViewModelBase)viewModelBase;
				if (this.TabbedViews.Count > 0)
				{
					TabbedView_ViewModel tabbedView = this.TabbedViews[0];
					tabbedView.Documents.Add(viewModel);
					// Selects the new tab: with three documents after the add, the index becomes
					// 2.
					tabbedView.TabControlSelectedIndex = tabbedView.Documents.Count - 1;
				}
			}
		}

		public void AddDocument(object viewModelBase, TabbedView_ViewModel tabbedView)
		{
			if (viewModelBase is ViewModelBase)
			{
				var viewModel = (ViewModelBase)viewModelBase;
                // TabbedView is set before the membership check, so the view model is linked even
                // when tabbedView is not registered and nothing is added.
                viewModel.TabbedView = tabbedView;
                if (this.TabbedViews.Contains(tabbedView))
				{
					tabbedView.Documents.Add(viewModel);
					tabbedView.TabControlSelectedIndex = tabbedView.Documents.Count - 1;
				}
			}
		}

		public void CloseDocument(ViewModelBaseWPF viewModelBase)
		{
			foreach (var tabbedView in TabbedViews)
			{
				var itemIndex = tabbedView.Documents.IndexOf(viewModelBase);
				if (itemIndex > -1)
                {
                    // The selection moves only when the closing tab is the selected one, and it
                    // moves before removal. With 4 documents the index becomes 2, which is the
                    // last of the 3 that remain; with 1 document it becomes -1, meaning no
                    // selection.
                    if (tabbedView.TabControlSelectedIndex == itemIndex)
                    {
                        if (tabbedView.Documents.Count > 1)
                        {
                            tabbedView.TabControlSelectedIndex = tabbedView.Documents.Count - 2;
                        }
                        else
                        {
                            tabbedView.TabControlSelectedIndex = -1;
                        }
                    }

					// After removal the view decides whether its window closes, and the view model
					// is disposed last.
					tabbedView.Documents.Remove(viewModelBase);
					tabbedView.CloseWindowIfNecessary();
					viewModelBase.Dispose();
				}
			}
		}

		internal void RemoveTabbedViewWPF_ViewModel(TabbedView_ViewModel tabbedView_ViewModel)
        {
			var target = TabbedViews.FirstOrDefault(t => t == tabbedView_ViewModel);
			if (target != null)
			{
				TabbedViews.Remove(target);
			}
        }

        /// <summary>
        /// Uses string equality, so a null ID matches documents whose ScreenID is null.
        /// </summary>
        public bool ScreenAlreadyExists(string screenID)
        {
            foreach (var tabbedView in TabbedViews)
            {
                var found = tabbedView.Documents.Any(t => t.ScreenID == screenID);

                if (found == true)
                {
                    return true;
                }
            }
            return false;
        }

        public bool ScreenStartsWithAlreadyExists(string screenID)
        {
            foreach (var tabbedView in TabbedViews)
            {
                foreach (var doc in tabbedView.Documents)
                {
                    if (doc.HeaderText.StartsWith("SWAT CAM Maps") == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Returns the document it focused, or null when no tabbed view holds that ID.
        /// </summary>
        public ViewModelBaseWPF FocusTab(string screenID)
        {
            ViewModelBaseWPF foundItem = null;
            foreach (var tabbedView in TabbedViews)
            {
                var item = tabbedView.Documents.FirstOrDefault(t => t.ScreenID == screenID);

                if (item != null)
                {
                    try
                    {
                        var indexOf = tabbedView.Documents.IndexOf(item);
                        tabbedView.TabControlSelectedIndex = indexOf;
                        tabbedView.Documents[tabbedView.TabControlSelectedIndex].HighlightTabHeader = true;
                        foundItem = tabbedView.Documents[tabbedView.TabControlSelectedIndex];
                        break;
                    }
                    catch (Exception)
                    {
						// An exception while selecting ends the search and returns null, because
						// foundItem is assigned only as the last selection step.
						break;
                    }
                }
            }


            return foundItem;
        }
    }

	public class Tab_Screen_Arg
	{
		public Tab_Screen_Arg()
		{
		}
	}
}
