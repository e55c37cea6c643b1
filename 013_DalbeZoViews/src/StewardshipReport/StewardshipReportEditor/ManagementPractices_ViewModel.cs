/*
 * View model for the management practices tab. It sets its own header and exposes a command that
 * hands a string to the operating system shell to open, so a link bound in the view opens in its
 * registered handler.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.StewardshipReport.StewardshipReportEditor
{
    [SRDITransient]
    public class ManagementPractices_ViewModel : ViewModelBase
    {
        public ManagementPractices_ViewModel()
        {
            HeaderText = "4R Management Practices";
            OpenLinkCommand = new RelayCommand<string>(OpenLink);
        }

        private async Task OpenLink(string parameter)
        {
            // Null or empty parameters are ignored, so no process is started without a file name.
            if (!string.IsNullOrEmpty(parameter))
            {
                // With UseShellExecute set, Process.Start accepts a URL or document path rather
                // than only an executable.
                var psi = new ProcessStartInfo
                {
                    FileName = parameter,
                    UseShellExecute = true
                };
                System.Diagnostics.Process.Start(psi);
            }
        }

        private RelayCommand<string> _openLinkCommand;
        public RelayCommand<string> OpenLinkCommand
        {
            get => _openLinkCommand;
            set
            {
                _openLinkCommand = value;
            }
        }

        public override Type WPFViewType()
        {
            return typeof(ManagementPractices_View);
        }
    }
}
