/*
 * Modal dialog for choosing one defer date for a group of charges. It binds to itself, asks for
 * confirmation, and reports the result through Confirmed, which the caller reads after ShowDialog
 * returns.
 */
namespace DalbeZo.Views.Invoices.ChargePayments;

using CropRecordsWPF;
using System;
using System.Windows;
using System.Windows.Input;

public partial class DeferDateWindow : Window
{
    public DateTime DeferDate { get; set; }
    public DateTime TodayDate => DateTime.Now;
    public bool Confirmed { get; private set; }
    public int ChargeCount { get; }
    public string ChargeDescription { get; }
    public string ChargeTypeName { get; }

    public DeferDateWindow(DateTime initialDate, int chargeCount, string chargeDescription, string chargeTypeName)
    {
        InitializeComponent();
        DeferDate = initialDate;
        ChargeCount = chargeCount;
        ChargeDescription = chargeDescription;
        ChargeTypeName = chargeTypeName;
        // Makes DeferDate and the labels available to bindings, so the chosen date is written back
        // to DeferDate.
        DataContext = this;
    }

    /// <summary>
    /// A new command is created on every read. Answering No keeps the dialog open with Confirmed
    /// unchanged.
    /// </summary>
    public ICommand DeferCommand => new DelegateCommand(() =>
    {
        var confirmResult = MessageBox.Show(
            $"Are you sure you want to defer {ChargeCount} charge(s) to {DeferDate:MMMM d, yyyy}?\n\n" +
            $"Charge Name: {ChargeDescription}\n" +
            $"Charge Type: {ChargeTypeName}",
            "Confirm Defer",
            MessageBoxButton.YesNo,
            MessageBoxImage.Question);

        if (confirmResult == MessageBoxResult.Yes)
        {
            Confirmed = true;
            Close();
        }
    });

    public ICommand CancelCommand => new DelegateCommand(() =>
    {
        // Closing through the window frame also leaves Confirmed false, since it is only set to
        // true when the user confirms.
        Confirmed = false;
        Close();
    });
}
