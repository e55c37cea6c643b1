/*
 * Shows and edits one field region of a field, beside two user controls that only load their XAML.
 * The view model holds a region's description, type and shape. It writes description and shape
 * edits back to the stored region, deletes the region after the user confirms, and imports a
 * shapefile chosen from disk as the region's WKT shape. SetFieldRegion must run first, because the
 * setters and commands dereference the region and field with the null-forgiving operator. When the
 * region is a "Field Border", an import also moves the field's stored latitude and longitude to
 * the shape's center point.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.Views.FieldView.EditFieldScreen
{
    /// <summary>
    /// Interaction logic for EditFieldView_WPF.xaml
    /// </summary>
    public partial class EditFieldView_WPF : UserControl
    {
        public EditFieldView_WPF()
        {
            InitializeComponent();
        }


    }

    /// <summary>
    /// Interaction logic for EditFieldView_WPF_FieldRegion.xaml
    /// </summary>
    public partial class EditFieldView_WPF_FieldRegion : UserControl
    {
        public EditFieldView_WPF_FieldRegion()
        {
            InitializeComponent();
        }
    }

    public class EditFieldView_WPF_FieldRegion_ViewModel : ViewModelBase
    {
        /// <summary>
        /// These four are assigned only by SetFieldRegion and stay null until it runs.
        /// </summary>
        private ClientDeviceUser? _clientDeviceUser;
        private Field? _field;
        private Farm_Desktop? _farm;
        private FieldRegion? _fieldRegion;

        /// <summary>
        /// Stays Guid.Empty until SetFieldRegion copies in the region's FieldRegionID.
        /// </summary>
        private Guid _fieldRegionId = Guid.Empty;
        public override Guid ID
        {
            get { return _fieldRegionId; }
        }

        private bool _rowSelected = false;

        private string _description = "";
        private string _fieldRegionType = "";
        private string _fieldRegionShape = "";


        public FieldRegion? FieldRegion
        {
            get { return _fieldRegion; }
        }

        public string Description
        {
            get { return _description; }
            // The region is reloaded from storage before the comparison, so a save happens only
            // when the stored value really differs. For example, setting "North" when storage
            // already holds "North" raises the change but writes nothing.
            set
            {
                _description = value;
                _fieldRegion!.Reload();
                if (_fieldRegion.Description != Description)
                {
                    _fieldRegion.Description = Description;
                    _fieldRegion.Save();
                }
                RaisePropertyChanged("Description");
            }
        }

        public string FieldRegionType
        {
            get { return _fieldRegionType; }
            // Unlike Description and FieldRegionShape, this setter keeps the value locally and
            // never writes it to the region.
            set
            {
                _fieldRegionType = value;
                RaisePropertyChanged("FieldRegionType");
            }
        }

        public string FieldRegionShape
        {
            get { return _fieldRegionShape; }
            set
            {
                // The change is raised before persisting. The setter then uses the same reload,
                // compare and save steps as Description.
                _fieldRegionShape = value;
                RaisePropertyChanged("FieldRegionShape");

                _fieldRegion!.Reload();
                if (_fieldRegion.Shape != _fieldRegionShape)
                {
                    _fieldRegion.Shape = _fieldRegionShape;
                    _fieldRegion.Save();
                }
            }
        }

        public bool RowSelected
        {
            get { return _rowSelected; }
            set
            {
                _rowSelected = value;
                RaisePropertyChanged("RowSelected");
            }
        }

        /// <summary>
        /// The backing fields are assigned directly rather than through the setters, so loading a
        /// region triggers no Reload or Save. The three notifications then refresh the bindings.
        /// The cast throws if the IFieldRegion passed in is not a FieldRegion.
        /// </summary>
        public void SetFieldRegion(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Field? field, Farm_Desktop? farm, IFieldRegion fieldRegion)
        {
            App = app;
            _field = field;
            _farm = farm;
            _clientDeviceUser = clientDeviceUser;

            _fieldRegion = (FieldRegion)fieldRegion;
            _fieldRegionId = fieldRegion.FieldRegionID;
            _description = fieldRegion.Description;
            _fieldRegionType = fieldRegion.FieldRegionType;
            _fieldRegionShape = fieldRegion.Shape;

            RaisePropertyChanged("Description");
            RaisePropertyChanged("FieldRegionType");
            RaisePropertyChanged("FieldRegionShape");
        }

        public ICommand DeleteFieldRegionCommand
        {
            get
            {
                // Each read of the property builds a new command. The delete call receives
                // SourceScreen from the base class.
                return new DelegateCommand(() =>
                {
                    if (_fieldRegion == null)
                    {
                        return;
                    }

                    if (MessageBox.Show("Are you sure you want to delete this field region?", "Confirm Delete", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        _fieldRegion.Delete(SourceScreen);
                    }

                });
            }
        }

        public ICommand SelectFieldRegionFileCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    string InitialDirectoryPath = "";

                    // Blocks the calling thread until the topic list arrives, then takes the first
                    // active topic whose TopicType is "GK-Field". This needs _field and
                    // _clientDeviceUser to be set.
                    var fileSyncTopic = _field!.FileSyncTopics(_clientDeviceUser!).GetAwaiter().GetResult()!.FirstOrDefault(t => t.Active && t.TopicType == "GK-Field");
                    // The dialog opens in the topic's MapsData subfolder only when this device
                    // owns the folder path and that subfolder exists. Otherwise the dialog's own
                    // default folder is used.
                    if (fileSyncTopic != null && fileSyncTopic.FolderPathOwner)
                    {
                        InitialDirectoryPath = Path.Combine(fileSyncTopic.FolderPath.ToString(), "MapsData");
                        if (!Directory.Exists(InitialDirectoryPath))
                        {
                            InitialDirectoryPath = "";
                        }
                    }

                    // DefaultExt only adds ".shp" to a name typed without an extension. No filter
                    // is set, so any file can be chosen, which is why the extension is checked
                    // below.
                    OpenFileDialog FileDialog = new OpenFileDialog()
                    {
                        DefaultExt = ".shp",
                        Multiselect = false,
                    };

                    if (InitialDirectoryPath != "")
                    {
                        FileDialog.InitialDirectory = InitialDirectoryPath;
                    }

                    var result = FileDialog.ShowDialog();
                    if (result != true)
                    {
                        return;
                    }

                    var file = FileDialog.FileName;
                    if (file == "")
                    {
                        return;
                    }

                    FileInfo fileinfo = new(file);
                    // The comparison ignores case, so "North.SHP" is accepted. Any other extension
                    // ends the command silently.
                    if (string.Compare(fileinfo.Extension, ".shp", true) != 0)
                    {
                        return;
                    }

                    ShapeFile shp = new();

                    // The return value of SetBytes is discarded.
                    byte[] bytes = File.ReadAllBytes(fileinfo.FullName);
                    _ = shp.SetBytes(ref bytes);

                    // The attribute file must sit beside the .shp file and share its base name,
                    // e.g. C:\maps\north.shp pairs with C:\maps\north.dbf. If that file is
                    // missing, the step is skipped.
                    string dbffile = Path.Combine(fileinfo.DirectoryName!, Path.GetFileNameWithoutExtension(fileinfo.FullName) + ".dbf");
                    if (File.Exists(dbffile))
                    {
                        byte[] dbfbytes = File.ReadAllBytes(dbffile);
                        shp.SetDBF(ref dbfbytes);
                    }

                    // The .PELDANEX_VAF text sidecar follows the same naming rule and is also optional.
                    string vafFile = Path.Combine(fileinfo.DirectoryName!, Path.GetFileNameWithoutExtension(fileinfo.FullName) + ".PELDANEX_VAF");
                    if (File.Exists(vafFile))
                    {
                        string vaffile = File.ReadAllText(vafFile);
                        shp.SetGKVAF(vaffile);
                    }

                    // Assigning through the property, not the field, is what persists the new WKT
                    // to the stored region.
                    FieldRegionShape = ShapeFile_Manager.ToWKT(shp);

                    // this is a little of hack, but couldn't figure out how else to do it
                    // so this takes the center point of the field region to see where it is on the map
                    if (_fieldRegion!.FieldRegionType == "Field Border" && _field != null)
                    {
                        var ll = shp.CenterPoint();
                        // The coordinates are compared exactly, so any difference rewrites both of
                        // them and saves the field.
                        if (_field.Latitude != ll.Lat || _field.Longitude != ll.Lon)
                        {
                            _field.Latitude = ll.Lat;
                            _field.Longitude = ll.Lon;

                            _field.Save();
                        }
                    }
                });
            }
        }

    }

}
