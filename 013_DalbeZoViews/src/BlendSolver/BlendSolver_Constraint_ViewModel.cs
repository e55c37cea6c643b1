/*
 * Backs one row of a blend solver constraint editor, where the user picks a nutrient and types a
 * limit for it. Both the Nutrient and Constraint setters reparse the text through UpdateConstraint
 * and then raise ConstraintChanged, so a listener sees every edit. UpdateConstraint stores the
 * parsed NutrientConstraint and builds a short description, such as the weight a percentage works
 * out to against the target's minimum. ValidateConstraint reports a message only when the text
 * cannot be parsed.
 */
using CropRecordsPCL.Models;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using System.ComponentModel;
using JalmeDor.Core.Domain.BlendSolver;
using System.Numerics;
using CropRecordsWPF;

namespace DalbeZo.Views.BlendSolver
{
	public class BlendSolver_Constraint_ViewModel : ViewModelBase
	{
		private string constraintDescription;
		public string ConstraintDescription
		{
			get
			{
				return constraintDescription;
			}
			set
			{
				constraintDescription = value;
				RaisePropertyChanged("ConstraintDescription");
			}
		}

		private string constraint;
		private bool isConstraintSelected;
		private string nutrient;
		public string Nutrient
		{
			get
			{
				return nutrient;
			}
			set
			{
				nutrient = value;
				RaisePropertyChanged("Nutrient");

				//Ignore Constraint if Nutrient blank
				IsConstraintSelected = !string.IsNullOrWhiteSpace(nutrient);
				// A blank nutrient clears the constraint text. Otherwise the stored text is
				// assigned back through the setter, which raises the Constraint change
				// notification again for the current text.
				if (string.IsNullOrEmpty(nutrient))
				{
					Constraint = string.Empty;
				}
				else
				{
					Constraint = constraint;
				}

				UpdateConstraint();

				RaiseConstraintChanged(new System.EventArgs());
			}
		}

		private string _weightUnit;
		private JalmeDor.Core.Domain.BlendSolver.BlendSolverTarget target;

		[ValidateMethod(nameof(ValidateConstraint))]
		public string Constraint
		{
			get
			{
				return constraint;
			}
			set
			{
				constraint = value;
				RaisePropertyChanged("Constraint");

				UpdateConstraint();

				RaiseConstraintChanged(new System.EventArgs());
			}
		}

		public BlendSolverNutrientConstraint NutrientConstraint { get; set; }
		public static BindingList<string> SolverNutrientsList { get; set; }

		public event System.EventHandler ConstraintChanged;

		public BlendSolver_Constraint_ViewModel(JalmeDor.Core.Domain.BlendSolver.BlendSolverTarget target, bool isMetric)
		{
			// The list is static, so each new row replaces the one shared list. The empty first
			// entry lets a row pick no nutrient, which the Nutrient setter treats as not selected.
			SolverNutrientsList = BlendCalculatorNutrientManager.GetNutrientsList();
			SolverNutrientsList.Insert(0, string.Empty);
			this.target = target;
			this._weightUnit = isMetric ? "kg" : "lbs";
		}

		protected virtual void RaiseConstraintChanged(System.EventArgs e)
		{
			ConstraintChanged?.Invoke(this, e);
		}

		public string ValidateConstraint()
		{
			return ValidateConstraintNutrient(Nutrient, Constraint, target);
		}

		public void UpdateConstraint()
		{
			// The parse runs even when no nutrient is chosen, so NutrientConstraint always
			// reflects the current text. The description is only filled in when a nutrient is set.
			NutrientConstraint = BlendCalculatorInputParser.ParseConstraintInput(constraint);
			ConstraintDescription = string.Empty;
			if (!string.IsNullOrWhiteSpace(Nutrient))
			{
				if (NutrientConstraint.ConstraintType == BlendSolverConstaintType.Percent)
				{
					// Nutrient must name a public property of target.Minimum that holds a double;
					// otherwise GetProperty returns null or the unboxing cast throws. Example: a
					// minimum of 200 and a constraint of 25% give 200 * 25 / 100 = 50, shown as
					// "50 kg".
					var targetValue = (double)target.Minimum.GetType().GetProperty(Nutrient).GetValue(target.Minimum, null);

					ConstraintDescription = ((targetValue * NutrientConstraint.Constraint/100).ToString("0.#") + " " + _weightUnit);
				}
				else if (NutrientConstraint.ConstraintType == BlendSolverConstaintType.None)
				{
					// With no percent sign, the number is taken as a weight, so only the unit is
					// shown beside it.
					ConstraintDescription = _weightUnit;
				}
			}
		}


		private static string ValidateConstraintNutrient(string nutrient, string nutrientValue, JalmeDor.Core.Domain.BlendSolver.BlendSolverTarget target)
		{
			// Only the parsed type decides the result. An empty string means the text is valid.
			BlendSolverNutrientConstraint constraint = BlendCalculatorInputParser.ParseConstraintInput(nutrientValue);
			string errorMsg = string.Empty;
			if (constraint.ConstraintType == BlendSolverConstaintType.Error)
			{
				errorMsg = "Invalid format. Must be a positive number, followed by '%' or nothing.";
			}
			return errorMsg;
		}

		public bool IsConstraintSelected
		{
			get
			{
				return isConstraintSelected;
			}
			set
			{
				isConstraintSelected = value;
				RaisePropertyChanged("IsConstraintSelected");
			}
		}
	}
}
