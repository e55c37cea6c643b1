/*
 * Fills the notifications screen with one row view model per notification of the given device
 * user. The list stays empty until Load runs, and Dispose empties it again before the base
 * clean-up.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.Notifications
{
    public partial class Notifications_View : UserControl
    {
        public Notifications_View()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// The user's notifications, newest first, one row each.
    /// </summary>
    [SRDITransient]
    public class Notifications_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(Notifications_View);
        }

        public BindingList<Notifications_Row_ViewModel> Notifications { get; set; } = new BindingList<Notifications_Row_ViewModel>();

        public void Load(CropRecordsApp app, ClientDeviceUser clientDeviceUser)
        {
            App = app;
            HeaderText = "Notifications";
            // Emptying first means a second Load replaces the rows instead of appending to them.
            ViewModelBase_Manager.ClearBindingList(Notifications);
            foreach (var notification in clientDeviceUser.FarmContactNotifications())
            {
                var row = new Notifications_Row_ViewModel();
                // Each row is loaded before it is added, so the bound list never holds a row
                // without its data.
                row.Load(app, clientDeviceUser, notification);
                Notifications.Add(row);
            }
        }

        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Notifications);
            base.Dispose();
        }
    }
}
