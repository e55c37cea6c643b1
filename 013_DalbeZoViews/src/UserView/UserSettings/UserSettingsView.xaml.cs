using CropRecordsClientDB;
using CropRecordsClientDB.Helper;
using CropRecordsClientDB.Models;
using CropRecordsClientDB.Models.Serialized_Files;
using CropRecordsPCL;
using CropRecordsPCL.ColumnInfo;
using CropRecordsWPF;
using CropRecordsWPF.Helper;
using Microsoft.Win32;
using NLog;
using System.Windows;
using System.Windows.Controls;
using DalbeZo.Application_Archives;
using BarRecords.Views.AppView.AppSettings;

namespace DalbeZo.Views.UserView.UserSettings
{
    public partial class UserSettingsView : UserControl
    {
        /// <summary>
        /// Content is supplied through bindings to its view model.
        /// </summary>
        public UserSettingsView()
        {
            InitializeComponent();
        }

    }
}
