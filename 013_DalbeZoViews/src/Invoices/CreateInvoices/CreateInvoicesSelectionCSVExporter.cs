/*
 * Builds a CSV of the invoice selection: a header row, then one row for each farm of each invoice,
 * and then asks the user where to save it. All rows are built before the save dialog opens, so
 * cancelling throws them away.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Microsoft.Win32;
using DalbeZo.Views.Invoices.DataRows;
using RenraTec.CSV;

namespace DalbeZo.Views.Invoices.CreateInvoices
{
  public class CreateInvoicesSelectionCSVExporter
  {
    public void ExportCSV(ObservableCollection<IInvoice_Invoice_ViewModel> invoices)
    {
      CRCSV csv = new CRCSV();

      List<string> rowStrings = new List<string>
      {
        "FarmName", "Consultant 1", "Ready To Invoice"
      };

      csv.AddRow(rowStrings);

      // Invoices that are not Invoice_PartnerInvoice_ViewModel still produce farm rows, but their
      // consultant and ready columns stay empty.
      foreach (var invoice in invoices)
      {
        foreach (var farmrow in invoice.Farms)
        {
          var isReady = "";
          var consultant1 = "";

          if (invoice is Invoice_PartnerInvoice_ViewModel partnerinvoice)
          {
            isReady = partnerinvoice.IsReadyToInvoice.ToString();
            consultant1 = partnerinvoice.Consultant1;
          }

          rowStrings = new List<string>
          {
            farmrow.FarmName,
            consultant1,
            isReady
          };

          csv.AddRow(rowStrings);
        }
      }

      string destinationFilePath = GetDestinationFilePath();
      if (destinationFilePath == "") { return; }

      csv.Save(destinationFilePath);
    }

    private string GetDestinationFilePath()
    {
      var saveFileDialog = new SaveFileDialog()
      {
        FileName = $"InvoiceSelection_{DateTime.Now:yyyy-MM-dd}.csv",
        DefaultExt = ".csv",
        Filter = "csv files (.csv)|*.csv|All files (*.*)|*.*"
      };

      var result = saveFileDialog.ShowDialog();
      // Only an explicit false counts as a cancel; the empty string makes ExportCSV return without
      // saving.
      if (result == false) { return ""; }

      return saveFileDialog.FileName;
    }
  }
}
