/*
 * Grid row for one ERA5 parquet file. It copies the H3 index and S3 key from the DTO when
 * constructed. OpenCommand awaits the asynchronous open action supplied by the row's creator,
 * passing this row. Both values are read-only, so PropertyChanged is never raised here.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.Admin.AdminEra5Diagnostics
{
    public class Era5ParquetFileRow : INotifyPropertyChanged
    {
        private readonly Func<Era5ParquetFileRow, Task> _openAction;

        public Era5ParquetFileRow(Era5ParquetFileDTO dto, Func<Era5ParquetFileRow, Task> openAction)
        {
            H3Index = dto.H3Index;
            S3Key = dto.S3Key;
            _openAction = openAction;
        }

        public String H3Index { get; }
        public String S3Key { get; }
        public ICommand OpenCommand => new DelegateCommand(async () => await _openAction(this));
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
