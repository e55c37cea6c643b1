/*
 * View model for one folder in the export: a path that notifies bindings when set, and a binding
 * list of row view models. Folders sort by culture-sensitive comparison of their paths, and
 * disposing clears the row list through ViewModelBase_Manager before the base cleanup runs.
 */
using CropRecordsWPF;
using Microsoft.Win32;
using System;
using System.ComponentModel;

namespace DalbeZo.Views.MultiKMZExport
{
    public class MultiKMZExport_Folder_View_ViewModel : ViewModelBase, IComparable<MultiKMZExport_Folder_View_ViewModel>
    {
        private string folderPath = "";

        public string FolderPath
        {
            get { return folderPath; }
            set
            {
                folderPath = value;
                OnPropertyChanged("FolderPath");
            }
        }

        public BindingList<MultiKMZExport_Row_View_ViewModel> Rows { get; set; } = new BindingList<MultiKMZExport_Row_View_ViewModel>();

        public MultiKMZExport_Folder_View_ViewModel()
        {

        }

        /// <summary>
        /// Rows are cleared before base.Dispose so the list is emptied while this object is still
        /// intact.
        /// </summary>
        public override void Dispose()
        {
            ViewModelBase_Manager.ClearBindingList(Rows);
            base.Dispose();
        }

        public int CompareTo(MultiKMZExport_Folder_View_ViewModel other)
        {
            // Compares the backing fields directly, so other must not be null.
            return folderPath.CompareTo(other.folderPath);
        }
    }
}
