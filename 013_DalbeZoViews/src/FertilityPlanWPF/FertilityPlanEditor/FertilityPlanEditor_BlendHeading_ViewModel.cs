/*
 * Supplies a fertility plan column heading: two description lines and an application period, taken
 * from a FertilityPlanBlend that refers to either a blend or a fertilizer. SetFertilityPlanBlend
 * fills the heading and keeps the record, so Refresh can reload it and fill the heading again. The
 * area unit given at construction only affects a fertilizer's second line.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using System;

namespace DalbeZo.Views.FertilityPlanWPF.FertilityPlanEditor
{
    public class FertilityPlanEditor_BlendHeading_ViewModel : ViewModelBase
    {
        private Blend _blend;
        private Fertilizer _fertilizer;
        private string _areaUnit;

        /// <summary>
        /// Guid.Empty until a blend-based record has been set. FertilizerID below works the same
        /// way for fertilizer-based records.
        /// </summary>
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

        private string _line1 = "";
        private string _line2 = "";
        private string _applicationPeriod = "";

        public string Line1
        {
            get => _line1;
            set
            {
                _line1 = value;
                OnPropertyChanged("Line1");
            }
        }

        public string Line2
        {
            get => _line2;
            set
            {
                _line2 = value;
                OnPropertyChanged("Line2");
            }
        }

        public string ApplicationPeriod
        {
            get => _applicationPeriod; set
            {
                _applicationPeriod = value;
                OnPropertyChanged("ApplicationPeriod");
            }
        }

        public FertilityPlanEditor_BlendHeading_ViewModel(String areaUnit)
        {
            _areaUnit = areaUnit;
        }

        private FertilityPlanBlend fertilityPlanBlend;
        /// <summary>
        /// A non-empty BlendID takes precedence over FertilizerID. With neither set, only
        /// ApplicationPeriod changes. _blend and _fertilizer are each assigned only on their own
        /// branch.
        /// </summary>
        public void SetFertilityPlanBlend(CropRecordsApp app, FertilityPlanBlend fertilityPlanBlend)
        {
            App = app;
            this.fertilityPlanBlend = fertilityPlanBlend;
            ApplicationPeriod = fertilityPlanBlend.ApplicationPeriod;
            if (fertilityPlanBlend.BlendID != Guid.Empty)
            {
                _blend = fertilityPlanBlend.Blend;
                Line1 = _blend.ColDescLine1;
                Line2 = _blend.ColDescLine2;
            }
            else if (fertilityPlanBlend.FertilizerID != Guid.Empty)
            {
                _fertilizer = fertilityPlanBlend.Fertilizer;
                Line1 = _fertilizer.ColDescLine1;
                // Unlike Line1, the fertilizer's second line is built from the fertilizer and the
                // area unit rather than read directly.
                var line2 = IFertilizer_Manager.HandleColumnDescriptionLine2(_fertilizer, _areaUnit);
                Line2 = line2;
            }
        }

        /// <summary>
        /// Needs SetFertilityPlanBlend to have run. Reloads the stored record from the database,
        /// then rebuilds every display line from it.
        /// </summary>
        public override void Refresh()
        {
            fertilityPlanBlend.Reload();
            SetFertilityPlanBlend(App, fertilityPlanBlend);
        }
    }
}
