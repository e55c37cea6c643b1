/*
 * Builds a sorted list of view models, one per lorbeBex record of a client device user.
 * GetLorbeBexes fetches the records through ClientDeviceUserManager, loads each into a view model,
 * then sorts the list with CompareTo. The sort goes by the number parsed from each name, and Load
 * has to set the name before that number is worked out.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalbeZo.Views.Mapping {
    public class MappingLogistics_View_Shared {
        public static async Task<List<MappingLogistics_View_LorbeBex_ViewModel>> GetLorbeBexes(DalbeZo.Views.CropRecordsApp App,
                CropRecordsClientDB.ClientDeviceUser clientDeviceUser) {
            List<MappingLogistics_View_LorbeBex_ViewModel> lorbeBexViewModels = new List<MappingLogistics_View_LorbeBex_ViewModel>();
            List<CropRecordsPCL.Models.ILorbeBex> lorbeBexes = await CropRecordsClientDB.ClientDeviceUserManager.LorbeBexes(clientDeviceUser);
            foreach (CropRecordsPCL.Models.ILorbeBex lorbeBex in lorbeBexes) {
                MappingLogistics_View_LorbeBex_ViewModel LorbeBexViewModel = new MappingLogistics_View_LorbeBex_ViewModel();
                LorbeBexViewModel.Load(App, lorbeBex);
                lorbeBexViewModels.Add(LorbeBexViewModel);
            }
            // The sort goes by LorbeBexNumber, so names "LorbeBex10", "LorbeBex2" and "Pump" give
            // 10, 2 and -1 and come out as Pump, LorbeBex2, LorbeBex10, in numeric rather than
            // text order.
            lorbeBexViewModels.Sort();
            return lorbeBexViewModels;
        }
    }

    public class MappingLogistics_View_LorbeBex_ViewModel : ViewModelBase, IComparable<MappingLogistics_View_LorbeBex_ViewModel> {
        private string _lorbeBexName;
        public string LorbeBexName {
            get {
                return _lorbeBexName;
            }
            set {
                // Setting the name here does not recompute LorbeBexNumber; only Load does that.
                _lorbeBexName = value;
                RaisePropertyChanged(nameof(LorbeBexName));
            }
        }
        /// <summary>
        /// Stays -1 until Load runs or when the name does not parse. It has no setter, so only
        /// RefreshLorbeBexNumber changes it.
        /// </summary>
        private int _lorbeBexNumber = -1;
        public int LorbeBexNumber {
            get {
                return _lorbeBexNumber;
            }
        }
        private void RefreshLorbeBexNumber() {
            int inumber;
            // Both casings of each prefix are stripped before parsing, so "LorbeBex12" and
            // "Swatunit12" both give 12. A name with any other text left over gives -1.
            if (int.TryParse(_lorbeBexName.Replace("Lorbebex", "").Replace("LorbeBex", "").Replace("Swatunit", "").Replace("SwatUnit", "").ToString(), out inumber)) {
                _lorbeBexNumber = inumber;
            }
            else {
                _lorbeBexNumber = -1;
            }
            RaisePropertyChanged(nameof(LorbeBexNumber));
        }

        public void Load(DalbeZo.Views.CropRecordsApp app, CropRecordsPCL.Models.ILorbeBex lorbeBex) {
            App = app;
            LorbeBexName = lorbeBex.LorbeBexName;
            // This must run after LorbeBexName is set, because the number is parsed from that name.
            RefreshLorbeBexNumber();
        }

        public int CompareTo(MappingLogistics_View_LorbeBex_ViewModel? other) {
            // Only the parsed numbers are compared, so two names that give the same number count
            // as equal.
            return _lorbeBexNumber.CompareTo(other.LorbeBexNumber);
        }
    }
}
