/*
 * Provides the preview control and Map3D_ViewModel, which wraps one Map3D row for display: its
 * creation date, creator name, notes and nine image paths. Set3DMap stores the row, app and DBInfo
 * and then calls Reload, which refreshes the text fields and resolves every image path through
 * FileReference_Manager. Reload can run again later to reread the held row. Delete removes the row
 * after the user confirms and reports whether it did.
 */
using CropRecordsClientDB;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.Map3DObservation.Map3DObservationMainView;

/// <summary>
/// Interaction logic for Map3DObservationMainView_Preview.xaml
/// </summary>
public partial class Map3DObservationMainView_Preview : UserControl
{
    public Map3DObservationMainView_Preview()
    {
        InitializeComponent();
    }
}

//--------------------
// The ViewModel that works with the list of Map3D items 

public class Map3D_ViewModel : ViewModelBase
{
    private string createdBy;
    private string dateInfo;

    /// <summary>
    /// Creation time as set by Reload, with no local-time conversion.
    /// </summary>
    DateTime myDateTime;

    /// <summary>
    /// Taken from the row in Set3DMap; every FileReference built in LoadSwatMap3DData uses it.
    /// </summary>
    private DBInfo dbinfo;
    /// <summary>
    /// The wrapped row, replaced by Set3DMap; it must be set before Reload, which reads it without
    /// a null check.
    /// </summary>
    public Map3D Map3D;

    /// <summary>
    /// Local file paths of the images, or null when a file reference has no local path; each setter
    /// raises its own change notification, so bindings refresh one image at a time.
    /// </summary>
    private string _Zone1ImagePath;
    private string _Zone2ImagePath;
    private string _Zone2LegendImagePath;
    private string _Zone3ImagePath;
    private string _Zone4ImagePath;
    private string _Zone4LegendImagePath;
    private string _Zone4LegendbImagePath;
    private string _Zone5ImagePath;
    private string _Zone6ImagePath;

    public string CreatedBy
    {
        get { return createdBy; }
        set
        {
            createdBy = value;
            OnPropertyChanged("CreatedBy");
        }
    }

    public string DateInfo
    {
        get { return dateInfo; }
        set
        {
            dateInfo = value;
            OnPropertyChanged("DateInfo");
        }
    }
    public string Zone1ImagePath
    {
        get { return _Zone1ImagePath; }
        set
        {
            _Zone1ImagePath = value;
            OnPropertyChanged("Zone1ImagePath");
        }
    }
    public string Zone2ImagePath
    {
        get { return _Zone2ImagePath; }
        set
        {
            _Zone2ImagePath = value;
            OnPropertyChanged("Zone2ImagePath");
        }
    }
    public string Zone2LegendImagePath
    {
        get { return _Zone2LegendImagePath; }
        set
        {
            _Zone2LegendImagePath = value;
            OnPropertyChanged("Zone2LegendImagePath");
        }
    }
    public string Zone3ImagePath
    {
        get { return _Zone3ImagePath; }
        set
        {
            _Zone3ImagePath = value;
            OnPropertyChanged("Zone3ImagePath");
        }
    }
    public string Zone4ImagePath
    {
        get { return _Zone4ImagePath; }
        set
        {
            _Zone4ImagePath = value;
            OnPropertyChanged("Zone4ImagePath");
        }
    }
    public string Zone4LegendImagePath
    {
        get { return _Zone4LegendImagePath; }
        set
        {
            _Zone4LegendImagePath = value;
            OnPropertyChanged("Zone4LegendImagePath");
        }
    }
    public string Zone4LegendbImagePath
    {
        get { return _Zone4LegendbImagePath; }
        set
        {
            _Zone4LegendbImagePath = value;
            OnPropertyChanged("Zone4LegendbImagePath");
        }
    }
    public string Zone5ImagePath
    {
        get { return _Zone5ImagePath; }
        set
        {
            _Zone5ImagePath = value;
            OnPropertyChanged("Zone5ImagePath");
        }
    }
    public string Zone6ImagePath
    {
        get { return _Zone6ImagePath; }
        set
        {
            _Zone6ImagePath = value;
            OnPropertyChanged("Zone6ImagePath");
        }
    }

    /// <summary>
    /// Starts empty rather than null; Reload overwrites it with the row's notes.
    /// </summary>
    private string _Notes = "";
    public String Notes { get { return _Notes; } set { _Notes = value; OnPropertyChanged("Notes"); } }


    public Map3D_ViewModel() : base() { }

    /// <summary>
    /// Map3D and App are stored before Reload, which reads the row through Map3D and resolves files
    /// through dbinfo.
    /// </summary>
    public void Set3DMap(CropRecordsApp app, Map3D map3D)
    {
        Map3D = map3D;
        App = app;
        dbinfo = Map3D.DBInfo;
        Reload();
    }

    public void Reload()
    {
        // The ticks are formatted as stored, with no local-time conversion.
        long ticks = this.Map3D.DateCreatedTicks;
        DateTime convert = new DateTime(ticks);
        myDateTime = convert;

        DateInfo = convert.ToString("MMM dd yyyy");
        // Follows FarmContact and then Contact on the row, so both must be present.
        CreatedBy = this.Map3D.FarmContact.Contact.FullName;
        this.Notes = Map3D.Notes;

        LoadSwatMap3DData();
    }

    private void LoadSwatMap3DData()
    {
        // Each file reference ID on the row becomes a FileReference with only its ID set;
        // FileReference_Manager maps it to a local path, and an empty result becomes null so a
        // binding sees no image.
        String localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = this.Map3D.FileReferenceID1 });
        this.Zone1ImagePath = (localFilePath == "") ? null : localFilePath;

        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.FileReferenceID2 });
        this.Zone2ImagePath = (localFilePath == "") ? null : localFilePath;

        // Zone 2 has one legend image, read from LegendFileReferenceID2.
        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.LegendFileReferenceID2 });
        this.Zone2LegendImagePath = (localFilePath == "") ? null : localFilePath;

        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.FileReferenceID3 });
        this.Zone3ImagePath = (localFilePath == "") ? null : localFilePath;

        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.FileReferenceID4 });
        this.Zone4ImagePath = (localFilePath == "") ? null : localFilePath;

        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.LegendFileReferenceID4 });
        this.Zone4LegendImagePath = (localFilePath == "") ? null : localFilePath;

        // Zone 4 has a second legend image, read from LegendFileReferenceIDb4.
        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.LegendFileReferenceIDb4 });
        this.Zone4LegendbImagePath = (localFilePath == "") ? null : localFilePath;

        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.FileReferenceID5 });
        this.Zone5ImagePath = (localFilePath == "") ? null : localFilePath;

        localFilePath = FileReference_Manager.GetLocalFilePath(new CropRecordsClientDB.FileReference(this.dbinfo) { FileReferenceID = Map3D.FileReferenceID6 });
        this.Zone6ImagePath = (localFilePath == "") ? null : localFilePath;

        this.Notes = Map3D.Notes;
    }

    //***********************************************************

    internal bool Delete()
    {
        // Blocks on a Yes/No message box; only Yes deletes the row and returns true, which
        // DeleteAction in the main view uses to clear its selection.
        MessageBoxResult result = MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo);
        if (result == MessageBoxResult.Yes)

        {
            this.Map3D.Delete();
            return true;
        }
        else
            return false;
    }

}
