/*
 * Shows the contact roles of one farm as a sorted list of rows, adding a placeholder row for each
 * standard role name that no row carries. SetFarm stores the farm and builds the rows. After that,
 * FarmContactRole create, update and destroy notifications for this farm keep the list in step,
 * and contact update notifications are passed to every row. After each update or destroy, missing
 * placeholders are restored and the list is re-sorted with the rows' own ordering. AddRoleCommand
 * opens the edit dialog in create mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.FarmView.FarmRoles
{
    /// <summary>
    /// Interaction logic for FarmRoles_View.xaml
    /// </summary>
    public partial class FarmRoles_View : UserControl
    {
        public FarmRoles_View()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class FarmRoles_View_ViewModel : ViewModelBase
    {
        private ClientDeviceUser _clientDeviceUser;
        private IFarmRepository _farmRepository;

        private readonly IServiceProvider _serviceProvider;

        /// <summary>
        /// Standard role names. Each one gets a placeholder row whenever no row in the list carries
        /// that name.
        /// </summary>
        System.Collections.Generic.List<string> defaultRoles;

        private Farm_Desktop _farm;

        public FarmRoles_View_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, IFarmRepository farmRepository, IServiceProvider serviceProvider)
        {
            App = app;
            _clientDeviceUser = clientDeviceUser;
            _farmRepository = farmRepository;
            _serviceProvider = serviceProvider;

            defaultRoles = new List<string>
            {
                SwatConstants.FarmRoles.MainContact,
                SwatConstants.FarmRoles.SprayerOperator1,
                SwatConstants.FarmRoles.SprayerOperator2,
                SwatConstants.FarmRoles.DrillOperator1,
                SwatConstants.FarmRoles.DrillOperator2,
                SwatConstants.FarmRoles.DrillOperator3,
                SwatConstants.FarmRoles.FileManagement
            };
            // The bound list is created once here and only cleared and refilled afterwards, so the
            // view keeps the same list object.
            Roles = new BindingList<FarmRoles_Role_View_ViewModel>();
        }

        private String _farmName;
        public String FarmName
        {
            get
            {
                return _farmName;
            }
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");

                // The farm is reloaded so the comparison uses stored values, and it is saved only
                // when the name actually changed. This needs SetFarm to have run first.
                _farm.Reload();
                if (_farm.FarmName != _farmName)
                {
                    _farm.FarmName = _farmName;
                    _farmRepository.Save(_farm);
                }
            }
        }

        public BindingList<FarmRoles_Role_View_ViewModel> Roles { get; set; }

        public void SetFarm(Farm_Desktop farm)
        {
            // This must be called before the list or FarmName is used; both depend on _farm.
            _farm = farm;
            UpdateFarmInfo();
        }

        private void UpdateFarmInfo()
        {
            // The backing field is set directly so loading does not go through the setter's
            // reload-and-save path.
            _farmName = _farm.FarmName;
            RaisePropertyChanged("FarmName");
            UpdateHeaderText(_farmName);

            GetFarmContactRoles();

        }
        private void GetFarmContactRoles()
        {
            // The list is rebuilt from scratch. For example, a farm whose only stored role is
            // "Main Contact" gets one stored row plus six placeholders.
            ViewModelBase_Manager.ClearBindingList(Roles);

            List<FarmRoles_Role_View_ViewModel> farmContactRoleVMs = new List<FarmRoles_Role_View_ViewModel>();
            foreach (FarmContactRole fcr in FarmContactRole_Manager.FarmContactRoles(_farm))
            {
                FarmRoles_Role_View_ViewModel frrvvm = _serviceProvider.GetRequiredService<FarmRoles_Role_View_ViewModel>();
                frrvvm.SetFarmContactRole(_farm, fcr);
                farmContactRoleVMs.Add(frrvvm);
            }
            foreach (String defaultRole in defaultRoles)
            {
                // Matching is by role name alone. A stored role whose name is outside the standard
                // list still gets its own row.
                if (!farmContactRoleVMs.Any(t => t.Role == defaultRole))
                {
                    FarmRoles_Role_View_ViewModel frrvvm = _serviceProvider.GetRequiredService<FarmRoles_Role_View_ViewModel>();
                    frrvvm.SetEmptyRow(_farm, defaultRole);
                    farmContactRoleVMs.Add(frrvvm);
                }
            }

            // Sorting uses the rows' CompareTo before any row reaches the bound list.
            farmContactRoleVMs.Sort();

            foreach (FarmRoles_Role_View_ViewModel farmContactRoleVM in farmContactRoleVMs)
            {
                Roles.Add(farmContactRoleVM);
            }
        }
        private void UpdateHeaderText(String farmName)
        {
            HeaderText = "Farm Roles - " + farmName;
        }


        #region AREA
        #region ASSIGNED COMMANDS


        #region NOTIFICATION EVENTS

        #region SUBSCRIBE

        public override void SubscribeEvents()
        {
            if (!SubscribedToEvents)
            {
                // Both handlers are added together and guarded by SubscribedToEvents, so a
                // repeated call does not add them twice.
                WeakEventManager<CREventSource, FarmContactRole_EventArgs>.AddHandler(App.crNotificationSource, "FarmContactRole_Event", On_FarmContactRole_Event);
                WeakEventManager<CREventSource, Contact_EventArgs>.AddHandler(App.crNotificationSource, "Contact_Event", On_Contact_Event);
            }

            base.SubscribeEvents();
        }

        #endregion SUBSCRIBE

        #region UNSUBSCRIBE

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                // Removes both handlers only if they were added.
                WeakEventManager<CREventSource, FarmContactRole_EventArgs>.RemoveHandler(App.crNotificationSource, "FarmContactRole_Event", On_FarmContactRole_Event);
                WeakEventManager<CREventSource, Contact_EventArgs>.RemoveHandler(App.crNotificationSource, "Contact_Event", On_Contact_Event);
            }

            base.UnsubscribeEvents();
        }

        #endregion UNSUBSCRIBE

        #region ON EVENT

        public void On_FarmContactRole_Event(object Source, FarmContactRole_EventArgs args)
        {
            // Notifications for other farms, or those arriving before SetFarm, are ignored.
            if (_farm != null && _farm.FarmID == args.FarmID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // The new role is loaded by ID so its name is known. Any placeholder row with
                    // that name is removed before the new row is added.
                    FarmContactRole fcr = new FarmContactRole(_farm.DBInfo, args.FarmContactRoleID);
                    RemoveAnyPlaceHolderRowsForRole(fcr.Role);

                    FarmRoles_Role_View_ViewModel frvvm = _serviceProvider.GetRequiredService<FarmRoles_Role_View_ViewModel>();
                    frvvm.SetFarmContactRole(_farm, fcr);

                    // The new row is appended and then the whole list is re-sorted into place.
                    Roles.Add(frvvm);
                    CropRecordsWPF.Helper.BindingListHelper.Sort<FarmRoles_Role_View_ViewModel>(Roles);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    // An updated role may have been renamed away from a standard name, so missing
                    // placeholders are re-added after the matching rows are refreshed.
                    ViewModelBase_Manager.RefreshMatchingItems<FarmRoles_Role_View_ViewModel>(Roles, args.FarmContactRoleID);

                    AddAnyMissingPlaceholderRows();
                    CropRecordsWPF.Helper.BindingListHelper.Sort<FarmRoles_Role_View_ViewModel>(Roles);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Removing a stored row can leave its standard role uncovered, and the
                    // placeholder restores it.
                    ViewModelBase_Manager.RemoveMatchingItems<FarmRoles_Role_View_ViewModel>(Roles, args.FarmContactRoleID);

                    AddAnyMissingPlaceholderRows();
                    CropRecordsWPF.Helper.BindingListHelper.Sort<FarmRoles_Role_View_ViewModel>(Roles);
                }
            }
        }

        /// <summary>
        /// Matches on role name, and only rows where IsDefaultRow is set.
        /// </summary>
        private void RemoveAnyPlaceHolderRowsForRole(string role)
        {
            // Matches are collected first and removed afterwards, because removing from Roles
            // while enumerating it would break the foreach.
            List<FarmRoles_Role_View_ViewModel> toRemove = new List<FarmRoles_Role_View_ViewModel>();
            foreach(FarmRoles_Role_View_ViewModel vm in Roles)
            {
                if(vm.Role == role && vm.IsDefaultRow)
                {
                    toRemove.Add(vm);
                }
            }
            foreach(FarmRoles_Role_View_ViewModel vm in toRemove)
            {
                Roles.Remove(vm);
            }
        }
        /// <summary>
        /// New placeholders are appended at the end; each caller re-sorts afterwards.
        /// </summary>
        private void AddAnyMissingPlaceholderRows()
        {
            foreach (String defaultRole in defaultRoles)
            {
                if (!Roles.Any(t => t.Role == defaultRole))
                {
                    FarmRoles_Role_View_ViewModel frrvvm = _serviceProvider.GetRequiredService<FarmRoles_Role_View_ViewModel>();
                    frrvvm.SetEmptyRow(_farm, defaultRole);
                    Roles.Add(frrvvm);
                }
            }
        }


        public void On_Contact_Event(object Source, Contact_EventArgs args)
        {
            // Every row is told about the update, and each row reloads only if it shows that
            // contact.
            if ( args.EventTypeVerb == CREventTypeVerb.Update)
            {
                foreach (FarmRoles_Role_View_ViewModel vm in Roles)
                {
                    vm.ContactChanged(args.ContactID);
                }
            }
        }

        #endregion ON EVENT

        #endregion NOTIFICATION EVENTS

        #endregion ASSIGNED COMMANDS
        #endregion
        private ICommand addRoleCommand;
        public ICommand AddRoleCommand
        {
            get
            {
                if (addRoleCommand == null)
                    addRoleCommand = new DelegateCommand(AddRoleAction);
                return addRoleCommand;
            }
        }
        private void AddRoleAction()
        {
            // A null role and an empty default role open the dialog in create mode with a blank
            // role name.
            FarmRoles_Role_Edit_View_ViewModel viewmodel = _serviceProvider.GetRequiredService<FarmRoles_Role_Edit_View_ViewModel>();

            viewmodel.SetFarmContactRole(_farm, null, "");
            // With the tab close button hidden, the dialog's Cancel closes its window.
            viewmodel.ShowTabCloseButton = false;
            App.DisplayWPFTabbedWindow(true, "Edit Farm Role", ResizeMode.NoResize, viewmodel, 600, 600);
        }


        public override void Dispose()
        {
            // Adds nothing to the base cleanup.
            base.Dispose();

        }


    }
}
