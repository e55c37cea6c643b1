/*
 * Binds one stored variable-rate yield default to an editable grid row: a description and ten
 * yield goals, each exposed as text. SetVariableRateYieldDefault copies the record's values into
 * local fields and raises change notifications so the row shows them. After that, each setter
 * writes straight through to the database. The record is reloaded, the changed value is applied
 * and the record is saved. Yield goals live in the record's version-1 data object, which is read
 * and written through VariableRateYieldDefault_Manager.
 */
using System;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.VariableRate.YieldDefaultEditorWPF
{
    /// <summary>
    /// Row of the yield default editor
	/// </summary>
    public class YieldDefaultEditorWPFView_Row_ViewModel : ViewModelBase
    {
        /// <summary>
        /// Copied from the record when it is set, so the parent list can match rows against event
        /// IDs without going back to the record.
        /// </summary>
        Guid variableRateYieldDefaultID = Guid.Empty;
        string description = "";
            
        /// <summary>
        /// Text as typed or as loaded; it can hold a value that was never stored, because
        /// SaveYieldGoal skips input that does not parse as an integer.
        /// </summary>
        string yg1 = "";
        string yg2 = "";
        string yg3 = "";
        string yg4 = "";
        string yg5 = "";
        string yg6 = "";
        string yg7 = "";
        string yg8 = "";
        string yg9 = "";
        string yg10 = "";
                
        #region Variables
        /// <summary>
        /// The record this row edits; every setter and the delete command use it, so
        /// SetVariableRateYieldDefault must run before any of them.
        /// </summary>
        CropRecordsClientDB.VariableRateYieldDefault variableRateYieldDefault;
        DBInfo dbinfo;
        #endregion

        #region Events And Event Handlers
        #endregion

        #region Calculated Getters And Setters

        /// <summary>
        /// VariableRateYieldDefaultID
        /// </summary>
        public Guid VariableRateYieldDefaultID
        {
            get { return variableRateYieldDefaultID; }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                // Reloading first makes the comparison run against the stored value, so a save
                // happens only when the text differs from what the database holds.
                variableRateYieldDefault.Reload();

                if (variableRateYieldDefault.Description != description)
                {
                    variableRateYieldDefault.Description = description;
                    variableRateYieldDefault.Save();
                }
            }
        }

        /// <summary>
        /// Writes one yield goal, numbered 1 to 10, into the stored record. Example: ygnum 3 with
        /// text "180" sets YieldGoals[2] to 180 and saves.
        /// </summary>
        private void SaveYieldGoal(int ygnum, string newYieldGoal)
        {
            int yg = 0;
            // Input such as "", "12.5" or "abc" fails int.TryParse, so nothing is written and the
            // record keeps its previous goal.
            if (int.TryParse(newYieldGoal, out yg) == false) return;

            this.variableRateYieldDefault.Reload();
            // Data is fetched after Reload so the edit is applied on top of the latest stored
            // values rather than an earlier copy.
            IVariableRateYieldDefault_Data vryd = VariableRateYieldDefault_Manager.GetYieldDefaultData(variableRateYieldDefault);

            // Only version-1 data is written; for any other data type the typed value stays local
            // and no save occurs.
            if (vryd is VariableRateYieldDefault_Data_V1)
            {
                VariableRateYieldDefault_Data_V1 v = (VariableRateYieldDefault_Data_V1)vryd;
                v.YieldGoals[ygnum-1] = yg;

                // The modified object is handed back to the manager before saving, so the save
                // includes the changed goal.
                VariableRateYieldDefault_Manager.SetYieldDefaultData(variableRateYieldDefault, v);
                variableRateYieldDefault.Save();
            }
        }

        /// <summary>
        /// Yield goal 1
        /// </summary>
        public string YG1
        {
            get { return yg1; }
            set
            {
                yg1 = value;
                SaveYieldGoal(1, yg1);
            }
        }

        /// <summary>
        /// Yield goal 2
        /// </summary>
        public string YG2
        {
            get { return yg2; }
            set
            {
                yg2 = value;
                SaveYieldGoal(2, yg2);
            }
        }

        /// <summary>
        /// Yield goal 3
        /// </summary>
        public string YG3
        {
            get { return yg3; }
            set
            {
                yg3 = value;
                SaveYieldGoal(3, yg3);
            }
        }

        /// <summary>
        /// Yield goal 4
        /// </summary>
        public string YG4
        {
            get { return yg4; }
            set
            {
                yg4 = value;
                SaveYieldGoal(4, yg4);
            }
        }

        /// <summary>
        /// Yield goal 5
        /// </summary>
        public string YG5
        {
            get { return yg5; }
            set
            {
                yg5 = value;
                SaveYieldGoal(5, yg5);
            }
        }

        /// <summary>
        /// Yield goal 6
        /// </summary>
        public string YG6
        {
            get { return yg6; }
            set
            {
                yg6 = value;
                SaveYieldGoal(6, yg6);
            }
        }

        /// <summary>
        /// Yield goal 7
        /// </summary>
        public string YG7
        {
            get { return yg7; }
            set
            {
                yg7 = value;
                SaveYieldGoal(7, yg7);
            }
        }

        /// <summary>
        /// Yield goal 8
        /// </summary>
        public string YG8
        {
            get { return yg8; }
            set
            {
                yg8 = value;
                SaveYieldGoal(8, yg8);
            }
        }

        /// <summary>
        /// Yield goal 9
        /// </summary>
        public string YG9
        {
            get { return yg9; }
            set
            {
                yg9 = value;
                SaveYieldGoal(9, yg9);
            }
        }

        /// <summary>
        /// Yield goal 10
        /// </summary>
        public string YG10
        {
            get { return yg10; }
            set
            {
                yg10 = value;
                SaveYieldGoal(10, yg10);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public YieldDefaultEditorWPFView_Row_ViewModel()
        {}

		/// <summary>
		/// Fills the row from a record. Backing fields are assigned directly rather than through
		/// the setters, so loading triggers no reload or save; change notifications are raised by
		/// name instead.
		/// </summary>
		public void SetVariableRateYieldDefault(CropRecordsApp app, CropRecordsClientDB.VariableRateYieldDefault variableRateYieldDefault)
		{
            this.App = app;
            this.variableRateYieldDefault = variableRateYieldDefault;
            this.variableRateYieldDefaultID = variableRateYieldDefault.VariableRateYieldDefaultID;
            this.dbinfo = app.NavigationState.dbinfo;

            description = variableRateYieldDefault.Description;
            RaisePropertyChanged("Description");

            IVariableRateYieldDefault_Data vryd = VariableRateYieldDefault_Manager.GetYieldDefaultData(variableRateYieldDefault);
            // If the data is not version 1, the yield goal fields keep their empty-string
            // defaults.
            if (vryd is VariableRateYieldDefault_Data_V1)
            {
                VariableRateYieldDefault_Data_V1 v = (VariableRateYieldDefault_Data_V1)vryd;
                // Indexes 0 to 9 of YieldGoals map to YG1 through YG10.
                yg1 = v.YieldGoals[0].ToString();
                yg2 = v.YieldGoals[1].ToString();
                yg3 = v.YieldGoals[2].ToString();
                yg4 = v.YieldGoals[3].ToString();
                yg5 = v.YieldGoals[4].ToString();
                yg6 = v.YieldGoals[5].ToString();
                yg7 = v.YieldGoals[6].ToString();
                yg8 = v.YieldGoals[7].ToString();
                yg9 = v.YieldGoals[8].ToString();
                yg10 = v.YieldGoals[9].ToString();
                
                RaisePropertyChanged("YG1");
                RaisePropertyChanged("YG2");
                RaisePropertyChanged("YG3");
                RaisePropertyChanged("YG4");
                RaisePropertyChanged("YG5");
                RaisePropertyChanged("YG6");
                RaisePropertyChanged("YG7");
                RaisePropertyChanged("YG8");
                RaisePropertyChanged("YG9");
                RaisePropertyChanged("YG10");
            }
		}
        #endregion

        #region Commands
        System.Windows.Input.ICommand deleteCommand;
        public System.Windows.Input.ICommand DeleteCommand
        {
            // The command is created on first access and the same instance is returned afterwards.
            get { return deleteCommand ?? (deleteCommand = new DelegateCommand(DeleteAction)); }
        }

        private void DeleteAction()
        {
            // Only the stored record is deleted here; the parent editor removes this row when the
            // matching Destroy event arrives.
            variableRateYieldDefault.Delete();
        }
        #endregion

        #region Functions
        public override void Dispose()
		{
            base.Dispose();
		}
	#endregion
	}
}
