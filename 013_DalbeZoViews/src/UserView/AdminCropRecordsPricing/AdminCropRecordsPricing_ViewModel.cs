/*
 * Shows the price rows from the current user's database and keeps the list in step with price
 * notifications. SetApp fills the list from CropRecordsPrice_Manager. After that, new prices
 * arrive through the Create event and deletions through the Destroy event, rather than being
 * inserted or removed directly.
 */
using System;
using System.ComponentModel;
using System.Windows;
using CropRecordsClientDB;
using CropRecordsWPF;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.AdminCropRecordsPricing
{
    public class AdminCropRecordsPricing_ViewModel : ViewModelBase
    {
        public BindingList<AdminCropRecordsPricing_Row_ViewModel> Prices { get; set; } = new BindingList<AdminCropRecordsPricing_Row_ViewModel>();
        ClientDeviceUser clientDeviceUser;
        /// <summary>
        /// Stays null until SetApp runs, and the event handler ignores notifications while it is
        /// null.
        /// </summary>
        DBInfo dbinfo;

        public AdminCropRecordsPricing_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            this.clientDeviceUser = clientDeviceUser;
            this.HeaderText = "JalmeDor Pricing";
        }

        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
            dbinfo = clientDeviceUser.UserDB.dbinfo;
            // Cleared before reloading, so calling SetApp again does not duplicate rows.
            ViewModelBase_Manager.ClearBindingList(Prices);
            var priceList = CropRecordsPrice_Manager.CropRecordsPrices(this.clientDeviceUser);
            foreach (var price in priceList)
            {
                AdminCropRecordsPricing_Row_ViewModel row = new AdminCropRecordsPricing_Row_ViewModel();

                row.SetCropRecordsPrice(App, this.clientDeviceUser, price);

                this.Prices.Add(row);
            }
        }

        #region Commands

        public System.Windows.Input.ICommand AddPriceCommand
        {
            get
            {
                return new DelegateCommand(new System.Action(() =>
                {
                    // Only saves a new record named "NewPrice"; its row appears when the Create
                    // notification for that record is handled.
                    CropRecordsPrice price = new CropRecordsPrice(clientDeviceUser.UserDB.dbinfo);
                    price.Description = "NewPrice";
                    price.Save();
                }));
            }
        }

        #endregion

        #region Handling the CropRecords notification events

        public override void SubscribeEvents()
        {
            // The flag check keeps the handler from being added twice. The weak event manager does
            // not let the notification source keep this view model alive.
            if (!SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropRecordsPrice_EventArgs>.AddHandler(App.crNotificationSource, "CropRecordsPrice_Event", On_CropRecordsPrice_Event);
            }
            base.SubscribeEvents();
        }

        public override void UnsubscribeEvents()
        {
            // Removes the handler only when the flag shows it was added.
            if (SubscribedToEvents)
            {
                WeakEventManager<CropRecordsClientDB.CREventSource, CropRecordsClientDB.CropRecordsPrice_EventArgs>.RemoveHandler(App.crNotificationSource, "CropRecordsPrice_Event", On_CropRecordsPrice_Event);
            }
            base.UnsubscribeEvents();
        }


        public void On_CropRecordsPrice_Event(Object Source, CropRecordsClientDB.CropRecordsPrice_EventArgs args)
        {
            if (this.dbinfo != null)
            {
                if (args.EventTypeVerb == CREventTypeVerb.Create)
                {
                    // Reloads the price by ID from this view model's database and skips it if it
                    // is already marked deleted.
                    CropRecordsPrice app = new CropRecordsPrice(this.dbinfo, args.CropRecordsPriceID);

                    if (app.Deleted == false)
                    {

                        AdminCropRecordsPricing_Row_ViewModel newApp = new AdminCropRecordsPricing_Row_ViewModel();
                        newApp.SetCropRecordsPrice(App, clientDeviceUser, app);
                        this.Prices.Add(newApp);
                        // The list is re-sorted after each insert, so it keeps its order as
                        // records are created.
                        BindingListHelper.Sort(this.Prices);
                    }

                }

                else if (args.EventTypeVerb == CREventTypeVerb.Destroy)
                {
                    // Removes the rows whose ID matches the destroyed price.
                    CropRecordsWPF.ViewModelBase_Manager.RemoveMatchingItems(this.Prices, args.CropRecordsPriceID);
                }

            }
        }
        #endregion



        public override Type WPFViewType()
        {
            return typeof(AdminCropRecordsPricing_View);
        }

        public override void Dispose()
        {
            // Rows are cleared before the base disposal runs.
            ViewModelBase_Manager.ClearBindingList(this.Prices);
            base.Dispose();
        }
    }

}
