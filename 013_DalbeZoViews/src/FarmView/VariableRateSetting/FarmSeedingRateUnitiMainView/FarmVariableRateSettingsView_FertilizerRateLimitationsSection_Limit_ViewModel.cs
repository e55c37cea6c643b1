/*
 * Backs one fertilizer rate limit row: it wraps a single FarmFertilizerRateLimit record, shows its
 * product, aggressiveness and soil moisture rating, and writes each user change straight back with
 * Save. LoadFertilizerRateLimitations must run before anything else, since the setters and the
 * choose command all use the record it stores. It also fills the product choices from the farm's
 * blends and the common fertilizers. It then lists the farm's air seeders with their drill row
 * spacing and the tank placements of the chosen product. Deleting only removes the stored record;
 * the row leaves the list when the parent handles the matching Destroy notice.
 */
using CropRecordsClientDB;
using CropRecordsWPF;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Threading.Tasks;
using System;

namespace DalbeZo.Views.FarmView.VariableRateSetting.FarmSeedingRateUnitiMainView
{
    public class FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel : ViewModelBase
    {
        private Farm_Desktop farm;
        private DBInfo dbinfo;
        /// <summary>
        /// The record this row edits; it is null until LoadFertilizerRateLimitations runs, and the
        /// setters and choose command need it set.
        /// </summary>
        private FarmFertilizerRateLimit fertilizerratelimit;
        private string fertilizerBlend;
        private RelayCommand<ViewModelBaseWPF> chooseFertilizerBlendCommand;
        private string aggressiveness;
        private string soilMoistureRating;

        public BindingList<FertilizerBlendViewModel> ProductLists { get; set; }
        public BindingList<LoadSeedingEquipmentInfoViewModel> SeedingEquipmentList { get; set; }
        public BindingList<LoadSeedingEqRowSpacingViewModel> SeedingEquipmentRowSpacingList { get; set; }
        public BindingList<LoadSeedingEqFertPlacementListViewModel> SeedingEquipmentFertPlacementList { get; set; }

        /// <summary>
        /// Copied from the record on load; the section matches removal notices against it. It stays
        /// Guid.Empty until loaded.
        /// </summary>
        public Guid FarmFertilizerRateLimitID = Guid.Empty;

        public FarmVariableRateSettingsView_FertilizerRateLimitationsSection_Limit_ViewModel()
        {
            ProductLists = new BindingList<FertilizerBlendViewModel>();
            SeedingEquipmentList = new BindingList<LoadSeedingEquipmentInfoViewModel>();
            SeedingEquipmentRowSpacingList = new BindingList<LoadSeedingEqRowSpacingViewModel>();
            SeedingEquipmentFertPlacementList = new BindingList<LoadSeedingEqFertPlacementListViewModel>();
        }
        public string FertilizerBlend
        {
            get { return fertilizerBlend; }
            set
            {
                fertilizerBlend = value;
                OnPropertyChanged("FertilizerBlend");
            }
        }

        public RelayCommand<ViewModelBaseWPF> ChooseFertilizerBlendCommand
        {
            get
            {
                return chooseFertilizerBlendCommand ?? (chooseFertilizerBlendCommand = new RelayCommand<ViewModelBaseWPF>(ChooseFertilizerBlendAction));
            }
        }
        /// <summary>
        /// Takes the product row the user picked; anything that is not a FertilizerBlendViewModel,
        /// including null, is ignored.
        /// </summary>
        private async Task ChooseFertilizerBlendAction(ViewModelBaseWPF selectedRowViewModel)
        {
            if (selectedRowViewModel != null && selectedRowViewModel is FertilizerBlendViewModel)
            {
                FertilizerBlendViewModel chosenProduct = (FertilizerBlendViewModel)selectedRowViewModel;
                string Product = chosenProduct.FertilizerBlend;
                // The ID for the side that is not set stays Guid.Empty. A blend choice gives a
                // BlendID and an empty FertilizerID, and a fertilizer choice the reverse, so
                // picking a blend after a fertilizer clears the stored FertilizerID.
                Guid FertilizerID = Guid.Empty;
                Guid BlendID = Guid.Empty;

                if (chosenProduct.fertilizer != null)
                {
                    FertilizerID = chosenProduct.fertilizer.FertilizerID;
                }
                if (chosenProduct.blend != null)
                {
                    BlendID = chosenProduct.blend.BlendID;
                }

                // Saves only if the name or either ID differs, so picking the current product
                // again writes nothing.
                if (fertilizerratelimit.Product != Product || fertilizerratelimit.FertilizerID != FertilizerID || fertilizerratelimit.BlendID != BlendID)
                {
                    fertilizerratelimit.Product = Product;
                    fertilizerratelimit.BlendID = BlendID;
                    fertilizerratelimit.FertilizerID = FertilizerID;
                    fertilizerratelimit.Save();
                    // The displayed name is updated only after the save.
                    FertilizerBlend = Product;
                }
            }
        }
        public string Aggressiveness
        {
            get { return aggressiveness; }
            set
            {
                aggressiveness = value;
                OnPropertyChanged("Aggressiveness");
                // Compared after storing the new value. During LoadFertilizerRateLimitations the
                // value comes from the record itself, so the strings are equal and nothing is
                // saved.
                if (fertilizerratelimit.Aggressiveness != Aggressiveness)
                {
                    fertilizerratelimit.Aggressiveness = Aggressiveness;
                    fertilizerratelimit.Save();
                }
            }
        }

        public string SoilMoistureRating
        {
            get { return soilMoistureRating; }
            set
            {
                soilMoistureRating = value;
                OnPropertyChanged("SoilMoistureRating");
                // Same save-on-change rule as Aggressiveness.
                if (fertilizerratelimit.SoilMoistureRating != SoilMoistureRating)
                {
                    fertilizerratelimit.SoilMoistureRating = SoilMoistureRating;
                    fertilizerratelimit.Save();
                }
            }
        }
        /// <summary>
        /// Order matters. The record is stored before the setters run, because they compare against
        /// it. LoadProductList stores the farm field before LoadSeedingEquipmentDataList reads it.
        /// FertilizerBlend is set before the placement lookup, which matches tank products against
        /// it.
        /// </summary>
        public void LoadFertilizerRateLimitations(FarmFertilizerRateLimit fertilizerratelimit, Farm_Desktop farm, DBInfo dbinfo)
        {
            FarmFertilizerRateLimitID = fertilizerratelimit.FarmFertilizerRateLimitID;
            this.fertilizerratelimit = fertilizerratelimit;
            FertilizerBlend = fertilizerratelimit.Product;
            Aggressiveness = fertilizerratelimit.Aggressiveness;
            SoilMoistureRating = fertilizerratelimit.SoilMoistureRating;
            LoadProductList(farm, dbinfo);
            LoadSeedingEquipmentDataList();
        }

        /// <summary>
        /// Uses the farm field set by LoadProductList. For each air seeder it adds one name row
        /// plus its row spacing and placement rows. The three lists are flat, so their entries are
        /// not grouped per seeder, and nothing is cleared, so a second call appends again.
        /// </summary>
        public void LoadSeedingEquipmentDataList()
        {
            foreach (Equipment equipment in Farm_Manager.AirSeeders(farm))
            {
                LoadSeedingEquipmentInfoViewModel LoadSeedingEqInfoViewModel = new LoadSeedingEquipmentInfoViewModel();
                LoadSeedingEqInfoViewModel.LoadSeedingEquipmentData(equipment);
                SeedingEquipmentList.Add(LoadSeedingEqInfoViewModel);
                LoadSeedingEquipmentRowSpacingDataList(equipment);
                LoadFertilizerPlacementInfo(equipment);
            }
        }
        public void LoadSeedingEquipmentRowSpacingDataList(Equipment equipment)
        {
            List<AirDrill> adList = Equipment_Manager.AirDrills(equipment);
            // With no air drills one blank row is still added, so the seeder still has a row
            // spacing entry.
            if (adList.Count != 0)
            {
                foreach (AirDrill airdrill in adList)
                {
                    LoadSeedingEqRowSpacingViewModel LoadSeedingEqRwSpacingViewModel = new LoadSeedingEqRowSpacingViewModel();
                    // Each config overwrites all three values, so the row ends with the last
                    // config's opener data; with two configs of widths 10 and 12 it shows 12. With
                    // no configs the row stays blank.
                    foreach (AirDrillConfig airdrillconfig in AirDrill_Manager.AirDrillConfigs(airdrill))
                    {
                        LoadSeedingEqRwSpacingViewModel.LoadSeedingEquipmentRowSpacingData(airdrill, airdrillconfig);
                    }
                    SeedingEquipmentRowSpacingList.Add(LoadSeedingEqRwSpacingViewModel);
                }
            }
            else
            {
                LoadSeedingEqRowSpacingViewModel LoadSeedingEqRwSpacingViewModel = new LoadSeedingEqRowSpacingViewModel();
                SeedingEquipmentRowSpacingList.Add(LoadSeedingEqRwSpacingViewModel);
            }
        }
        public void LoadFertilizerPlacementInfo(Equipment equipment)
        {
            // One placement row per air cart. A tank configuration holding the chosen product
            // overwrites the placement, while one without it leaves the previous value, so the
            // last matching configuration wins.
            foreach (AirCart aircart in Equipment_Manager.AirCarts(equipment))
            {
                LoadSeedingEqFertPlacementListViewModel LoadSeedingEqFertPlmntViewModel = new LoadSeedingEqFertPlacementListViewModel();
                foreach (AirCartTankConfiguration aircarttankconfig in AirCart_Manager.AirCartTankConfigurations(aircart))
                {
                    LoadSeedingEqFertPlmntViewModel.LoadFertPlacementdata(aircarttankconfig,FertilizerBlend);
                }
                SeedingEquipmentFertPlacementList.Add(LoadSeedingEqFertPlmntViewModel);
            }
        }
        /// <summary>
        /// Also stores farm and dbinfo for the rest of the class. Blends are listed before
        /// fertilizers, and each entry keeps the source object that loaded it. The list is not
        /// cleared first.
        /// </summary>
        public void LoadProductList(Farm_Desktop farm, DBInfo dbinfo)
        {
            this.farm = farm;
            this.dbinfo = dbinfo;
            foreach (Blend blend in Farm_Manager.Blends(farm))
            {
                FertilizerBlendViewModel fvBlend_vm = new FertilizerBlendViewModel();
                fvBlend_vm.LoadDataBlend(blend);
                ProductLists.Add(fvBlend_vm);
            }

            foreach (Fertilizer fertilizer in Common.Fertilizers(dbinfo))
            {
                FertilizerBlendViewModel fvBlend_vm = new FertilizerBlendViewModel();
                fvBlend_vm.LoadDataFertilizer(fertilizer);
                ProductLists.Add(fvBlend_vm);
            }
        }
        private ICommand deleteButtonCommand;
        public ICommand DeleteButtonCommand
        {
            get
            {
                if (deleteButtonCommand == null)
                {
                    deleteButtonCommand = new DelegateCommand(DeleteButtonAction);
                }
                return deleteButtonCommand;
            }
        }
        /// <summary>
        /// Deletes the stored record only after a Yes; the row stays until the parent's Destroy
        /// handler removes and disposes it. A No or a missing record does nothing.
        /// </summary>
        private void DeleteButtonAction()
        {
            if (MessageBox.Show("Are you sure you want to delete!!!", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (fertilizerratelimit != null)
                {
                    fertilizerratelimit.Delete();
                }
            }
            else
            {
                return;
            }
        }
    }
}
