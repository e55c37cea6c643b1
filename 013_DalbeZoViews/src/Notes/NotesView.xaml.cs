/*
 * Code-behind for the notes list. SetApp loads the list view model, subscribes it to note events
 * and only then makes it the DataContext.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.Notes
{
    /// <summary>
    /// Interaction logic for NotesView.xaml
    /// </summary>
    public partial class NotesView : UserControl
    {
        public NotesView()
        {
            InitializeComponent();
            ViewModel = new();
        }
        public NotesView_ViewModel ViewModel { get; set; }
        public void SetApp(CropRecordsApp app, NoteType noteType, Guid rowID, string rowDescription, IClientDeviceUser clientDeviceUser)
        {
            ViewModel.SetApp(app, noteType, rowID, rowDescription, clientDeviceUser);
            ViewModel.SubscribeEvents();
            this.DataContext = ViewModel;
        }

        /// <summary>
        /// Rejects typed text that contains anything other than digits, '.' or '-'; for example
        /// "12.5" passes and "a" is blocked. The order and count of these characters are not
        /// checked.
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9.-]+");
            if (regex.IsMatch(e.Text))
                e.Handled = true;
        }
    }
}
