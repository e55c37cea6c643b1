/*
 * Holds one row of a benchmark yield grid: the crop group, its benchmark yield, and a value and a
 * distribution for each yield zone. The constructor copies these from the model interfaces and
 * rounds the zone figures to two decimals. Both lists keep the order of the zones passed in, so
 * index i in each refers to the same zone.
 */
using System;
using System.Collections.Generic;

using DalbeZo.Views.Admin.AdminYieldGoalGeneratorSetup;
using CropRecordsPCL.Models.YieldPotentialProgram.YieldGoalGenerator.BenchmarkYield;

namespace DalbeZo.Views.MainWPF.TabbedView
{
    public class BenchmarkYieldRowViewModel : ViewModelBase
    {
        private string _cropName;
        public string CropName
        {
            get => _cropName;
            set => SetProperty(ref _cropName, value);
        }

        private double _benchmarkYield;
        public double BenchmarkYield
        {
            get => _benchmarkYield;
            set => SetProperty(ref _benchmarkYield, value);
        }

        /// <summary>
        /// The constructor adds to this list through the field, not the setter, so no change
        /// notification is raised. Nothing can be subscribed while the object is still being built.
        /// </summary>
        private List<double> _yieldZoneValues = new();
        public List<double> YieldZoneValues
        {
            get => _yieldZoneValues;
            set => SetProperty(ref _yieldZoneValues, value);
        }

        private List<double> _yieldDistributionValues = new();

        public List<double> YieldDistributionValues
        {
            get => _yieldDistributionValues;
            set => SetProperty(ref _yieldDistributionValues, value);
        }

        public BenchmarkYieldRowViewModel(IBenchmarkYieldProperties benchmarkYieldProperties,IEnumerable<IBenchmarkYieldZoneProperties> benchmarkYieldZoneProperties)
        {
            // CropName takes the crop group, not an individual crop.
            CropName = benchmarkYieldProperties.CropGroup;
            BenchmarkYield = benchmarkYieldProperties.BenchmarkYieldValue;

            foreach (var yieldZone in benchmarkYieldZoneProperties)
            {
                // Math.Round here uses its default midpoint rule, which rounds half to even. For
                // example, 0.125 becomes 0.12 and 0.375 becomes 0.38.
                _yieldZoneValues.Add(Math.Round(yieldZone.Value, 2));
                // The distribution is rounded the same way, in step with the value, so both lists
                // end with the same count. With no zones, both lists stay empty.
                _yieldDistributionValues.Add(Math.Round(yieldZone.Distribution, 2));
            }
        }

        public override Type WPFViewType()
        {
            return typeof(BenchmarkYieldRowView);
        }
    }
}
