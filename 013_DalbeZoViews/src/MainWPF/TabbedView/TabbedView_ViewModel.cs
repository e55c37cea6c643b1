/*
 * Holds the open tabs of one tabbed view in Documents and provides the commands that add, close
 * and float them. Adding a document selects it, registers its view's data template on the attached
 * view and points the document back to this view model. Every list change recomputes NoTabs.
 * Screen lookups and focusing are delegated to Tab_Navigator, which must be set before they are
 * used. With AutoClose on, the close commands close the parent window once the list is empty.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;
using System.ComponentModel;
using CropRecordsWPF;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System.Windows;

namespace DalbeZo.Views.MainWPF.TabbedView;

public class TabbedView_ViewModel : ViewModelBase
{
    public TabbedView_View TabbedView_View { get; set; }

    private Tab_Navigator tab_Navigator;
    public Tab_Navigator Tab_Navigator
    {
        get { return tab_Navigator; }
        set
        {
            tab_Navigator = value;
            RaisePropertyChanged("Tab_Navigator");
            RefreshChildTabbedViews();
        }
    }

    /// <summary>
    /// Starts true and is updated only by Documents_ListChanged.
    /// </summary>
    public bool NoTabs { get; set; } = true;
    public BindingList<ViewModelBaseWPF> Documents { get; set; } = new ();
    /// <summary>
    /// -1 means no tab is selected, as in WPF selectors.
    /// </summary>
    private int tabControlSelectedIndex = -1;

    public int TabControlSelectedIndex
    {
        get { return tabControlSelectedIndex; }
        set { 
            tabControlSelectedIndex = value;
            RaisePropertyChanged("TabControlSelectedIndex");
        }
    }

    /// <summary>
    /// Returns the first document whose HeaderText equals the name exactly; throws rather than
    /// returning null when there is none.
    /// </summary>
    public ViewModelBaseWPF GetDocument(string tabName)
    {
        foreach (ViewModelBaseWPF document in Documents)
        {
            if (document.HeaderText == tabName)
            {
                return document;
            }
        }

        throw new Exception("Error: Couldn't find a tab with the name '" + tabName + "'.");
    }

    public TabbedView_ViewModel(CropRecordsApp app) {
        App = app;

        Documents.ListChanged += Documents_ListChanged;
    }

    bool leftTabVisible = false;
    public bool LeftTabVisible
    {
        get { return leftTabVisible; }
        set { 
            leftTabVisible = value;
            RaisePropertyChanged("LeftTabVisible");
        }
    }

    bool rightTabVisible = false;
    public bool RightTabVisible
    {
        get { return rightTabVisible; }
        set
        {
            rightTabVisible = value;
            RaisePropertyChanged("RightTabVisible");
        }
    }

    ClientDeviceUser ClientDeviceUser { get; set; }

    /// <summary>
    /// The signed-in user whose screens this tab view shows; the menu's buttons take their tab
    /// navigators from the user's service provider.
    /// </summary>
    public ICurrentUser CurrentUser { get; set; }

    public bool AutoClose { get; set; }

    private void Documents_ListChanged(object sender, ListChangedEventArgs e)
    {
        if (e.ListChangedType == ListChangedType.ItemAdded)
        {
            var viewModel = Documents[e.NewIndex];

            // When no view is attached yet, the template for this type is not registered by this
            // call.
            TabbedView_View?.AddDataTemplate(viewModel.GetType(), viewModel.WPFViewType());

            // Make sure the added view model points back to this tabbed view:
            if (viewModel is ViewModelBase)
            {
                var viewModelBase = viewModel as ViewModelBase;

                if (viewModelBase.TabbedView != this)
                {
                    viewModelBase.TabbedView = this;
                }
            }
        }

        // Runs for every change type, so removals and clears also update NoTabs.
        NoTabs = Documents.Count == 0;
        RaisePropertyChanged("NoTabs");
    }

    public void AddDocument(ViewModelBase viewModel, string? screenID = null)
    {
        if(screenID != null)
        {
            viewModel.ScreenID = screenID;
        }
        
        Documents.Add(viewModel);
        // Selects the new tab: with three documents after the add, the index becomes 2.
        TabControlSelectedIndex = Documents.Count - 1;
        // FinishLoading runs only after the document is in the list and selected.
        viewModel.FinishLoading();
    }

    public ICommand CloseTabCommand
    {
        get
        {
            // Each read of the property builds a new command object.
            return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
            {
                if (viewModel != null)
                {
                    if (Documents.Contains(viewModel))
                    {
                        Documents.Remove(viewModel);
                        // Disposed after removal, so the tab is already gone from the list when
                        // the view model is torn down.
                        viewModel.Dispose();
                    }
                }

                // Runs even when the argument was null or not open, so an empty auto-close window
                // still closes.
                CloseWindowIfNecessary();
            });
        }
    }

    public ICommand CloseAllTabsCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                CloseAllTabsAction();
            });
        }
    }

    public void CloseAllTabsAction()
    {
        ViewModelBase_Manager.ClearBindingList(Documents);

        CloseWindowIfNecessary();
    }

    public ICommand CloseOtherTabsCommand
    {
        get
        {
            return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
            {
                if (viewModel != null)
                {
                    if (Documents.Contains(viewModel))
                    {
                        // Tabs are collected first because removing from Documents while
                        // enumerating it would throw.
                        List<ViewModelBaseWPF> tabsToClose = new();

                        // Compile a list of tabs to close:
                        foreach (var document in Documents)
                        {
                            if (document != viewModel)
                            {
                                tabsToClose.Add(document);
                            }
                        }

                        // Close the tabs:
                        foreach (var document in tabsToClose)
                        {
                            Documents.Remove(document);
                            document.Dispose();
                        }
                    }
                }

                CloseWindowIfNecessary();
            });
        }
    }

    public ICommand FloatTabCommand
    {
        get
        {
            return new RelayCommand<ViewModelBaseWPF>(async (viewModel) =>
            {
                if (viewModel != null)
                {
                    if (Documents.Contains(viewModel))
                    {
                        if (viewModel is ViewModelBase)
                        {
                            var viewModelBase = viewModel as ViewModelBase;

                            // The view model is removed but not disposed, because it goes on
                            // living in the new window.
                            Documents.Remove(viewModelBase);

                            // Floating does not call CloseWindowIfNecessary, so removing the last
                            // tab this way leaves an auto-close window open.
                            App.DisplayWPFTabbedWindow(false, "JalmeDor", ResizeMode.CanResizeWithGrip, viewModelBase, 500, 500, null, null, Tab_Navigator, true);
                        }
                    }
                }
            });
        }
    }

    public void CloseWindowIfNecessary()
    {
        if(AutoClose == true && Documents.Count == 0)
        {
            CloseParentWindow();
        }
    }

    public bool ScreenAlreadyExists(string screenID)
    {
        // Delegates to the navigator; a null Tab_Navigator makes this throw.
        return tab_Navigator.ScreenAlreadyExists(screenID);
    }

    public bool ScreenStartsWithAlreadyExists(string screenID)
    {
        return tab_Navigator.ScreenStartsWithAlreadyExists(screenID);
    }

    public ViewModelBaseWPF FocusTab(string screenID)
    {
        return tab_Navigator.FocusTab(screenID);
    }

    public override void Dispose()
    {
        // Documents are cleared before the base is disposed, while this view model is still
        // intact.
        ViewModelBase_Manager.ClearBindingList(Documents);
        base.Dispose();
    }
}
