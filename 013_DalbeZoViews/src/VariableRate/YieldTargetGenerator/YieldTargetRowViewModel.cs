/*
 * Holds one zone's yield target for the generator grid: the generated target, its maximum and
 * distribution, and an adjusted target. The parent view model rewrites the adjusted target when a
 * percentage increase is applied. Every property raises change notifications through SetProperty.
 */
using System;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.YieldTargetGenerator
{
    public class YieldTargetRowViewModel : ViewModelBase
    {

        #region Properties
        private double _adjustedTarget;
        private double _target;
        private double _max;
       
        
        private int _zone;
        private double _distribution;
        #endregion

        #region Getters and Setters
        public double Target { get => _target; set => SetProperty(ref _target, value); }
        public double Max { get => _max; set => SetProperty(ref _max, value);}
        public int Zone { get => _zone; set => SetProperty(ref _zone, value); }
        public double Distribution { get => _distribution; set => SetProperty(ref _distribution, value); }
        
        public double AdjustedTarget { get => _adjustedTarget; set => SetProperty(ref _adjustedTarget, value); }
        #endregion
        
       
        #region Constructor
        /// <summary>
        /// Target, adjusted target and max are rounded half to even, so 187.5 becomes 188 and 186.5
        /// becomes 186. The adjusted target starts equal to the rounded target.
        /// </summary>
        public YieldTargetRowViewModel(int zone, double target, double distribution, double max)
        {
            _adjustedTarget = Math.Round(target);
            _target = Math.Round(target);
            _max = Math.Round(max);
            _zone = zone;
            _distribution = distribution;
        }
        
        public override Type WPFViewType()
        {
            return typeof(YieldTargetRowView);            
        }
        #endregion        
    }
}
