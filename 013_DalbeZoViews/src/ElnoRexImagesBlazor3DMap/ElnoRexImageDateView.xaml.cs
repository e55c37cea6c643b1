/*
 * View model for one selectable date entry, showing the date as a short day label and a year. Its
 * command passes the entry's Date to a callback that the owner supplies in the constructor. It
 * also keeps a selection flag that notifies bindings, and the list of activity dates it was given.
 */
using CropRecordsWPF;
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Windows.Input;

namespace DalbeZo.Views.ElnoRexImagesBlazor3DMap;

public class ElnoRexImageDateViewModel : ViewModelBase
{
    public ICommand OperationDateSelectedCommand
    {
        // Each read builds a new command, and every such command invokes the callback with this
        // entry's Date.
        get { return new DelegateCommand(() => operationDateSelectedCommand.Invoke(this.Date)); }
    }

    public bool IsSelected { 
        get => isSelected; 
        // Notifies on every assignment, even when the value is unchanged.
        set { isSelected = value; RaisePropertyChanged(nameof(IsSelected)); }
    }

    public ElnoRexImageDateViewModel(Action<DateTime> operationDateSelectedCommand, DateTime date, List<DateTime> activityDates)
    {
        this.operationDateSelectedCommand = operationDateSelectedCommand;
        this.Date = date;
        this.ActivityDates = activityDates;
    }

    public DateTime Date { get; }
    /// <summary>
    /// A date on the 5th of March shows as "Mar 5", with the month name taken from the current
    /// culture.
    /// </summary>
    public string Day => Date.ToString("MMM d");
    public string Year => Date.Year.ToString();
    public List<DateTime> ActivityDates { get; }

    private bool isSelected = false;
    private readonly Action<DateTime> operationDateSelectedCommand;
}
