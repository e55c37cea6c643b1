/*
 * Backs one grower row on the growers screen and owns the farm rows beneath it. SetGrower copies
 * the company's name and two sync folder names into fields. It then rebuilds the farm list from
 * the farms the company owns, resolving one farm row from the container for each farm, and sorts
 * the list by farm name. The editable setters reload the company, compare, and call its Save only
 * when the stored value differs. Refresh reloads the company and repeats SetGrower.
 */
using System;
using System.ComponentModel;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsWPF;
using Microsoft.Extensions.DependencyInjection;
using CropRecordsWPF.Helper;

namespace DalbeZo.Views.UserView.UserGrowersView;

[SRDITransient]
public class UserGrowers_View_Row_ViewModel : ViewModelBase
{
    private readonly IServiceProvider serviceProvider;
    /// <summary>
    /// The provider is kept so a fresh farm row can be resolved for every farm each time SetGrower
    /// runs.
    /// </summary>
    public UserGrowers_View_Row_ViewModel(IServiceProvider serviceProvider)
    {
        this.serviceProvider = serviceProvider;
        companyID = Guid.Empty;
        Farms = new BindingList<UserGrowers_View_Row_Farm_ViewModel>();
    }
    
    /// <summary>
    /// Guid.Empty until SetGrower sets it from the company.
    /// </summary>
    public override Guid ID => companyID;

    public BindingList<UserGrowers_View_Row_Farm_ViewModel> Farms{ get; set; }

    private Company grower;
    private Guid companyID;

    private string growerName;
    private string fileSyncDirectoryName;
    private string fileSyncRootDirectoryName;

    private ClientDeviceUser _clientDeviceUser;

    /// <summary>
    /// Must run before the setters are used, because they reload and save the grower without
    /// checking it first.
    /// </summary>
    public void SetGrower(CropRecordsApp app, Company grower, ClientDeviceUser clientDeviceUser)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;
        companyID = grower.CompanyID;
        this.grower = grower;

        growerName = grower.CompanyName;
       fileSyncDirectoryName = grower.FileSyncDirectoryName;
       fileSyncRootDirectoryName = grower.FileSyncRootDirectoryName;

        OnPropertyChanged("GrowerName");
        OnPropertyChanged("FileSyncDirectoryName");
        OnPropertyChanged("FileSyncRootDirectoryName");

        // Clearing first lets Refresh call SetGrower again without duplicating farm rows.
        ViewModelBase_Manager.ClearBindingList(Farms);
        foreach (Farm_Desktop farm in Company_Manager.FarmsOwnedByCompany(company: grower))
        {
            UserGrowers_View_Row_Farm_ViewModel vm = serviceProvider.GetRequiredService<UserGrowers_View_Row_Farm_ViewModel>();
            vm.SetFarm(farm);
            Farms.Add(vm);
        }
        // Uses the farm rows' CompareTo, so the rows end up ordered by farm name.
        BindingListHelper.Sort(Farms);
    }

      /// <summary>
      /// Reloads the company so values saved elsewhere appear, then rebuilds the whole row,
      /// including every farm row.
      /// </summary>
      public override void Refresh()
        {
            if (grower != null) grower.Reload();
            SetGrower(App, grower: grower, _clientDeviceUser);
  
        }

      public string GrowerName
      {
          get { return growerName; }
          set 
          { 
              growerName = value;
              OnPropertyChanged("GrowerName");

              // Reloading before the comparison means a save happens only when the stored name
              // really differs.
              grower.Reload();
              if (grower.CompanyName != growerName)
              {
                  grower.CompanyName = growerName;
                  grower.Save();
              }
          }
      }


      public string FileSyncDirectoryName
      {
          get { return fileSyncDirectoryName; }
          set
          {
              // Sanitized the same way as the root folder name below. Unlike in the farm row, no
              // folder name is held back from saving.
              fileSyncDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
              OnPropertyChanged("FileSyncDirectoryName");

              grower.Reload();
              if (grower.FileSyncDirectoryName != fileSyncDirectoryName)
              {
                  grower.FileSyncDirectoryName = fileSyncDirectoryName;
                  grower.Save();
              }
          }
      }
      
      public string FileSyncRootDirectoryName
      {
          get { return fileSyncRootDirectoryName; }
          set
          {
              fileSyncRootDirectoryName = FilePaths_Helper.RemoveInvalidCharactersFromFileSyncDirectoryName(value);
              OnPropertyChanged("FileSyncRootDirectoryName");

              grower.Reload();
              if (grower.FileSyncRootDirectoryName != fileSyncRootDirectoryName)
              {
                  grower.FileSyncRootDirectoryName = fileSyncRootDirectoryName;
                  grower.Save();
              }
          }
      }

      /// <summary>
      /// Clears the farm rows before the base disposal runs.
      /// </summary>
      public override void Dispose()
      {
        ViewModelBase_Manager.ClearBindingList(Farms);
        base.Dispose();
      }
}
