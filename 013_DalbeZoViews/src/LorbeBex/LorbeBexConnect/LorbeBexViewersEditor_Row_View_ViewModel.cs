/*
 * Represents one company row in the viewers editor, with a checked state, a visibility flag, and
 * the company's name and ID. SetApp must run before IsChecked is set, because the setter reports
 * every change to the parent editor. Rows sort by company name.
 */
using System;
using DalbeZo.Views.FileDownload;
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsClientDB.Models;
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Models;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Sync;
using CropRecordsPCL.Sync.LorbeBex;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    public class LorbeBexViewersEditor_Row_View_ViewModel : ViewModelBase, IComparable<LorbeBexViewersEditor_Row_View_ViewModel>
    {
        private LorbeBexViewersEditor_View_ViewModel _parent;
        public Guid CompanyID { get; private set; } = Guid.Empty;
        private bool _isChecked;
        private string companyName = "";
        private bool showRow = false;

        public override Type WPFViewType() { return typeof(LorbeBexViewersEditor_Row_View); }

        public bool IsChecked
        {
            get => _isChecked;
            // Bindings are notified first, then the parent, so the parent already reads the new
            // value.
            set { _isChecked = value; RaisePropertyChanged(nameof(IsChecked)); _parent.IsCheckedChanged(this); }
        }

        public bool ShowRow
        {
            get => showRow;
            set { showRow = value; RaisePropertyChanged(nameof(ShowRow)); }
        }

        public string CompanyName
        {
            get => companyName;
            set { companyName = value; RaisePropertyChanged(nameof(CompanyName)); }
        }

        public void SetApp(CropRecordsApp app, LorbeBexViewersEditor_View_ViewModel parent, string companyName, Guid companyID, bool isChecked)
        {
            App = app;
            _parent = parent;
            CompanyName = companyName;
            CompanyID = companyID;
            // Writes the field rather than the property, so loading the initial state notifies
            // neither the bindings nor the parent.
            _isChecked = isChecked;
        }

        public int CompareTo(LorbeBexViewersEditor_Row_View_ViewModel other)
        {
            // Culture-sensitive text comparison of company names, used when rows are sorted.
            return CompanyName.CompareTo(other.CompanyName);
        }
    }
}
