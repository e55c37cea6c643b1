/*
 * Adds per-sampler field counts to SoilSampler. Remaining is assigned minus sampled, and the done
 * percentage is rounded to one decimal place.
 */
using System;
using System.Windows;
using DalbeZo.Views.SoilSampling.SoilSamplingLogisticsScreen;
using System.Windows.Controls;

namespace DalbeZo.Views.SoilSampling.CompanySoilSamplingStatsScreen.SampledByStatisticsScreen
{
	public class SamplerStatistics : SoilSampler
	{
		public int FieldsSampled { get; set; }
		public int FieldsAssigned { get; set; }
		public int FieldsRemaining { get { return this.FieldsAssigned - this.FieldsSampled; } }
		public int FieldsReady { get; set; }
		public int PriorityFields { get; set; }
		public int MultipleDepths { get; set; }
		/// <summary>
		/// For example, 7 sampled of 9 assigned gives 77.8. Zero assigned gives 0 instead of
		/// dividing by zero.
		/// </summary>
		public double DonePercentage => this.FieldsAssigned > 0 ? Math.Round((this.FieldsSampled / (double)this.FieldsAssigned) * 100.0, 1) : 0;
	}
}
