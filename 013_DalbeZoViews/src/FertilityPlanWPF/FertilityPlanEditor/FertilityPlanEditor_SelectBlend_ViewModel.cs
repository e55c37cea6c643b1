/*
 * Represents one selectable entry in a blend or fertilizer picker, built from a blend, a
 * fertilizer, a blend fertilizer or a saved FertilityPlanBlend. Each Set method overwrites the
 * name, period, sort order and blend-or-fertilizer flag. Only SetFertilityPlanBlend records a plan
 * blend ID, which Reload later uses to decide what to reload. Entries sort by sort order, then
 * blends before fertilizers, then name, then application period descending.
 */
using CropRecordsClientDB;
using System;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    public class FertilityPlanEditor_SelectBlend_ViewModel : ViewModelBase, IComparable<FertilityPlanEditor_SelectBlend_ViewModel>
    {
        private Blend _blend;
        private Fertilizer _fertilizer;
        private FertilityPlanBlend _fertilityPlanBlend;
        /// <summary>
        /// Guid.Empty marks an entry that was not set from a plan blend. Reload then takes the
        /// blend or fertilizer path instead.
        /// </summary>
        private Guid _fertilityPlanBlendId = Guid.Empty;
        private long _sortOrder;

        private string _blendName = "";
        private string _applicationPeriod = "";
        private bool _isSelected;
        /// <summary>
        /// Defaults to true, so an entry that has not been set sorts as a blend.
        /// </summary>
        private bool _isBlend = true;

        public Blend Blend
        {
            get { return _blend; }
        }

        public Fertilizer Fertilizer
        {
            get { return _fertilizer; }
        }

        public FertilityPlanBlend FertilityPlanBlend
        {
            get { return _fertilityPlanBlend; }
        }

        public Guid FertilityPlanBlendID
        {
            get { return _fertilityPlanBlendId; }
        }

        public Guid BlendID
        {
            get
            {
                if (_blend is null)
                {
                    return Guid.Empty; 
                }
                return _blend.BlendID;
            }
        }

        public Guid FertilizerID
        {
            get
            {
                if (_fertilizer is null)
                {
                    return Guid.Empty;
                }
                return _fertilizer.FertilizerID;
            }
        }

        public long SortOrder { get {  return _sortOrder; } }

        public string BlendName
        {
            get => _blendName;
            set
            {
                _blendName = value;
                RaisePropertyChanged("BlendName");
            }
        }

        public string ApplicationPeriod
        {
            get => _applicationPeriod; set
            {
                _applicationPeriod = value;
                RaisePropertyChanged("ApplicationPeriod");
            }
        }
        public bool IsSelected
        {
            get => _isSelected; set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public bool IsBlend
        {
            get => _isBlend; set
            {
                _isBlend = value;
                OnPropertyChanged("IsBlend");
            }
        }

        public FertilityPlanEditor_SelectBlend_ViewModel()
        {
        }

        /// <summary>
        /// Sets the period through the backing field, so no ApplicationPeriod notification is
        /// raised, unlike BlendName. Any _fertilizer from an earlier call is left in place.
        /// </summary>
        public void SetBlend(CropRecordsApp app, Blend blend)
        {
            App = app;
            this._blend = blend;
            BlendName = blend.Description;
            _fertilityPlanBlend = null;
            _sortOrder = 0;
            _isBlend = true;
            _fertilityPlanBlendId = Guid.Empty;
            _applicationPeriod = blend.ApplicationPeriod;
        }

        public void SetFertilizer(CropRecordsApp app, Fertilizer fertilizer, String applicationPeriod)
        {
            App = app;
            this._fertilizer = fertilizer;
            BlendName = fertilizer.FertilizerName;
            _fertilityPlanBlend = null;
            _sortOrder = 0;
            _isBlend = false;
            _fertilityPlanBlendId = Guid.Empty;
            _applicationPeriod = applicationPeriod;
        }

        /// <summary>
        /// Only the name and period come from the blend fertilizer. The stored blend and fertilizer
        /// objects are untouched, so BlendID and FertilizerID keep whatever values they already
        /// had.
        /// </summary>
        public void SetBlendFertilizer(CropRecordsApp app, BlendFertilizer blendFertilizer, String applicationPeriod)
        {
            App = app;
            BlendName = blendFertilizer.FertilizerName;
            _fertilityPlanBlend = null;
            _sortOrder = 0;
            _isBlend = false;
            _fertilityPlanBlendId = Guid.Empty;
            _applicationPeriod = applicationPeriod;
        }

        /// <summary>
        /// Applies the blend branch, then the fertilizer branch. When both IDs are set, the
        /// fertilizer's name, its period and IsBlend false end up in effect. The first branch takes
        /// the period from the blend itself; the second takes it from the plan record. The last
        /// block stores the ID and record even when neither ID is set.
        /// </summary>
        public void SetFertilityPlanBlend(CropRecordsApp app, FertilityPlanBlend fertilityPlanBlend)
        {
            App = app;
            if (fertilityPlanBlend.BlendID != Guid.Empty)
            {
                _blend = fertilityPlanBlend.Blend;
                BlendName = _blend.Description;
                _fertilityPlanBlend = fertilityPlanBlend;
                _fertilityPlanBlendId = fertilityPlanBlend.FertilityPlanBlendID;
                _sortOrder = fertilityPlanBlend.SortOrder;
                _isBlend = true;
                _applicationPeriod = _blend.ApplicationPeriod;
            }
            if (fertilityPlanBlend.FertilizerID != Guid.Empty)
            {
                _fertilizer = fertilityPlanBlend.Fertilizer;
                BlendName = _fertilizer.FertilizerName;
                _fertilityPlanBlend = fertilityPlanBlend;
                _fertilityPlanBlendId = fertilityPlanBlend.FertilityPlanBlendID;
                _sortOrder = fertilityPlanBlend.SortOrder;
                _isBlend = false;
                _applicationPeriod = fertilityPlanBlend.ApplicationPeriod;
            }
            if (fertilityPlanBlend is not null)
            {
                _fertilityPlanBlendId = fertilityPlanBlend.FertilityPlanBlendID;
                _fertilityPlanBlend = fertilityPlanBlend;
            }
        }

        /// <summary>
        /// Chooses by how the entry was set. A plan blend ID reloads that record; otherwise a
        /// stored blend, then a stored fertilizer, is reloaded and the matching Set method runs
        /// again. With none of these stored, nothing happens.
        /// </summary>
        public void Reload()
        {
            if (FertilityPlanBlendID != Guid.Empty)
            {
                if (_fertilityPlanBlend is not null)
                {
                    _fertilityPlanBlend.Reload();
                    SetFertilityPlanBlend(App, _fertilityPlanBlend);
                }
            }
            else if (_blend is not null)
            {
                _blend.Reload();
                SetBlend(App, _blend);
            }
            else if (_fertilizer is not null)
            {
                _fertilizer.Reload();
                // Passes the current period back in, so it survives the reset.
                SetFertilizer(App, _fertilizer, _applicationPeriod);
            }
        }

        /// <summary>
        /// Ordering is ascending SortOrder, then IsBlend reversed so blends come first, then a
        /// culture-sensitive BlendName comparison, then ApplicationPeriod reversed. For two entries
        /// at sort order 0, a blend (true) against a fertilizer (false) gives false.CompareTo(true)
        /// = -1, so the blend comes first.
        /// </summary>
        public int CompareTo(FertilityPlanEditor_SelectBlend_ViewModel row2)
        {
            var compare = this.SortOrder.CompareTo(row2.SortOrder);
            if (compare != 0)
            {
                return compare;
            }
            else
            {
                compare = (row2.IsBlend).CompareTo(this.IsBlend);
                if (compare != 0)
                {
                    return compare;
                }
                compare = this.BlendName.CompareTo(row2.BlendName);
                if (compare == 0)
                {
                    compare = row2.ApplicationPeriod.CompareTo(this.ApplicationPeriod);
                }
                return compare;
            }
        }
    }
}
