/*
 * Hosts the air cart template list. SetApp stores the application, sets the header and fills
 * AirCartTemplateRows with one row view model per template returned by AirCartTemplate_Manager.
 * Rows come from the service provider and receive the list's TabbedView and App, so they open the
 * editor the same way the list does. After SubscribeEvents, template notifications from
 * App.crNotificationSource keep the rows in step: a create adds a row, a destroy removes one, and
 * other events either reload a row or drop it once the template reads as obsolete. SetApp must
 * come before SubscribeEvents, because subscribing reads App.crNotificationSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CropRecordsClientDB;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using DalbeZo.Views.MainWPF.TabbedView;

// 1) Setup
// 2) SubscribeEvents
// 3) UnsubscribeEvents
// 5) Dispose

namespace DalbeZo.Views.EditDropDowns.AirCartTemplates
{
    [CropRecordsPCL.SRDITransient]
    public class AirCartTemplateList_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Data context whose UserDBInfo is passed to every template query and every template
        /// constructed here.
        /// </summary>
        CropRecordsClientDB.CRDataContext god = null;
        CropRecordsClientDB.ClientDeviceUser clientDeviceUser = null;
        AirCartTemplateEditor_View_TabNavigator airCartTemplateEditorViewTabNavigator = null;
        IServiceProvider serviceProvider = null;

        public AirCartTemplateList_ViewModel(CropRecordsClientDB.CRDataContext dataContext, CropRecordsClientDB.ClientDeviceUser clientDeviceUser, AirCartTemplateEditor_View_TabNavigator airCartTemplateEditorViewTabNavigator, IServiceProvider serviceProvider)
        {
            god = dataContext;
            this.clientDeviceUser = clientDeviceUser;
            this.airCartTemplateEditorViewTabNavigator = airCartTemplateEditorViewTabNavigator;
            this.serviceProvider = serviceProvider;

            AirCartTemplateRows = new BindingList<AirCartTemplateList_Row_ViewModel>();
        }

        public override Type WPFViewType()
        {
            return typeof(AirCartTemplateList_View);
        }

        public BindingList<AirCartTemplateList_Row_ViewModel> AirCartTemplateRows { get; set; }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
            HeaderText = "Air Carts";

            LoadData();
        }

        public void LoadData()
        {
            // The list is emptied first so that a repeated LoadData replaces the rows instead of
            // duplicating them.
            ViewModelBase_Manager.ClearBindingList(AirCartTemplateRows);

            List<CropRecordsClientDB.AirCartTemplate> dataList = CropRecordsClientDB.AirCartTemplate_Manager.AirCartTemplates(god.UserDBInfo, false);

            foreach (CropRecordsClientDB.AirCartTemplate aircarttemplate in dataList)
            {
               AddAirCartTemplateToList(aircarttemplate);
            }
        }

        private void AddAirCartTemplateToList(CropRecordsClientDB.AirCartTemplate aircarttemplate)
        {
            AirCartTemplateList_Row_ViewModel a = this.serviceProvider.GetRequiredService<AirCartTemplateList_Row_ViewModel>();

            // TabbedView is assigned before SetAirCartTemplate so that the row's edit command
            // already knows whether to open a tab or a window.
            a.TabbedView = this.TabbedView;
            a.SetAirCartTemplate(aircarttemplate, clientDeviceUser, App);
            AirCartTemplateRows.Add(a);
        }

        ICommand addCommand;
        public ICommand AddCommand
        {
            get
            {
                return addCommand ?? (addCommand = new DelegateCommand(AddAction));
            }
        }

        private void AddAction()
        {
            // A blank template is saved before the editor opens, so the editor works on a stored
            // record. No row is added here; one appears only if a create notification reaches
            // On_AirCartTemplate_Event.
            CropRecordsClientDB.AirCartTemplate aircarttemplate = new CropRecordsClientDB.AirCartTemplate(god.UserDBInfo);
            aircarttemplate.Save();

            if (TabbedView != null)
            {
                this.airCartTemplateEditorViewTabNavigator.DisplayAirCartTemplateEditView(TabbedView, aircarttemplate);
            }
            else
            {
                AirCartTemplate_Editor_ViewModel editor = this.serviceProvider.GetRequiredService<AirCartTemplate_Editor_ViewModel>();
                editor.SetAirCartTemplate(App, aircarttemplate);
                App.DisplayWPFWindow(null, "Add Aircart", ResizeMode.NoResize, new AirCartTemplate_Editor_View(), editor);
            }
        }

        public override void SubscribeEvents()
        {
            // The SubscribedToEvents guard keeps a second call from registering the handler twice.
            // The weak event manager holds the handler weakly, so the notification source alone
            // does not keep this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.AirCartTemplate_EventArgs>.AddHandler(App.crNotificationSource, "AirCartTemplate_Event", On_AirCartTemplate_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // The handler is removed only if it was registered, mirroring the guard in
            // SubscribeEvents.
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.AirCartTemplate_EventArgs>.RemoveHandler(App.crNotificationSource, "AirCartTemplate_Event", On_AirCartTemplate_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_AirCartTemplate_Event(Object Source, CropRecordsClientDB.AirCartTemplate_EventArgs args)
        {

            // A created template is read back by ID and added without any obsolete check.
            if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Create)
            {
                CropRecordsClientDB.AirCartTemplate aircarttemplate = new CropRecordsClientDB.AirCartTemplate(god.UserDBInfo, args.AirCartTemplateID);
                AddAirCartTemplateToList(aircarttemplate);
            }
            else if (args.EventTypeVerb == CropRecordsClientDB.CREventTypeVerb.Destroy)
            {
                // Matches are copied to an array first, because removing from AirCartTemplateRows
                // while enumerating a Where query over it would throw. Every matching row,
                // duplicates included, is removed and disposed.
                AirCartTemplateList_Row_ViewModel[] rows = AirCartTemplateRows.Where(t => t.AirCartTemplateID == args.AirCartTemplateID).ToArray();
                foreach (AirCartTemplateList_Row_ViewModel row in rows)
                {
                    AirCartTemplateRows.Remove(row);
                    row.Dispose();
                }
            }
            else
            {
                // Any other verb, such as an update, rereads the template once per matching row. A
                // template that the row's delete command marked obsolete is removed here, while an
                // edited one only refreshes the row's text.
                AirCartTemplateList_Row_ViewModel[] rows = AirCartTemplateRows.Where(t => t.AirCartTemplateID == args.AirCartTemplateID).ToArray();

                foreach (AirCartTemplateList_Row_ViewModel row in rows)
                {
                    CropRecordsClientDB.AirCartTemplate aircarttemplate = new CropRecordsClientDB.AirCartTemplate(god.UserDBInfo, args.AirCartTemplateID);
                    if (aircarttemplate.Obsolete)
                    {
                        AirCartTemplateRows.Remove(row);
                        row.Dispose();
                    }
                    else
                    {
                        row.Reload();
                    }
                }
            }
        }
    }
}
