/*
 * A WPF user control for picking fields and files, exposing seven dependency properties that
 * callers or XAML bindings can set. Six are boolean flags that gate parts of the control: user,
 * grower, farm and field display, opening in Explorer, and file management. The seventh is a
 * header string. Each flag registers true as its default, so anything left unset stays enabled.
 * The header defaults to an empty string. The code-behind holds no logic beyond loading its XAML.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FileSync;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.FieldFileSelector
{
    /// <summary>
    /// Interaction logic for FieldFileSelector_View.xaml
    /// </summary>
    public partial class FieldFileSelector_View : UserControl
    {
        /// <summary>
        /// The default comes from PropertyMetadata, so reading the property before anything sets it
        /// returns true. The same holds for every flag below.
        /// </summary>
        private static readonly DependencyProperty ShowUserProperty = DependencyProperty.Register("ShowUser", typeof(bool), typeof(FieldFileSelector_View), new PropertyMetadata(true));

        public bool ShowUser
        {
            // The CLR wrapper only forwards to GetValue and SetValue. Bindings and styles write
            // the dependency property directly, so logic added here would not run for them.
            get { return (bool)GetValue(ShowUserProperty); }
            set { SetValue(ShowUserProperty, value); }
        }

        private static readonly DependencyProperty ShowGrowerProperty = DependencyProperty.Register("ShowGrower", typeof(bool), typeof(FieldFileSelector_View), new PropertyMetadata(true));

        public bool ShowGrower
        {
            get { return (bool)GetValue(ShowGrowerProperty); }
            set { SetValue(ShowGrowerProperty, value); }
        }

        private static readonly DependencyProperty ShowFarmProperty = DependencyProperty.Register("ShowFarm", typeof(bool), typeof(FieldFileSelector_View), new PropertyMetadata(true));

        public bool ShowFarm
        {
            get { return (bool)GetValue(ShowFarmProperty); }
            set { SetValue(ShowFarmProperty, value); }
        }

        private static readonly DependencyProperty ShowFieldProperty = DependencyProperty.Register("ShowField", typeof(bool), typeof(FieldFileSelector_View), new PropertyMetadata(true));

        public bool ShowField
        {
            get { return (bool)GetValue(ShowFieldProperty); }
            set { SetValue(ShowFieldProperty, value); }
        }

        private static readonly DependencyProperty ShowOpenInExplorerProperty = DependencyProperty.Register("ShowOpenInExplorer", typeof(bool), typeof(FieldFileSelector_View), new PropertyMetadata(true));

        public bool ShowOpenInExplorer
        {
            get { return (bool)GetValue(ShowOpenInExplorerProperty); }
            set { SetValue(ShowOpenInExplorerProperty, value); }
        }

        private static readonly DependencyProperty AllowFileManagementProperty = DependencyProperty.Register("AllowFileManagement", typeof(bool), typeof(FieldFileSelector_View), new PropertyMetadata(true));

        public bool AllowFileManagement
        {
            get { return (bool)GetValue(AllowFileManagementProperty); }
            set { SetValue(AllowFileManagementProperty, value); }
        }

        /// <summary>
        /// The default is string.Empty rather than null, so bindings to the header get an empty
        /// string when no header is set.
        /// </summary>
        private static readonly DependencyProperty ControlHeaderProperty = DependencyProperty.Register("ControlHeader", typeof(string), typeof(FieldFileSelector_View), new PropertyMetadata(string.Empty));

        public string ControlHeader
        {
            get { return (string)GetValue(ControlHeaderProperty); }
            set { SetValue(ControlHeaderProperty, value); }
        }

        public FieldFileSelector_View()
        {
            InitializeComponent();
        }
    }
}
