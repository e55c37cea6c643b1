/*
 * Reads a DBF file from disk into a CR_DBF object, flattens it into a string-only DataTable for
 * the grid, and can write that same object back to a path the user picks. SetDBFFile is the entry
 * point and must run before saving does anything, because it stores both the source path and the
 * loaded object that SaveDBFAsAction reads. Each load builds a new table and publishes it through
 * the notifying DBFDataTable setter, so bindings pick up the whole table at once.
 */
using CropRecordsClientDB.Files;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Win32;
using System.Data;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_DBF
{
    public class ShapeFile_DBF_ViewModel : ViewModelBase
    {
        CR_DBF dbf;
        string dbfFilePath;
        public override Type WPFViewType()
        {
            return typeof(ShapeFile_DBF_View);
        }

        DataTable dbfDataTable;
        public DataTable DBFDataTable
        {
            get => dbfDataTable;
            set { dbfDataTable = value; RaisePropertyChanged("DBFDataTable"); }
        }

        string dbfFileName = "";
        public string DBFFileName
        {
            get => dbfFileName;
            set { dbfFileName = value; RaisePropertyChanged("DBFFileName"); }
        }
        public void SetDBFFile(string dbfFilePath)
        {
            this.dbfFilePath = dbfFilePath;
            HeaderText = $"DBF File";
            DBFFileName = dbfFilePath;
            LoadDBF(dbfFilePath);
        }
        /// <summary>
        /// Column 0 is CR_IDX and holds the zero-based row position, so cell i of a DBF row lands
        /// in table column i + 1; every value is stored as its ToString text.
        /// </summary>
        private void LoadDBF(string dbfFilePath)
        {
            
            CRFileIO fileReader = new CRFileIO();
            var allBytes = fileReader.ReadAllBytes(new FilePathApp(dbfFilePath));
            dbf = new CR_DBF();
            dbf.Load(allBytes);
            DataTable dt = new DataTable();
            dt.Columns.Add("CR_IDX");
            foreach (var column in dbf.Columns)
            {
                string appendLabel = "";
                // Number columns show length and decimals in the header, e.g. a field AREA of
                // length 10 with 2 decimals becomes "AREA (Number 10.2)"; other types show only
                // the type name.
                if (column.ColumnType == CR_DBF_ColumnType.Number)
                {
                    appendLabel = $"{column.ColumnType} {column.FieldLength}.{column.DecimalCount}";
                }
                else
                {
                    appendLabel = $"{column.ColumnType}";
                }
                dt.Columns.Add($"{column.FieldName} ({appendLabel})");
            }
            int rowIndex = 0;
            foreach (var row in dbf.Rows)
            {
                var newRow = dt.NewRow();
                newRow[0] = rowIndex.ToString();//CR_IDX
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    newRow[i + 1] = row.Cells[i].ToString();
                }
                dt.Rows.Add(newRow);
                rowIndex++;
            }
            DBFDataTable = dt;
        }

        private System.Windows.Input.ICommand? saveDBFAsCommand;
        public System.Windows.Input.ICommand SaveDBFAsCommand
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                if (saveDBFAsCommand == null)
                {
                    saveDBFAsCommand = new DelegateCommand(SaveDBFAsAction);
                }
                return saveDBFAsCommand;
            }
        }
        void SaveDBFAsAction()
        {
            
            var dialog = new SaveFileDialog();
            dialog.Filter = "DBF file|*.dbf";
            // Proposes a name beside the source, e.g. fields.dbf becomes fields_2.dbf.
            string fileName = dbfFilePath.Replace(".dbf", "_2.dbf");
            dialog.FileName = fileName;
            if (dialog.ShowDialog() == true)
            {
                var filepath = new FilePathApp(dialog.FileName);
                // With nothing loaded, the dialog still appears but no file is written.
                if (dbf!=null)
                {
                    // The bytes come from the CR_DBF object; the DataTable shown in the grid is
                    // not read here.
                    var saveBytes = dbf.Save();
                    var io = new CRFileIO();
                    io.WriteAllBytes(filepath, saveBytes);
                }
                
            }
        }
    }
}
