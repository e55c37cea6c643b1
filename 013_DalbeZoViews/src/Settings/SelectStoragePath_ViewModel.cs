/*
 * Backs the storage path dialog: FileStoragePath holds the edited path with change notification,
 * and ContinueCommand marks the owning window as accepted and closes it so its caller can read the
 * chosen path. RaisePropertyChanged follows PropertyChanged with ErrorsChanged for the same
 * property name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using CropRecordsWPF;
using Microsoft.Win32;

namespace DalbeZo.Views.Settings;

public class SelectStoragePath_ViewModel : INotifyPropertyChanged, IDisposable
{
    private Window parentWindow;

    private string _fileStoragePath = "";
    public string FileStoragePath { 
        get { return _fileStoragePath; } 
        set
        {
            _fileStoragePath = value;
                RaisePropertyChanged();
        }
    }

    public SelectStoragePath_ViewModel(Window parentWindow)
    {
        this.parentWindow = parentWindow;
    }

    public void SetApp(CropRecordsApp app)
    {
    }

    /// <summary>
    /// A new command object is built on each read of this property; DialogResult is set before
    /// Close so a caller that used ShowDialog receives true.
    /// </summary>
    public ICommand ContinueCommand => new DelegateCommand(async () =>
    {
        parentWindow.DialogResult = true;
        parentWindow.Close();
    });

    public event PropertyChangedEventHandler PropertyChanged;

    protected void RaisePropertyChanged([CallerMemberName] string propertyName = "")
    {
        var handler = PropertyChanged;
        // ErrorsChanged is raised only when at least one PropertyChanged handler is attached,
        // since both calls sit inside this check.
        if (handler != null)
        {
            handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            NotifyErrorsChanged(propertyName);
        }
    }

    public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

    protected void NotifyErrorsChanged(string propertyName)
    {
        ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
    }

    public void Dispose()
    {

    }
}
