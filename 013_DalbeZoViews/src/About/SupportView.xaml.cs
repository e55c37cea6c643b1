/*
 * Support page whose command opens the default mail client on a mailto address through the shell.
 */
using CropRecordsWPF;
using System;
using System.Windows.Controls;
using DalbeZo.Views.Main;
using System.Windows.Input;
using System.Diagnostics;

namespace DalbeZo.Views.About
{
    public partial class SupportView : UserControl
    {
        public SupportView()
        {
            InitializeComponent();
        }
    }

    public class SupportView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType() => typeof(SupportView);

        public ICommand SupportEmailCommand => new DelegateCommand(async () =>
        {
            // UseShellExecute lets the operating system pass the mailto URI to its registered
            // handler; without it Process.Start would try to run the URI as an executable.
            System.Diagnostics.Process.Start(new ProcessStartInfo
            {
                FileName = "mailto://support@records-help.example",
                UseShellExecute = true
            });
        });

        public SupportView_ViewModel() : base()
        {
            HeaderText = "JalmeDor Support"; 
        }

        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }
    }
}
