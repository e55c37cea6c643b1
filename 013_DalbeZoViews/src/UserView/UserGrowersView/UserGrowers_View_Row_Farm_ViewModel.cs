/*
 * Backs one farm row nested inside a grower row on the growers screen. SetFarm copies the farm's
 * ID, name and sync folder name into fields for binding and saves nothing. The two editable
 * setters reload the farm from storage and compare against it. They save through the injected farm
 * repository only when the stored value differs. CompareTo orders rows by farm name so the parent
 * grower row can sort its farm list.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsWPF;


namespace DalbeZo.Views.UserView.UserGrowersView;

[SRDITransient]
public class UserGrowers_View_Row_Farm_ViewModel : ViewModelBase, IComparable<UserGrowers_View_Row_Farm_ViewModel>
{
    private readonly IFarmRepository _farmRepository;
    private Farm_Desktop farm;

    private string farmName;
    private string fileSyncDirectoryName;

    private ClientDeviceUser _clientDeviceUser;

    /// <summary>
    /// Reports the farm's ID; it stays Guid.Empty until SetFarm runs.
    /// </summary>
    public override Guid ID => farmID;

    private Guid farmID = Guid.Empty;

    public UserGrowers_View_Row_Farm_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser,  IFarmRepository farmRepository)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        _farmRepository = farmRepository;
    }

    public void SetFarm(Farm_Desktop farm)
    {
        farmID = farm.FarmID;
        this.farm = farm;
        farmName = farm.FarmName;
        fileSyncDirectoryName = farm.FileSyncDirectoryName;
        OnPropertyChanged("FarmName");
        OnPropertyChanged("FileSyncDirectoryName");
    }

    public override void Refresh()
    {
        if (farm != null) farm.Reload();
        SetFarm(farm);
    }

    public string FarmName
    {
        get { return farmName; }
        set
        {
            farmName = value;
            OnPropertyChanged("FarmName");

            // Reloading before the comparison means the comparison uses the stored name, and a
            // save happens only on a real change. The save goes through the repository rather than
            // a Save call on the entity.
            farm.Reload();
            if (farm.FarmName != farmName)
            {
                farm.FarmName = farmName;
                _farmRepository.Save(farm);
            }
        }
    }


    public string FileSyncDirectoryName
    {
        get { return fileSyncDirectoryName; }
        set
        {
            // The sanitized value is what gets stored and shown, so the bound text can differ from
            // what was typed.
            fileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
            OnPropertyChanged("FileSyncDirectoryName");

            farm.Reload();
            // A sanitized name equal to the literal "Obrifen Related" is kept in the field and
            // shown, but it is never written to the farm record.
            if (fileSyncDirectoryName != "Obrifen Related" && farm.FileSyncDirectoryName != fileSyncDirectoryName)
            {
                farm.FileSyncDirectoryName = fileSyncDirectoryName;
                _farmRepository.Save(farm);
            }
        }
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    /// <summary>
    /// Uses culture-sensitive string comparison of the farm names; BindingListHelper.Sort in the
    /// grower row relies on this ordering.
    /// </summary>
    public int CompareTo(UserGrowers_View_Row_Farm_ViewModel? other)
    {
        return farmName.CompareTo(other.FarmName);
    }
}
