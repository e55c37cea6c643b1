/*
 * A modal window that lists files about to be overwritten and records the user's choice. The
 * window is its own DataContext, so FileNames and the two commands bind directly to it. Each
 * command sets Overwrite and then closes the window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow.LayerPrep
{
    /// <summary>
    /// Interaction logic for LayerPrepFilesOverWriterWindow.xaml
    /// </summary>
    public partial class LayerPrepFilesOverWriterWindow : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The public backing field lets code set the text without raising PropertyChanged, so the
        /// binding would not refresh.
        /// </summary>
        public string _FileNames = "";
        public string FileNames
        {
            get => _FileNames;
            set
            {
                _FileNames = value;
                RaisePropertyChanged(nameof(FileNames));
            }
        }
        /// <summary>
        /// Only the commands set this. It stays false if the window is closed any other way, and
        /// callers read it after ShowDialog returns.
        /// </summary>
        public bool Overwrite { get; private set; }
        public LayerPrepFilesOverWriterWindow()
        {
            InitializeComponent();
            DataContext = this;
        }

        public ICommand OverwriteCommand
        {
            get
            {
                // The async lambda contains no await, so it sets the flag and closes
                // synchronously.
                return new DelegateCommand(async () =>
                {
                    Overwrite = true;
                    Close();
                });
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    Overwrite = false;
                    Close();
                });
            }
        }
    }
}
