/*
 * Wraps one solver result for display: its nutrient totals, the products in the blend, and each
 * product's percentage, which is worked out once when the object is built. Selecting the result
 * gathers rounded product amounts, the percentages and a combined nutrient description, and passes
 * them to the callback supplied by the creator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CropRecordsPCL.Models;
using NLog;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using JalmeDor.Core.Domain.BlendSolver;

namespace DalbeZo.Views.BlendSolver
{
	public class BlendSolver_Solution_ViewModel : ViewModelBase
	{
		private System.Action<List<double>, List<string>, string> setRatesAction;

		public SolverNutrients SolutionNutrients { get; set; }
		public BindingList<BlendSolverProduct> BlendProducts { get; set; }
		public BindingList<string> BlendProductPercentages { get; set; }
		private string solutionId = string.Empty;
		public string SolutionId
		{
			get { return this.solutionId; }
			set { this.solutionId = value; RaisePropertyChanged(nameof(SolutionId)); }
		}
		private Brush stateColor = Brushes.LightGreen;
		public Brush StateColor
		{
			get { return this.stateColor; }
			set
			{
				this.stateColor = value;
				RaisePropertyChanged(nameof(StateColor));
			}
		}

		public BlendSolver_Solution_ViewModel(SolverNutrients nutrients, BindingList<BlendSolverProduct> blendProducts, System.Action<List<double>, List<string>, string> setRatesAction)
		{
			SolutionNutrients = nutrients;
			BlendProducts = blendProducts;
			// The percentages come from the product list as it stands at construction. Later
			// changes to product amounts do not recompute them.
			BlendProductPercentages = BlendCalculatorSolverProductManager.GetBlendProductPercentages(blendProducts);
			this.setRatesAction = setRatesAction;
		}
		public ICommand SelectResultCommand
		{
			get
			{
				// Each read of the property builds a new command instance.
				return new CropRecordsWPF.DelegateCommand(async () =>
				{
						List<double> productAmounts = new List<double>();

					foreach (BlendSolverProduct solverProduct in this.BlendProducts)
					{
						// A null product counts as 0, so the amount list stays in step with the
						// product list. Math.Round rounds half to even by default, so 12.25
						// becomes 12.2 and 12.35 becomes 12.4.
						productAmounts.Add(solverProduct == null ? 0 : System.Math.Round(solverProduct.Amount, 1));
					}

					List<string> productPercentages = new List<string>();

					foreach (string percentage in BlendProductPercentages)
					{
						productPercentages.Add(percentage);

					}
					// The sum and micronutrient descriptions are joined with a single space into
					// one text.
					setRatesAction.Invoke(productAmounts, productPercentages, this.SolutionNutrients.SumDescription + " " + this.SolutionNutrients.MicroNutrientsDescription);
				});
			}
		}
	}
}
