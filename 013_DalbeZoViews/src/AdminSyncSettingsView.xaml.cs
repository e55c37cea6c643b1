/*
 * Lets an admin view and overwrite the stored sync queue sequence for the device user. The view
 * model gets a ClientDeviceUser on construction and reads that user's queue sequence when SetApp
 * runs. The reset command writes the text in SyncResetValue back through the same object and then
 * reads it again, so CurrentQueueSeq shows what the store returned rather than what was typed.
 * Until SetApp is called, the displayed sequence is only the placeholder.
 */
using DalbeZo.Services;
using DalbeZo.Views.SwatMapObservation;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Sync;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace DalbeZo.Views
{
    public partial class AdminSyncSettingsView : UserControl
    {
#pragma warning restore 1591

        public AdminSyncSettingsView()
        {
            InitializeComponent();
        }
    }

    [SRDITransient]
    public class AdminSyncSettingsView_ViewModel : ViewModelBase
    {
        public AdminSyncSettingsView_ViewModel(ClientDeviceUser clientDeviceUser)
        {
            dyo = clientDeviceUser;
            // Starting display values: the reset box holds 0 and the current sequence shows ?
            // until SetApp reads the real value.
            _syncResetValue = "0";
            _currentQueueSeq = "?";
        }

        public string SyncResetValue
        {
            get => _syncResetValue;
            set
            {
                // An equal value returns early, so the bindings are not notified of a write that
                // changes nothing.
                if (value == _syncResetValue)
                    return;
                _syncResetValue = value;
                OnPropertyChanged("SyncResetValue");
            }
        }
        private string _syncResetValue;

        public string CurrentQueueSeq
        {
            get => _currentQueueSeq;
            set
            {
                if (value == _currentQueueSeq)
                    return;
                _currentQueueSeq = value;
                OnPropertyChanged("CurrentQueueSeq");
            }
        }
        private string _currentQueueSeq;
        ClientDeviceUser dyo;
        public override Type WPFViewType()
        {
            return typeof(AdminSyncSettingsView);
        }
        public ICommand ResetSyncCommand
        {
            get
            {
                // Each read of the property builds a new command, and the lambda reads the field
                // values at the moment it runs.
                return new DelegateCommand(() =>
                {
                    string seqResetValue = _syncResetValue;
                    long seq = -1;
                    // Text that does not parse as a long, such as "abc" or an empty box, ends the
                    // command silently with nothing written. For "42", SetQueueSeq receives the
                    // original text, not the parsed number.
                    if (!long.TryParse(_syncResetValue,out seq))
                        return;

                    dyo.SetQueueSeq(seqResetValue);

                    System.Windows.MessageBox.Show("Sync reset to " + seqResetValue);

                    // Reading back through dyo after the write makes the display reflect the
                    // stored value.
                    CurrentQueueSeq = dyo.GetQueueSeq();
                });
            }
        }
        public void SetApp(CropRecordsApp app)
        {
            App = app;

            HeaderText = "Admin Sync Settings";

             CurrentQueueSeq = dyo.GetQueueSeq();

        }
    }

}
