/*
 * Gathers messages from the shared NLog publisher into a bindable list that the user can clear or
 * save to a text file. The constructor subscribes to the publisher and Dispose unsubscribes, so
 * messages arrive only during the view model's lifetime.
 */
using CropRecordsWPF;
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;
using System.ComponentModel;

namespace DalbeZo.Views.Logging
{
    [CropRecordsPCL.SRDITransient]
    public class Logging_ViewModel : ViewModelBase
    {
        readonly NLogPublisher _publisher;

        public override Type WPFViewType()
        {
            return typeof(Logging_View);
        }

        public BindingList<string> LogMessages { get; set; } = new BindingList<string>();
        public Logging_ViewModel()
        {
            HeaderText = "Logs";

            _publisher = NLogPublisherContainer.NLogPublisher();
            _publisher.OnNewMessage += Publisher_OnNewMessage;
        }

        /// <summary>
        /// The add goes through RunOnUIThread because LogMessages is bound to the view.
        /// </summary>
        private void Publisher_OnNewMessage(string msg)
        {
            RunOnUIThread(() =>
            {
                LogMessages.Add(msg);
            });
        }
        public ICommand ClearLogsCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    LogMessages.ClearBindingList();
                });
            }

        }
        public ICommand SaveLogCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    try
                    {
                        TrySaveLogCommand();
                    }
                    catch (Exception ex)
                    {

                    }
                });
            }

        }
        /// <summary>
        /// Writes the messages one per line in list order, then opens the saved file with its
        /// associated application through the shell. Cancelling the dialog writes nothing.
        /// </summary>
        void TrySaveLogCommand()
        {
            var openFileDialog = new SaveFileDialog();
            openFileDialog.FileName = "LiveLogs.txt";
            if (openFileDialog.ShowDialog() == true)
            {
                var sb = new StringBuilder();
                foreach (var log in LogMessages)
                {
                    sb.AppendLine(log);
                }
                File.WriteAllText(openFileDialog.FileName, sb.ToString());
                System.Diagnostics.Process.Start(new ProcessStartInfo { FileName = openFileDialog.FileName, UseShellExecute = true });
            }
        }

        /// <summary>
        /// Detaching the handler stops the publisher from keeping this instance alive and from
        /// adding to the cleared list.
        /// </summary>
        public override void Dispose()
        {
            LogMessages.ClearBindingList();
            _publisher.OnNewMessage -= Publisher_OnNewMessage;
            base.Dispose();
        }
    }
}
