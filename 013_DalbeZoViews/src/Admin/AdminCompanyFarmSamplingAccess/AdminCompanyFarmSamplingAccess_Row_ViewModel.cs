/*
 * Builds one row per owning company for the sampling-access screen: the company's farms, each with
 * a checkbox state, plus a whole-farm flag derived from the access records the row is given. The
 * constructor stores the farms, and SetApp supplies the records and the sampling company ID and
 * then builds the status list. SaveCompanySampleAccess later turns the checkbox and whole-farm
 * choices into the records that must be sent. Existing records are changed in place, and new
 * records are created only for farms that have none.
 */
using NodaTime;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models;
using System;
using CropRecordsWPF;
using CropRecordsPCL;

namespace DalbeZo.Views.Admin.AdminCompanyFarmSamplingAccess
{
    [SRDITransient]
    public class AdminCompanyFarmSamplingAccess_Row_ViewModel : ViewModelBase
    {
        private ObservableCollection<FarmWithStatus> _farmStatusList = new ObservableCollection<FarmWithStatus>();
        private List<CompanyFarmSamplingAccessDto> _companyFarmSamplingAccess = new List<CompanyFarmSamplingAccessDto>();
        private Guid SamplingCompanyId { get; set; } = Guid.Empty;

        // public observables
        public ObservableCollection<FarmWithStatus> FarmStatusList
        {
            get => _farmStatusList;
            set
            {
                _farmStatusList = value;
                RaisePropertyChanged("FarmStatusList");
            }
        }
        public ObservableCollection<FarmDto> Farms { get; set; } = new ObservableCollection<FarmDto>();

        private bool _wholeFarmAccess;
        public bool WholeFarmAccess
        {
            get => _wholeFarmAccess;
            set
            {
                _wholeFarmAccess = value;
                RaisePropertyChanged("WholeFarmAccess");
            }
        }

        private string _companyName;
        public string CompanyName
        {
            get => _companyName;
            set
            {
                _companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        public AdminCompanyFarmSamplingAccess_Row_ViewModel(CropRecordsApp app, string ownerCompanyName, List<FarmDto> farms)
        {
            App = app;
            CompanyName = ownerCompanyName;
            Farms = new ObservableCollection<FarmDto>(farms);
        }

        public void SetApp(
            List<CompanyFarmSamplingAccessDto> samplingAccessList, 
            Guid samplingCompanyId)
        {
            _companyFarmSamplingAccess = samplingAccessList;
            SamplingCompanyId = samplingCompanyId;
            // This must follow the two assignments above, because the status list is computed from
            // them.
            SetFarmStatusList();

            RaisePropertyChanged("CompanyName");
            RaisePropertyChanged("Farms");
        }

        private void SetFarmStatusList()
        {
            var farmList = Farms.Select(farm =>
            {
                // A farm is checked when a record with the same FarmID exists and is active; a
                // farm without a record is unchecked.
                var farmAccess = _companyFarmSamplingAccess.FirstOrDefault(x => x.FarmID == farm.FarmID);
                var isAccessActive = farmAccess != null && farmAccess.Active;
                return new FarmWithStatus(farm, isAccessActive);
            }).ToList();

            var activeSamplingCount = _companyFarmSamplingAccess.Count(x => x.Active && x.SamplingCompanyID == SamplingCompanyId);
            // Example: with three farms and three active records for this sampling company,
            // whole-farm access is on, and with two it is off. The count-above-zero test keeps a
            // company with no farms from showing whole-farm access.
            WholeFarmAccess = (activeSamplingCount == Farms.Count) && (activeSamplingCount > 0);

            FarmStatusList = new ObservableCollection<FarmWithStatus>(farmList);
        }

        public List<CompanyFarmSamplingAccessDto> SaveCompanySampleAccess()
        {
            var saveList = new List<CompanyFarmSamplingAccessDto>();
            // Before SetApp the status list is empty, so this loop adds nothing and an empty list
            // is returned.
            foreach (var farmStatus in FarmStatusList)
            {
                var farmAccess = _companyFarmSamplingAccess.FirstOrDefault(x => x.FarmID == farmStatus.Farm.FarmID);
                // Whole-farm access forces every existing record active. Otherwise an existing
                // record follows its checkbox, and a farm with no record gets a new active record
                // only if it is checked or whole-farm access is on. An unchecked farm without a
                // record produces nothing.
                if (_wholeFarmAccess && farmAccess != null)
                {
                    UpdateExistingSamplingAccess(farmAccess, isActive: true , saveList);
                } 
                else if (farmAccess != null)
                {
                    UpdateExistingSamplingAccess(farmAccess, farmStatus.IsChecked, saveList);
                }
                else if (farmStatus.IsChecked || _wholeFarmAccess)
                {
                    var newCompanyFarmSamplingAccess = new CompanyFarmSamplingAccessDto
                    {
                        SamplingCompanyID = SamplingCompanyId,
                        OwnedByCompanyID = farmStatus.Farm.OwnedByCompanyID,
                        FarmID = farmStatus.Farm.FarmID,
                        Active = true
                    };
                    saveList.Add(newCompanyFarmSamplingAccess);
                }
            }
            return saveList;
        }

        private void UpdateExistingSamplingAccess(
            CompanyFarmSamplingAccessDto dto, 
            bool isActive, 
            List<CompanyFarmSamplingAccessDto> saveList)
        {
            // Unchanged records are left out, so the save list holds only real changes and new
            // records.
            if (dto.Active == isActive) // no change
            {
                return;
            }

            dto.Active = isActive;
            dto.UpdatedAt = SystemClock.Instance.GetCurrentInstant();
            saveList.Add(dto);
        }
    }

    /// <summary>
    /// Pairs a farm with its checkbox state. IsChecked is settable after construction and is read
    /// by SaveCompanySampleAccess; this class raises no change notifications.
    /// </summary>
    public class FarmWithStatus
    {
        public FarmWithStatus(FarmDto farm, bool isChecked)
        {
            Farm = farm;
            IsChecked = isChecked;
        }
        public FarmDto Farm { get; set; }
        public bool IsChecked { get; set; }
    }
}
