/*
 * Backs one row for a price list that a farm has permission to use. The row shows the list's
 * description, owner and status, and lets the user enable or disable the farm's permission, which
 * is saved at once. SetPriceListPermission must be called before the view reads RegularPriceList,
 * DefaultPriceList or InactivePriceList, because those read the stored list and permission
 * directly. The three flags combine the list's DefaultPriceList and Active values with the
 * permission's Active value, and at most one of them is true at a time.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Windows.Input;

namespace DalbeZo.Views.Pricing.FarmFertilizerPrices
{
    [SRDITransient]
    public partial class FarmFertilizerPrices_PriceList_ViewModel : ViewModelBase
    {
        private readonly PriceListEditor_TabNavigator _priceListEditorTabNavigator;

        private PriceList _priceList;
        private PriceListPermission _priceListPermission;
        private ClientDeviceUser _clientDeviceUser;

        string _priceListDescription = "";
        string _scope = "";
        bool priceListEnabled;
        string _priceListStatus = "";
        public FarmFertilizerPrices_PriceList_ViewModel(PriceListEditor_TabNavigator priceListEditorTabNavigator)
        {
            this._priceListEditorTabNavigator = priceListEditorTabNavigator;
        }
        public override Type WPFViewType()
        {
            return typeof(FarmFertilizerPrices_PriceList_View);
        }
        public string PriceListDescription
        {
            get => _priceListDescription;
            set
            {
                _priceListDescription = value;
                RaisePropertyChanged(nameof(PriceListDescription));
            }
        }

        public string Scope
        {
            get => _scope;
            set
            {
                _scope = value;
                RaisePropertyChanged(nameof(Scope));
            }
        }

        /// <summary>
        /// Setting this writes the new value to the permission record through Reload, Active and
        /// Save. It then re-raises the three derived flags, because they depend on the permission's
        /// Active value. The price list's own Active value is not changed.
        /// </summary>
        public bool PriceListEnabled
        {
            get => priceListEnabled;
            set
            {
                priceListEnabled = value;
                RaisePropertyChanged(nameof(PriceListEnabled));

                if (_priceListPermission != null)
                {
                    _priceListPermission.Reload();
                    _priceListPermission.Active = priceListEnabled;
                    _priceListPermission.Save();
                }

                RaisePropertyChanged(nameof(RegularPriceList));
                RaisePropertyChanged(nameof(InactivePriceList));
                RaisePropertyChanged(nameof(DefaultPriceList));
            }
        }

        public string PriceListStatus
        {
            get => _priceListStatus;
            set
            {
                _priceListStatus = value;
                RaisePropertyChanged(nameof(PriceListStatus));
            }
        }

        /// <summary>
        /// True for an active, non-default list that the farm is permitted to use. For example, a
        /// list that is active and not default, with an active permission, gives true; turning the
        /// permission off makes all three flags false.
        /// </summary>
        public bool RegularPriceList
        {
            get => !_priceList.DefaultPriceList && _priceList.Active && _priceListPermission.Active;
        }

        /// <summary>
        /// The DefaultPriceList check is the only difference from RegularPriceList, so the two
        /// flags are never true together.
        /// </summary>
        public bool DefaultPriceList
        {
            get => _priceList.DefaultPriceList && _priceList.Active && _priceListPermission.Active;
        }

        /// <summary>
        /// True when the farm's permission is on but the list itself is inactive. The other two
        /// flags are then false, because both need an active list.
        /// </summary>
        public bool InactivePriceList
        {
            get => _priceListPermission.Active && !_priceList.Active;
        }

        public ICommand ViewPriceListCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    _priceListEditorTabNavigator.DisplayPriceListEditor(TabbedView, _priceList);
                });
            }
        }

        public ICommand ToggleEnableDisableCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // This goes through the property setter, so each toggle is persisted and the
                    // derived flags refresh.
                    PriceListEnabled = !PriceListEnabled;
                });
            }
        }

        public void SetPriceListPermission(CropRecordsApp app, ClientDeviceUser clientDeviceUser, PriceListPermission priceListPermission)
        {
            App = app;
            this._clientDeviceUser = clientDeviceUser;
            this._priceListPermission = priceListPermission;
            _priceList = priceListPermission.PriceList;

            PriceListDescription = _priceList.Description;
            Scope = _priceList.OwnerName;

            // The backing field is set directly so that loading does not run the setter, which
            // would reload and save the permission. The change notification is raised by hand
            // instead.
            this.priceListEnabled = priceListPermission.Active;
            RaisePropertyChanged(nameof(PriceListEnabled));

            // The status reflects the price list's own Active flag, not the farm's permission.
            PriceListStatus = _priceList.Active ? "Active" : "In-Active";

            RaisePropertyChanged(nameof(RegularPriceList));
            RaisePropertyChanged(nameof(DefaultPriceList));
            RaisePropertyChanged(nameof(InactivePriceList));
        }
    }

}
