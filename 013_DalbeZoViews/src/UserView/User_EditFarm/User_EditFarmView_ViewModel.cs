/*
 * Backs a tab for editing one farm. SetApp stores the app and the farm, exposes the farm name and
 * sets the tab header. While subscribed, it listens for farm events from the app's notification
 * source through a weak event handler. An update for this farm reloads it and reruns SetApp, and a
 * destroy closes the tab when the view model is in one. SetApp must run before SubscribeEvents,
 * since the handler is registered on App.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Forms;

namespace DalbeZo.Views.UserView.User_EditFarm
{
    [SRDITransient]
    public class User_EditFarmView_ViewModel : ViewModelBase
    {
        Guid farmID = Guid.Empty;
        private Farm_Desktop _farm;
        string farmName = "";
        public string FarmName
        {
            get
            {
                return farmName;
            }
        }

        public override System.Type WPFViewType()
        {
            return typeof(User_EditFarm_View);
        }

        public void SetApp(CropRecordsApp app, Farm_Desktop farm)
        {
            App = app;
            _farm = farm;
            farmName = farm.FarmName;
            RaisePropertyChanged("FarmName");
            farmID = farm.FarmID;
            HeaderText = "Edit Farm - " + farmName;
        }

        public override void SubscribeEvents()
        {
            // Adds the handler only when not yet subscribed, so repeated calls do not register it
            // twice.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.AddHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }

            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            if (SubscribedToEvents)
            {
                WeakEventManager<CREventSource, Farm_EventArgs>.RemoveHandler(App.crNotificationSource, "Farm_Event", On_Farm_Event);
            }

            base.UnsubscribeEvents();
        }

        public void On_Farm_Event(object Source, Farm_EventArgs args)
        {
            // Events for other farms are ignored.
            if (farmID == args.FarmID)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Update)
                {
                    _farm.Reload();
                    // Reruns SetApp so the name and tab header show the reloaded farm.
                    SetApp(App, _farm);
                }
                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Closes only when the view model is shown in a tabbed view.
                    if (!(TabbedView is null))
                    {
                        CloseTab();
                    }
                }
            }
        }
    }
}
