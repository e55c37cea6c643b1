/*
 * Loads a .shp file into a ShapeFile object, publishes its header values as strings, and fills one
 * of two bindable child lists according to the shape type. SetShpFile is the entry point: it sets
 * the header text and file name, then loads. The ShapeFile stays in a field so the save command
 * can write it back out as a .shp file plus a .shx index file beside it.
 */
using CropRecordsClientDB.Files;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Win32;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace DalbeZo.Views.ShapeFileView.ShapeFile_Viewer
{
    public class ShapeFile_Viewer_ViewModel : ViewModelBase
    {
        ShapeFile shp;
        public override Type WPFViewType()
        {
            return typeof(ShapeFile_Viewer_View);
        }
        public string SHPFileName
        {
            get => _shpFileName;
            set { _shpFileName = value; RaisePropertyChanged("SHPFileName"); }
        }
        public string Version
        {
            get => _version;
            set { _version = value; RaisePropertyChanged("Version"); }
        }
        public string ShapeType
        {
            get => _shapeType;
            set { _shapeType = value; RaisePropertyChanged("ShapeType"); }
        }
        public string NumberOfRecords
        {
            get => _numberOfRecords;
            set { _numberOfRecords = value; RaisePropertyChanged("NumberOfRecords"); }
        }

        /// <summary>
        /// True only when ShapeType's text is exactly "Point". No notification is raised under this
        /// name when ShapeType changes, so a binding does not re-read it on its own.
        /// </summary>
        public bool IsPointShapeFile
        {
            get
            {
                return _shapeType == "Point";
            }
        }
        public BindingList<ShapeFile_Viewer_Polygon_ViewModel> Polygons { get; set; } = new BindingList<ShapeFile_Viewer_Polygon_ViewModel>();

        public BindingList<ShapeFile_Viewer_Point_ViewModel> Points { get; set; } = new BindingList<ShapeFile_Viewer_Point_ViewModel>();


        private string _shpFileName = "";
        private string _version = "";
        private string _shapeType = "";
        private string _numberOfRecords = "";


        public void SetShpFile(string shpFilePath)
        {
            HeaderText = "Shp File";
            SHPFileName = shpFilePath;
            LoadShp(shpFilePath);

        }
        private void LoadShp(string shpFilePath)
        {
            CRFileIO fileReader = new CRFileIO();
            var allBytes = fileReader.ReadAllBytes(new FilePathApp(shpFilePath));
            shp = new ShapeFile();
            shp.SetBytes(ref allBytes);
            Version = shp.Version.ToString();
            ShapeType = shp.ShapeType.ToString();
            NumberOfRecords = shp.Records.Count().ToString();
            // Both lists are emptied first, so loading another file replaces the earlier rows
            // instead of adding to them.
            Polygons.Clear();
            Points.Clear();
            // Only Polygon and Point files produce rows. For any other type the header values
            // still show, but both lists stay empty.
            if (shp.ShapeType == CropRecordsPCL.GIS.ShapeType.Polygon)
            {
                foreach (ShapeFileRecord shapeFileRecord in shp.Records)
                {
                    ShapeFile_Viewer_Polygon_ViewModel viewModel = new ShapeFile_Viewer_Polygon_ViewModel();
                    viewModel.SetPolygon(shapeFileRecord);
                    Polygons.Add(viewModel);
                }
            }
            else if (shp.ShapeType == CropRecordsPCL.GIS.ShapeType.Point)
            {
                foreach (ShapeFileRecord shapeFileRecord in shp.Records)
                {
                    ShapeFile_Viewer_Point_ViewModel viewModel = new ShapeFile_Viewer_Point_ViewModel();
                    viewModel.SetPoint(shapeFileRecord);
                    Points.Add(viewModel);
                }
            }
        }

        public System.Windows.Input.ICommand SaveSHPAsCommand
        {
            // Each read of this property builds a new DelegateCommand; the command is not cached.
            get => new DelegateCommand(() =>
            {
                var dialog = new SaveFileDialog();
                dialog.Filter = "SHP file|*.shp";
                // Suggests a name beside the source, e.g. roads.shp becomes roads_2.shp.
                string fileName = _shpFileName.Replace(".shp", "_2.shp");
                dialog.FileName = fileName;
                if (dialog.ShowDialog()==true)
                {
                    var filepath = new FilePathApp( dialog.FileName);
                    // The index file reuses the chosen name with its extension changed, e.g.
                    // out.shp gives out.shx, so the pair sit side by side.
                    var filePathShx = new FilePathApp(System.IO.Path.ChangeExtension(dialog.FileName, ".shx"));
                    // If no file was loaded, the command returns after the dialog without writing
                    // either file.
                    if (shp==null)
                    {
                        return;
                    }
                    // GetBytes returns both buffers in one result. The .shp file is written first,
                    // then the .shx.
                    var saveBytes= shp.GetBytes();
                    var io = new CRFileIO();
                    io.WriteAllBytes(filepath, saveBytes.shpbytes);
                    io.WriteAllBytes(filePathShx, saveBytes.shxbytes);
                }
            });
        }
        
    }
}
