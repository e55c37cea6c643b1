using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Sentry;
using JalmeDor.Core.Domain.BlendSolver;
using JalmeDor.Core.Domain.BlendSolver.BlendSolverCore;
using JalmeDor.Core.Domain.BlendCalculatorViewModelSupport;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;
using OxyPlot;

namespace DalbeZo.Views.BlendSolver
{
	/// <summary>
	/// View model for the blend suggestions screen; it turns the typed nutrient targets and
	/// per-product constraints into solver runs and lists the resulting suggestions with a colour
	/// per suggestion.
	/// </summary>
	public class BlendSolver_ViewModel : ViewModelBase
	{
		#region Events

		/// <summary>Occurs when the suggestions dialog has been opened.</summary>
		public event EventHandler BlendCalculatorOpened;
		/// <summary>Raises the <see cref="BlendCalculatorOpened">BlendCalculatorOpened</see> event.</summary>
		protected virtual void RaiseBlendCalculatorOpened(EventArgs e)
		{
			this.BlendCalculatorOpened?.Invoke(this, e);
		}
		#endregion

		#region Properties

		/// <summary>Action used to set the operation rates.</summary>
		Action<List<double>, List<string>, string> setRatesAction;
		/// <summary>Timestamp of the last time the calculation was run.</summary>
		/// <remarks>Used to prevent the calculation from being run too often.</remarks>
		private DateTime lastBlendCalculationTime = DateTime.Now;
		/// <summary>Indicates whether a blend calculation is pending.</summary>
		private bool isBlendCalcuationPending;
		/// <summary>Solver for linear blend equations.</summary>
		/// <remarks>This is using google OR Tools.</remarks>
		private ILinearBlendSolver googleBlendSolver = new LinearGoogleBlendSolver();
		/// <summary>Nutrient target specified by the nutrient.</summary>
		/// <remarks>This specifies the target the all solutions are based on.</remarks>
		private BlendSolverTarget enteredTarget { get; set; } = new BlendSolverTarget();

		/// <summary>Indicates whether constraint updates should be blocked.</summary>
		bool _blockConstraintUpdating = false;

		/// <summary>Units used for the farm.</summary>
		private string _farmAreaUnit = "acres";
		/// <summary>Units used for the farm.</summary>
		public string FarmAreaUnit
		{
			get { return _farmAreaUnit; }
			set { _farmAreaUnit = value; RaisePropertyChanged("FarmAreaUnit"); }
		}

		/// <summary>List of suggestions.</summary>
		public BindingList<BlendSolver_Solution_ViewModel> SolutionsList { get; set; } = new BindingList<BlendSolver_Solution_ViewModel>();
		/// <summary>List of constraints.</summary>
		public BindingList<BlendSolver_Constraint_ViewModel> ConstraintsList { get; set; } = new BindingList<BlendSolver_Constraint_ViewModel>();

		/// <summary>Indicates whether prices should be ignored.</summary>
		private bool isIgnoringPrices = true;
		/// <summary>Indicates whether prices should be ignored.</summary>
		public bool IsIgnoringPrices
		{
			get
			{
				return this.isIgnoringPrices;
			}
			set
			{
				this.isIgnoringPrices = value;
				this.RaisePropertyChanged("IsIgnoringPrices");
				// Changing the price mode invalidates the current suggestions and marks a
				// recalculation pending.
				this.ApplyTargetChange();
				// Setting the time to MinValue makes the next ApplyPendingUpdate run at once
				// instead of waiting out the two-second delay that ResetSolution just restarted.
				this.lastBlendCalculationTime = DateTime.MinValue;
				this.RaisePropertyChanged("IsIgnoringPrices");
			}
		}
		///<summary>Indictaes that the blend solver is in solving mode.</summary>
		private bool isSolving;
		/// <summary>Indictaes that the blend solver is in solving mode.</summary>
		public bool IsSolving
		{
			get
			{
				return this.isSolving;
			}
			set
			{
				this.isSolving = value;
				this.RaisePropertyChanged("IsSolving");
			}
		}
		
		/// <summary>Set true when the blend solver has suggestions.</summary>
		private bool isSoluton;
		/// <summary>Indicates that a suggestion was found.</summary>
		public bool IsSolution
		{
			get
			{
				return this.isSoluton;
			}
			set
			{
				this.isSoluton = value;
				this.RaisePropertyChanged("IsSolution");
			}
		}
		/// <summary>Indicates whether a suggestion was forced.</summary>
		private bool isForcingSolution;
		/// <summary>Indicates whether a suggestion was forced.</summary>
		public bool IsForcingSolution
		{
			get
			{
				return this.isForcingSolution;
			}
			set
			{
				this.isForcingSolution = value;
				this.RaisePropertyChanged("IsForcingSolution");
			}
		}
		/// <summary>Stores the string for no solution description first line</summary>
		private string noSolutionDescriptionLine1;
		/// <summary>Stores the string for no solution description first line</summary>
		public string NoSolutionDescriptionLine1
		{
			get
			{
				return this.noSolutionDescriptionLine1;
			}
			set
			{
				this.noSolutionDescriptionLine1 = value;
				this.RaisePropertyChanged("NoSolutionDescriptionLine1");
			}
		}
		/// <summary>Stores the string for no solution description second line.</summary>
		private string noSolutionDescriptionLine2;
		/// <summary>Stores the string for no solution description second line.</summary>
		public string NoSolutionDescriptionLine2
		{
			get
			{
				return this.noSolutionDescriptionLine2;
			}
			set
			{
				this.noSolutionDescriptionLine2 = value;
				this.RaisePropertyChanged("NoSolutionDescriptionLine2");
			}
		}
		/// <summary>Stores the string for the warning.</summary>
		private string warning;
		/// <summary>Stores the string for no the warning.</summary>
		public string Warning
		{
			get
			{
				return this.warning;
			}
			set
			{
				this.warning = value;
				this.RaisePropertyChanged("Warning");
			}
		}
		/// <summary>Bool used to inidicate that the equation is to be solved for a given set of constriants the user can change.</summary>
		/// <remarks>This is to be used by a suggestion have a tax and spread equipment</remarks>
		private bool isSolutionForced;
		/// <summary>Bool used to inidicate that the equation is to be solved for a given set of constriants the user can change.</summary>
		/// <remarks>This is to be used by a suggestion have a tax and spread equipment</remarks>
		public bool IsSolutionForced
		{
			get
			{
				return this.isSolutionForced;
			}
			set
			{
				this.isSolutionForced = value;
				this.RaisePropertyChanged("IsSolutionForced");
			}
		}
		/// <summary>BlendSolverProducts for the selected blend.</summary>
		private List<BlendSolverProduct> solverProducts { get; set; }
		/// <summary>Nitrogen value from user.</summary>
		private string n = string.Empty;
		/// <summary>Nitrogen value from user.</summary>
		[ValidateMethod("ValidateN")]
		public string N
		{
			get
			{
				return this.n;
			}
			set
			{
				this.n = value;
				// The text is parsed into a minimum, maximum and range type, so one entry can
				// state an exact value or a range; the other nutrient setters follow the same
				// pattern.
				BlendSolverNutrientTarget targetN = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.N = targetN.Minimum;
				this.enteredTarget.Maximum.N = targetN.Maximum;
				this.enteredTarget.RangeType.N = targetN.RangeType;
				this.RaisePropertyChanged("N");
				// Runs after the target fields are written so that constraints recalculated here
				// see the new values.
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the N value.</summary>
		/// <returns>Error message for the N value.</returns>
		public string ValidateN()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.N);
		}

		/// <summary>Phosphorus value from user.</summary>
		private string p = string.Empty;
		/// <summary>Phosphorus value from user.</summary>
		[ValidateMethod("ValidateP")]
		public string P
		{
			get
			{
				return this.p;
			}
			set
			{
				this.p = value;
				BlendSolverNutrientTarget targetP = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.P = targetP.Minimum;
				this.enteredTarget.Maximum.P = targetP.Maximum;
				this.enteredTarget.RangeType.P = targetP.RangeType;
				this.RaisePropertyChanged("P");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the P value.</summary>
		/// <returns>Error message for the P value.</returns>
		public string ValidateP()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.P);
		}
		/// <summary>Potassium value from user.</summary>
		private string k = string.Empty;
		/// <summary>Potassium value from user.</summary>
		[ValidateMethod("ValidateK")]
		public string K
		{
			get
			{
				return this.k;
			}
			set
			{
				this.k = value;
				BlendSolverNutrientTarget targetK = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.K = targetK.Minimum;
				this.enteredTarget.Maximum.K = targetK.Maximum;
				this.enteredTarget.RangeType.K = targetK.RangeType;
				this.RaisePropertyChanged("K");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the K value.</summary>
		/// <returns>Error message for the K value.</returns>
		public string ValidateK()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.K);
		}
		/// <summary>Sulphur value from user.</summary>
		private string s = string.Empty;
		/// <summary>Sulphur value from user.</summary>
		[ValidateMethod("ValidateS")]
		public string S
		{
			get
			{
				return this.s;
			}
			set
			{
				this.s = value;
				BlendSolverNutrientTarget targetS = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.S = targetS.Minimum;
				this.enteredTarget.Maximum.S = targetS.Maximum;
				this.enteredTarget.RangeType.S = targetS.RangeType;
				this.RaisePropertyChanged("S");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the S value.</summary>
		/// <returns>Error message for the S value.</returns>
		public string ValidateS()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.S);
		}
		/// <summary>Calcium value from user.</summary>
		private string ca = string.Empty;
		/// <summary>Calcium value from user.</summary>
		[ValidateMethod("ValidateCa")]
		public string Ca
		{
			get
			{
				return this.ca;
			}
			set
			{
				this.ca = value;
				BlendSolverNutrientTarget targetCa = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.Ca = targetCa.Minimum;
				this.enteredTarget.Maximum.Ca = targetCa.Maximum;
				this.enteredTarget.RangeType.Ca = targetCa.RangeType;
				this.RaisePropertyChanged("Ca");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the Ca value.</summary>
		/// <returns>Error message for the Ca value.</returns>
		public string ValidateCa()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.Ca);
		}

		/// <summary>Magnesium value from user.</summary>
		private string mg = string.Empty;
		/// <summary>Magnesium value from user.</summary>
		[ValidateMethod("ValidateMg")]
		public string Mg
		{
			get
			{
				return this.mg;
			}
			set
			{
				mg = value;
				BlendSolverNutrientTarget targetMg = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.Mg = targetMg.Minimum;
				this.enteredTarget.Maximum.Mg = targetMg.Maximum;
				this.enteredTarget.RangeType.Mg = targetMg.RangeType;
				this.RaisePropertyChanged("Mg");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the Mg value.</summary>
		/// <returns>Error message for the Mg value.</returns>
		public string ValidateMg()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.Mg);
		}

		/// <summary>Zinc value from user.</summary>
		private string zn = string.Empty;
		/// <summary>Zinc value from user.</summary>
		[ValidateMethod("ValidateZn")]
		public string Zn
		{
			get
			{
				return this.zn;
			}
			set
			{
				this.zn = value;
				BlendSolverNutrientTarget targetZn = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.Zn = targetZn.Minimum;
				this.enteredTarget.Maximum.Zn = targetZn.Maximum;
				this.enteredTarget.RangeType.Zn = targetZn.RangeType;
				this.RaisePropertyChanged("Zn");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the Zn value.</summary>
		/// <returns>Error message for the Zn value.</returns>
		public string ValidateZn()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.Zn);
		}

		/// <summary>Copper value from user.</summary>
		private string cu = string.Empty;
		/// <summary>Copper value from user.</summary>
		[ValidateMethod("ValidateCu")]
		public string Cu
		{
			get
			{
				return this.cu;
			}
			set
			{
				this.cu = value;
				BlendSolverNutrientTarget targetCu = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.Cu = targetCu.Minimum;
				this.enteredTarget.Maximum.Cu = targetCu.Maximum;
				this.enteredTarget.RangeType.Cu = targetCu.RangeType;
				this.RaisePropertyChanged("Cu");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the Cu value.</summary>
		/// <returns>Error message for the Cu value.</returns>
		public string ValidateCu()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.Cu);
		}

		/// <summary>Bron value from user.</summary>
		private string b = string.Empty;
		/// <summary>Bron value from user.</summary>
		[ValidateMethod("ValidateB")]
		public string B
		{
			get
			{
				return this.b;
			}
			set
			{
				this.b = value;
				BlendSolverNutrientTarget targetB = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.B = targetB.Minimum;
				this.enteredTarget.Maximum.B = targetB.Maximum;
				this.enteredTarget.RangeType.B = targetB.RangeType;
				this.RaisePropertyChanged("B");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the B value.</summary>
		/// <returns>Error message for the B value.</returns>
		public string ValidateB()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.B);
		}

		/// <summary>Manganese value from user.</summary>
		private string mn = string.Empty;
		/// <summary>Manganese value from user.</summary>
		[ValidateMethod("ValidateMn")]
		public string Mn
		{
			get
			{
				return this.mn;
			}
			set
			{
				this.mn = value;
				BlendSolverNutrientTarget targetMn = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.Mn = targetMn.Minimum;
				this.enteredTarget.Maximum.Mn = targetMn.Maximum;
				this.enteredTarget.RangeType.Mn = targetMn.RangeType;
				this.RaisePropertyChanged("Mn");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the Mn value.</summary>
		/// <returns>Error message for the Mn value.</returns>
		public string ValidateMn()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.Mn);
		}

		/// <summary>Iron value from user.</summary>
		private string fe = string.Empty;
		/// <summary>Iron value from user.</summary>
		[ValidateMethod("ValidateFe")]
		public string Fe
		{
			get
			{
				return this.fe;
			}
			set
			{
				this.fe = value;
				BlendSolverNutrientTarget targetFe = BlendCalculatorInputParser.ParseNutrientInput(value);
				this.enteredTarget.Minimum.Fe = targetFe.Minimum;
				this.enteredTarget.Maximum.Fe = targetFe.Maximum;
				this.enteredTarget.RangeType.Fe = targetFe.RangeType;
				this.RaisePropertyChanged("Fe");
				this.ApplyTargetChange();
			}
		}
		/// <summary>Validates the Fe value.</summary>
		/// <returns>Error message for the Fe value.</returns>
		public string ValidateFe()
		{
			return BlendCalculatorNutrientManager.ValidateNutrient(this.Fe);
		}

		/// <summary>Applies a change based on a new nutrient target.</summary>
		private void ApplyTargetChange()
		{
			// Clears the shown result and restarts the two-second delay, so rapid typing triggers
			// one solve rather than one per keystroke.
			this.ResetSolution();
			// Skipped while Constraint_ConstraintChanged writes nutrient values back, so those
			// writes do not push changes into the constraints that caused them.
			if (!this._blockConstraintUpdating)
			{
				foreach (BlendSolver_Constraint_ViewModel item in this.ConstraintsList)
				{
					item.UpdateConstraint();
					// Assigning the property to itself raises its change notification so bindings
					// pick up the value UpdateConstraint computed.
					item.Constraint = item.Constraint;
				}
			}
		}
		/// <summary>Resets the current suggestion state.</summary>
		private void ResetSolution()
		{
			this.IsSolution = false;
			this.NoSolutionDescriptionLine1 = string.Empty;
			this.NoSolutionDescriptionLine2 = string.Empty;
			this.Warning = string.Empty;
			this.isBlendCalcuationPending = true;
			this.lastBlendCalculationTime = DateTime.Now;
		}

		public ICommand BlendCalculatorCommand
		{
			get
			{
				// Toggles the solving mode; the target is applied only when the toggle turns it
				// on, and turning it off leaves the last results in place.
				return new DelegateCommand(async delegate()
				{
					this.IsForcingSolution = false;
					this.IsSolving = !this.IsSolving;
					if (this.IsSolving)
					{
						this.RaiseBlendCalculatorOpened(new EventArgs());
						// Required amounts must be set before UpdateResult, because the solver
						// reads them from the products.
						this.SetSolverProductRequirdAmounts(this.enteredTarget);
						this.UpdateResult(this.enteredTarget);
					}				
				});
			}
		}
		#endregion

		#region Constructor/Destructor

		/// <summary>Initializes a new instance of the BlendSolver_ViewModel class.</summary>	
		/// <remarks>Default constructor.</remarks>
		public BlendSolver_ViewModel(Action<List<double>, List<string>, string> setRatesAction, string farmAreaUnit)
		{
			this.setRatesAction = setRatesAction;
			this.FarmAreaUnit = farmAreaUnit;
		}
		/// <summary>Event handler for changes in the constraints.</summary>
		/// <param name="sender">Constraint object.</param>
		/// <param name="e">Arguments.</param>
		private void Constraint_ConstraintChanged(object sender, EventArgs e)
		{
			// Blocks ApplyTargetChange from updating constraints while this handler writes raised
			// nutrient values through the nutrient properties.
			this._blockConstraintUpdating = true;
			this.ResetSolution();
			// Groups constraints by nutrient name; the Key != null filter drops constraints with
			// no nutrient chosen.
			IEnumerable<IGrouping<string, BlendSolver_Constraint_ViewModel>> duplicateConstraints = from constraint in this.ConstraintsList
																									group constraint by constraint.Nutrient into @group
																									where @group.Key != null
																									select @group;
			foreach (IGrouping<string, BlendSolver_Constraint_ViewModel> duplicateConstraint in duplicateConstraints)
			{
				Double relativeTotal = 0.0;
				foreach (BlendSolver_Constraint_ViewModel constraintRelative in from x in duplicateConstraint
																				where x.NutrientConstraint.ConstraintType == BlendSolverConstaintType.Pounds
																				select x)
				{
					// Relative constraints for the same nutrient are summed as absolute amounts.
					relativeTotal += constraintRelative.NutrientConstraint.Constraint;
				}
				Double percentageTotal = 0.0;
				foreach (BlendSolver_Constraint_ViewModel constraintRelative in from x in duplicateConstraint
																				where x.NutrientConstraint.ConstraintType == BlendSolverConstaintType.Percent
																				select x)
				{
					// Percentage constraints are taken as a share of the relative total: with
					// relative constraints of 40 and 20 and a 50% constraint, this adds 30, for 90
					// in all.
					percentageTotal += relativeTotal * (constraintRelative.NutrientConstraint.Constraint / 100.0);
				}
				String propertyName = duplicateConstraint.Key;
				// The nutrient name is used as the name of one of this class's nutrient string
				// properties, such as "N"; names that match none are ignored.
				System.Reflection.PropertyInfo targetProperty = this.GetType().GetProperty(propertyName);
				if (targetProperty != null)
				{
					String targetMatchValue = targetProperty.GetValue(this) as String;
					// The target text is read as the nutrient setters read it, so a range such as
					// ">=50" gives its minimum; blank text, or text that is not a target, counts as 0.
					Double currentConstraintValue = Math.Max(0.0, BlendCalculatorInputParser.ParseNutrientInput(targetMatchValue).Minimum);
					double totalConstraint = percentageTotal + relativeTotal;
					// The target is only raised, never lowered, so constraints can increase a
					// typed target but not shrink it.
					if (currentConstraintValue < totalConstraint) { targetProperty.SetValue(this, totalConstraint.ToString()); }
				}
			}
			this._blockConstraintUpdating = false;
		}
		#endregion

		#region Methods

		/// <summary>Initializes the blend solver.</summary>
		/// <param name="solverProducts">List of BlendSolverProducts to use in the blend.</param>
		public void SetSolverProducts(List<BlendSolverProduct> solverProducts)
		{
			this.solverProducts = solverProducts;
			// Constraint rows are rebuilt only when the count changes; a same-sized product list
			// keeps the existing rows and their settings, matched by index.
			if (this.ConstraintsList.Count != solverProducts.Count)
			{
				foreach (BlendSolver_Constraint_ViewModel item in this.ConstraintsList)
				{
					// Handlers are detached before the list is cleared so discarded rows stop
					// raising ConstraintChanged into this view model.
					item.ConstraintChanged -= this.Constraint_ConstraintChanged;
				}
				this.ConstraintsList.ClearBindingList();
				for (int i = 0; i < solverProducts.Count; i++)
				{
					BlendSolver_Constraint_ViewModel constraint = new BlendSolver_Constraint_ViewModel(this.enteredTarget, this.FarmAreaUnit == "hectares");
					constraint.ConstraintChanged += this.Constraint_ConstraintChanged;
					this.ConstraintsList.Add(constraint);
				}
			}
			this.SetSolverProductRequirdAmounts(this.enteredTarget);
			this.UpdateResult(this.enteredTarget);
		}

		/// <summary>Forces a suggestions based on the constraints the user has selected.</summary>
		/// <remarks>Instead of exceeding the target to include taxpayer equipment, this will attempt to vary the target the least to satisfy the constraints.</remarks>
		public void ForceSolution()
		{
			try
			{
				this.IsForcingSolution = true;
				this.IsSolutionForced = true;
				// The forced target is tried with the entered target's constraints; required
				// amounts are still computed from the entered target, while only the solve uses
				// the varied target.
				if (BlendCalculatorForcedTargetManager.TryGetVariedTargetForForcedSolution(this.googleBlendSolver, this.enteredTarget, this.solverProducts, this.IsIgnoringPrices, out BlendSolverTarget forcedTarget))
				{
					this.SetSolverProductRequirdAmounts(this.enteredTarget);
					this.UpdateResult(forcedTarget);
				}
				else
				{
					System.Windows.MessageBox.Show("Unable to find any suggestions", "Suggestion Failure", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
				}
			}
			finally
			{
				// Cleared in finally so the forcing flag does not stay set if the solver throws.
				this.IsForcingSolution = false;
			}
		}

		public void UpdateResult(BlendSolverTarget target)
		{
			// Does nothing while the panel is not in solving mode, so target edits before opening
			// do not run the solver.
			if (!this.IsSolving) { return; }
			this.IsSolution = false;
			this.NoSolutionDescriptionLine1 = string.Empty;
			this.NoSolutionDescriptionLine2 = string.Empty;
			this.Warning = string.Empty;
			BlendCalculatorSolverProductManager.GetTargetAndProductStates(
				target,
				this.solverProducts,
				out bool hasTarget,
				out string missingProductNutrients);
			// Checks run in order of priority and each stops at the first message shown: input
			// errors, then an empty target, then nutrients no product supplies, then mixed liquid
			// and solid units.
			if (this.HasErrors || this.GetConstraintsHasErrors())
			{
				this.NoSolutionDescriptionLine1 = "Please correct errors indicated in red";
				this.NoSolutionDescriptionLine2 = string.Empty;
				return;
			}
			if (!hasTarget)
			{
				this.NoSolutionDescriptionLine1 = "Enter nutrient values to find suggestions";
				this.NoSolutionDescriptionLine2 = string.Empty;
				return;
			}
			if (!string.IsNullOrWhiteSpace(missingProductNutrients))
			{
				this.NoSolutionDescriptionLine1 = "No Suggestions Found";
				this.NoSolutionDescriptionLine2 = "Nutrients missing in selected products: " + missingProductNutrients;
				return;
			}
			// Missing prices only add a warning and do not stop the solve.
			if (!this.IsIgnoringPrices && BlendCalculatorPriceManager.IsMissingPrices(this.solverProducts, out string missingProductPrices))
			{
				this.Warning = "Products are missing prices: " + missingProductPrices;
			}
			// The unit consistency check is skipped when a missing-price warning is already set.
			if (string.IsNullOrWhiteSpace(this.Warning) && !BlendCalculatorPriceManager.IsProductPriceUnitConsistent(this.solverProducts))
			{
				this.NoSolutionDescriptionLine1 = "No Suggestions Found";
				this.NoSolutionDescriptionLine2 = "Products are a mix of liquids and solids";
				return;
			}

			this.SolutionsList.ClearBindingList();
			foreach (BlendSolverSolution solution in JalmeDor.Core.Domain.BlendSolver.BlendSolver.Solve(
				this.googleBlendSolver,
				target,
				this.solverProducts,
				this.IsIgnoringPrices))
			{
				foreach (BlendSolverProduct blendProduct in solution.BlendProducts)
				{
					if (blendProduct != null)
					{
						// Solver amounts are converted into the fertilizer's own rate units for
						// the farm's area unit before display.
						blendProduct.Amount = BlendCalculatorConverters.TranslateRateToFertilizerUnit(
							blendProduct.Amount,
							blendProduct.Blend,
							blendProduct.Fertilizer,
							this.FarmAreaUnit);
					}
				}
				BlendSolver_Solution_ViewModel solutionVM = new BlendSolver_Solution_ViewModel(
					solution.SolutionNutrients, solution.BlendProducts, this.setRatesAction);
				if (this.isIgnoringPrices)
				{
					// When prices are ignored the shown price is zeroed so a price from the solver
					// is not displayed.
					solutionVM.SolutionNutrients.Price = 0;
				}
				this.SolutionsList.Add(solutionVM);
			}
			this.SetSolutionIds();
			this.SetSolutionColors();
			this.IsSolution = this.SolutionsList.Count > 0;
			if (!this.IsSolution)
			{
				this.NoSolutionDescriptionLine1 = "No Suggestions Found";
				this.NoSolutionDescriptionLine2 = string.Empty;
				// With no suggestions, the forcing option is offered so the user can ask for a
				// varied target instead.
				this.IsForcingSolution = true;
			}
		}
		/// <summary>
		/// Builds a single pipe-separated text of the target, products and two sets of solutions;
		/// an exception while building returns the exception text instead.
		/// </summary>
		private static string GetErrorState(BlendSolverTarget target, List<BlendSolverProduct> solverProducts, List<BlendSolverSolution> blendSolverSolutions, List<BlendSolverSolution> blendSolverSolutionsGoogle)
		{
			string state = string.Empty;
			try
			{
				state += $"|Target:{target.Minimum}-{target.Maximum}-{target.RangeType}";
				state += "|Solver Products:";
				foreach (BlendSolverProduct blendSolverProduct in solverProducts)
				{
					if (blendSolverProduct != null)
					{
						state += $"| {blendSolverProduct.Name}-{blendSolverProduct.Amount}-{blendSolverProduct.Nutrients}";
					}
				}
				state += "|Microsoft Solutions:";
				foreach (BlendSolverSolution blendSolverSolution in blendSolverSolutions)
				{
					foreach (BlendSolverProduct blendProduct in blendSolverSolution.BlendProducts)
					{
						if (blendProduct != null)
						{
							state += $"| {blendProduct.Name}-{blendProduct.Amount}-{blendProduct.Nutrients}";
						}
					}
				}
				state += "|Google Solutions:";
				foreach (BlendSolverSolution blendSolverSolution in blendSolverSolutionsGoogle)
				{
					foreach (BlendSolverProduct blendProduct in blendSolverSolution.BlendProducts)
					{
						if (blendProduct != null)
						{
							state += $"| {blendProduct.Name}-{blendProduct.Amount}-{blendProduct.Nutrients}";
						}
					}
				}
			}
			catch (Exception ex)
			{
				state = ex.ToString();
			}
			return state;
		}

		/// <summary>Determines if there in an error in the constraints.</summary>
		/// <returns>Indicates that there is an error in the constraints.</returns>
		private bool GetConstraintsHasErrors()
		{
			bool hasErrors = false;
			foreach (BlendSolver_Constraint_ViewModel constraint in this.ConstraintsList)
			{
				if (constraint.HasErrors)
				{
					hasErrors = true;
					break;
				}
			}
			return hasErrors;
		}

		/// <summary>Sets the required amount on each product.</summary>
		/// <param name="target">Target being used for the suggestions.</param>
		public void SetSolverProductRequirdAmounts(BlendSolverTarget target)
		{
			// Products and constraint rows are paired by index, so ConstraintsList must have at
			// least as many entries as solverProducts.
			for (int i = 0; i < this.solverProducts.Count; i++)
			{
				BlendSolverProduct solverProduct = this.solverProducts[i];
				if (solverProduct != null && solverProduct.Nutrients != null)
				{
					// Reset to zero first so a constraint removed since the last run leaves no
					// stale requirement.
					solverProduct.RequiredAmount = 0;
					BlendSolver_Constraint_ViewModel constraint = this.ConstraintsList[i];
					if (constraint.IsConstraintSelected && constraint.NutrientConstraint.Constraint > 0)
					{
						// The constraint's nutrient name must be a property of the product's
						// nutrients and of the target minimum, otherwise GetProperty returns null
						// and this throws.
						var productNutrientObj = solverProduct.Nutrients.GetType().GetProperty(constraint.Nutrient).GetValue(solverProduct.Nutrients, null);
						if (productNutrientObj is double productNutrient && productNutrient > 0)
						{
							var constraintNutrientObject = target.Minimum.GetType().GetProperty(constraint.Nutrient).GetValue(target.Minimum, null);
							if (constraintNutrientObject is double constraintNutrient && constraintNutrient > 0)
							{
								double constaintBaseAmount = BlendCalculatorConverters.GetConstraintInPounds(
									constraint.NutrientConstraint,
									constraintNutrient);
								// The required product amount is the constrained nutrient amount
								// divided by the product's nutrient content: 40 lb of nutrient
								// from a product at 0.2 gives 200.
								solverProduct.RequiredAmount = constaintBaseAmount / productNutrient;
							}
						}
					}
				}
			}
		}
		/// <summary>Sets the solutions ID.</summary>
		private void SetSolutionIds()
		{
			// A single suggestion gets no number.
			if (this.SolutionsList.Count > 1)
			{
				for (int i = 0; i < this.SolutionsList.Count; i++)
				{
					this.SolutionsList[i].SolutionId = (i + 1).ToString();
				}
			}
		}
		/// <summary>Sets the solutions color.</summary>
		/// <remarks>It to differentiate the slutions by meeting a perfect target or notmeets the target.</remarks>
		private void SetSolutionColors()
		{
			foreach (BlendSolver_Solution_ViewModel solution in this.SolutionsList)
			{
				// Price bounds are widened to the full double range so price never affects the
				// colour comparison; this writes into the entered target itself.
				this.enteredTarget.Minimum.Price = Double.MinValue;
				this.enteredTarget.Maximum.Price = Double.MaxValue;
				// Suggestions within half the default variance outside the target range are green,
				// the rest yellow.
				var variance = SolverNutrients.GetDefaultVariance() / 2;
				if (solution.SolutionNutrients > this.enteredTarget.Minimum - variance &&
					solution.SolutionNutrients < this.enteredTarget.Maximum + variance)
				{
					solution.StateColor = System.Windows.Media.Brushes.LightGreen;
				}
				else
				{
					solution.StateColor = System.Windows.Media.Brushes.Yellow;
				}
			}
		}

		/// <summary>
		/// Runs a pending solve once at least two seconds have passed since the last target or
		/// constraint change.
		/// </summary>
		internal void ApplyPendingUpdate()
		{
			if (this.isBlendCalcuationPending)
			{
				if ((DateTime.Now - this.lastBlendCalculationTime).TotalSeconds > 2.0)
				{
					this.SetSolverProductRequirdAmounts(this.enteredTarget);
					this.UpdateResult(this.enteredTarget);
					this.isBlendCalcuationPending = false;
					this.lastBlendCalculationTime = DateTime.Now;
				}
			}
		}

		#endregion
	}
}
