/*
 * Shows one ERA5 queue item in its own tab and lets an administrator act on it. LoadItem stores
 * the item, titles the tab and lists the item's parquet files. Opening a file downloads it to a
 * temporary folder and opens a parquet viewer tab on it. Refresh fetches the queue and picks this
 * item out by MessageId, while retry and pause send their request and refresh on success. Refresh,
 * retry, pause and the file listing return early when no item is loaded.
 */
using DalbeZo.Views.ParquetView.Parquet_Viewer;
using CropRecordsPCL.ServerConnection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CropRecordsPCL;
using CropRecordsWPF;

namespace DalbeZo.Views.Admin.AdminEra5Diagnostics
{
    [SRDITransient]
    public class AdminEra5QueueItemDetail_ViewModel : ViewModelBase
    {
        private readonly MELLAREXServerConnection _serverConnection;

        public AdminEra5QueueItemDetail_ViewModel(MELLAREXServerConnection serverConnection)
        {
            _serverConnection = serverConnection;
        }

        public override Type WPFViewType()
        {
            return typeof(AdminEra5QueueItemDetail_View);
        }

        private AdminEra5QueueItemDTO _item;
        public AdminEra5QueueItemDTO Item
        {
            get { return _item; }
            set { _item = value; OnPropertyChanged("Item"); }
        }

        private BindingList<Era5ParquetFileRow> _parquetFiles = new BindingList<Era5ParquetFileRow>();
        public BindingList<Era5ParquetFileRow> ParquetFiles
        {
            get { return _parquetFiles; }
            set { _parquetFiles = value; OnPropertyChanged("ParquetFiles"); }
        }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; OnPropertyChanged("IsLoading"); }
        }

        private string _statusText = "";
        public string StatusText
        {
            get { return _statusText; }
            set { _statusText = value; OnPropertyChanged("StatusText"); }
        }

        /// <summary>
        /// The item must not be null, because its Era5NodeKey is read for the header and used to
        /// look up parquet files.
        /// </summary>
        public void LoadItem(AdminEra5QueueItemDTO item)
        {
            Item = item;
            HeaderText = "Queue: " + item.Era5NodeKey;
            LoadParquetFiles();
        }

        public ICommand RefreshCommand => new DelegateCommand(async () => await RefreshItem());

        public ICommand RetryCommand => new DelegateCommand(async () => await RetryItem());

        public ICommand PauseCommand => new DelegateCommand(async () => await PauseItem());

        public ICommand RefreshParquetFilesCommand => new DelegateCommand(() => LoadParquetFiles());

        /// <summary>
        /// This is a fire-and-forget load, and the rows are rebuilt on the UI thread, each given a
        /// reference to OpenParquetFile. A failure only changes the status line and leaves the old
        /// list in place.
        /// </summary>
        private async void LoadParquetFiles()
        {
            if (Item == null) return;
            try
            {
                var result = await AdminGetEra5ParquetFilesRequest.GetAdminEra5ParquetFiles(_serverConnection, Item.Era5NodeKey);
                RunOnUIThread(() =>
                {
                    ParquetFiles.Clear();
                    foreach (var f in result.Files)
                    {
                        ParquetFiles.Add(new Era5ParquetFileRow(f, OpenParquetFile));
                    }
                });
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => StatusText = "Error loading parquet files: " + ex.Message);
            }
        }

        private async Task OpenParquetFile(Era5ParquetFileRow row)
        {
            IsLoading = true;
            StatusText = "Downloading " + row.H3Index + "...";
            try
            {
                // The server turns the file's S3 key into a download URL. An empty URL ends the
                // method here, and the finally block still clears IsLoading.
                var urlResult = await AdminGetEra5ParquetDownloadUrlRequest.GetAdminEra5ParquetDownloadUrl(_serverConnection, row.S3Key);
                if (string.IsNullOrEmpty(urlResult.DownloadUrl))
                {
                    StatusText = "Could not get download URL for " + row.H3Index;
                    return;
                }

                // CreateDirectory does nothing if the folder already exists. Files are named by
                // H3Index, so downloading the same index again replaces the earlier copy.
                var tempDir = Path.Combine(Path.GetTempPath(), "era5_parquet");
                Directory.CreateDirectory(tempDir);
                var tempFile = Path.Combine(tempDir, row.H3Index + ".parquet");

                using (var httpClient = new System.Net.Http.HttpClient())
                {
                    // The whole file is held in memory before it is written out.
                    var bytes = await httpClient.GetByteArrayAsync(urlResult.DownloadUrl);
                    await File.WriteAllBytesAsync(tempFile, bytes);

                    // The viewer tab is created on the UI thread and loads the local copy from
                    // there.
                    RunOnUIThread(async () =>
                    {
                        var viewer = new Parquet_Viewer_ViewModel();
                        viewer.TabbedView = TabbedView;
                        TabbedView.AddDocument(viewer);
                        await viewer.LoadParquetFileAsync(tempFile);
                    });

                    // Set right after the viewer is scheduled. Integer division truncates, so
                    // 1,536,000 bytes show as 1,500 KB and anything under 1,024 bytes shows as 0
                    // KB.
                    StatusText = $"Opened {row.H3Index} ({bytes.Length / 1024:N0} KB)";
                }
            }
            catch (Exception ex)
            {
                RunOnUIThread(() => StatusText = "Error: " + ex.Message);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task RefreshItem()
        {

            if (Item == null) return;
            IsLoading = true;
            StatusText = "Refreshing...";
            try
            {
                // All four filter arguments are null and the item is then found by MessageId; when
                // it is missing, Item keeps its previous value.
                var result = await AdminGetEra5QueueItemsRequest.GetAdminEra5QueueItems(_serverConnection, null, null, null, null);
                var updated = result.Items.FirstOrDefault(i => i.MessageId == Item.MessageId);
                if (updated != null)
                {
                    Item = updated;
                    StatusText = $"Refreshed at {DateTime.Now:HH:mm:ss}";
                }
                else
                {
                    StatusText = "Item not found on server";
                }
            }
            catch (Exception ex)
            {
                StatusText = "Error: " + ex.Message;
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task RetryItem()
        {
            if (Item == null) return;
            IsLoading = true;
            StatusText = "Retrying...";
            try
            {
                var result = await AdminRetryEra5QueueItemRequest.RetryAdminEra5QueueItem(_serverConnection, Item.MessageId);
                if (result.Success)
                {
                    StatusText = "Retry queued successfully";
                    // On success, RefreshItem overwrites the success text with its own message and
                    // clears IsLoading in its own finally block, before this method's finally
                    // runs.
                    await RefreshItem();
                }
                else
                {
                    StatusText = "Retry failed: " + result.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                StatusText = "Error: " + ex.Message;
            }
            finally
            {
                IsLoading = false;
            }
        }

        private async Task PauseItem()
        {
            if (Item == null) return;
            IsLoading = true;
            // Only the label depends on the current status, with "PendingPaused" giving
            // "Resuming"; the same pause request is sent in both cases.
            var action = Item.Status == "PendingPaused" ? "Resuming" : "Pausing";
            StatusText = action + "...";
            try
            {
                var result = await AdminPauseEra5QueueItemRequest.PauseAdminEra5QueueItem(_serverConnection, Item.MessageId);
                if (result.Success)
                {
                    StatusText = action + " succeeded";
                    // Works as in retry: Item is reloaded from the server and the refresh message
                    // replaces this one.
                    await RefreshItem();
                }
                else
                {
                    StatusText = action + " failed: " + result.ErrorMessage;
                }
            }
            catch (Exception ex)
            {
                StatusText = "Error: " + ex.Message;
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
