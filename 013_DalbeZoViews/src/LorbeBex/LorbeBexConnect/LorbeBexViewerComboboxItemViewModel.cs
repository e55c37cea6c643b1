/*
 * Wraps one company as a selectable combobox item. Name reads straight from Company, and
 * IsSelected raises change notification so the bound check state stays in sync.
 */
using DalbeZo.Views.FileDownload;
using System;
using GongSolutions.Wpf.DragDrop;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DalbeZo.Views.LorbeBex.LorbeBexConnect
{
    [SRDITransient]
    public class LorbeBexViewerComboboxItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Company must be assigned before Name is read.
        /// </summary>
        public string Name => Company.CompanyName;
        public bool IsSelected {
            get => _isSelected;
            set { SetProperty(ref _isSelected, value); }
        }
        private bool _isSelected;
        public CompanySummary Company { get; set; }

        public override Type WPFViewType() { return typeof(LorbeBexViewerComboboxItemView); }

        public LorbeBexViewerComboboxItemViewModel()
        {
        }
    }
}
