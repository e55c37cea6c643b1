/*
 * Code-behind for a settings user control; its constructor only loads the control's XAML markup
 * through InitializeComponent, with no further logic.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Helper;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Win32;
using NLog;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.UserView.UserSettings
{
    public partial class UserSettingsView : UserControl
    {
        public UserSettingsView()
        {
            InitializeComponent();
        }

    }
}
