/*
 * Holds the checkbox tree used to choose which farms and fields go on a report. Each farm row owns
 * its field rows and keeps a three-state "all fields" box in step with them. Ticking the farm box
 * pushes its value down to every field, and each field change is counted back up to true, false or
 * indeterminate. A guard flag stops the two directions from feeding each other.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.SoilTests.SoilTestSampleIDPrintWPF
{
	public class FarmRow : ViewModelBase
	{
		public FarmRow(String farmName, Guid farmID)
		{
			FieldRows = new BindingList<FieldRow>();
			FarmName = farmName;
			FarmID = farmID;
		}
		public String FarmName { get; set; }
		public Guid FarmID { get; set; }
		private bool expanded = false;
		public bool Expanded
		{
			get => expanded;
			set
			{
				expanded = value;
				RaisePropertyChanged("Expanded");
			}
		}
		public BindingList<FieldRow> FieldRows { get; set; }

		public Boolean? printAllFields = false;
		private bool fieldRowChanging = false;
		/// <summary>
		/// True or false is copied to every field row, and null (indeterminate) leaves the fields
		/// alone. Each copied field raises its own change and reruns FieldRowCheckChanged, so the
		/// last field's change settles the box on its final value.
		/// </summary>
		public Boolean? PrintAllFields
		{
			get => printAllFields;
			set
			{
				printAllFields = value;
				if (!fieldRowChanging)
				{
					if (printAllFields != null)
					{
						bool printAllFields2 = printAllFields.Value;
						foreach (FieldRow fieldRow in FieldRows)
						{
							fieldRow.Print = printAllFields2;
						}
					}
				}
				// Indeterminate is allowed only while the box is in that state, so a box bound to
				// this offers the user only ticked and unticked.
				PrintAllFieldsIsThreeState = printAllFields == null;
				RaisePropertyChanged("PrintAllFields");
			}
		}
		private bool printAllFieldsIsThreeState = true;
		public bool PrintAllFieldsIsThreeState
		{
			get => printAllFieldsIsThreeState;
			private set
			{
				printAllFieldsIsThreeState = value;
				RaisePropertyChanged("PrintAllFieldsIsThreeState");
			}
		}
		public override void Dispose()
		{
			ViewModelBase_Manager.ClearBindingList(FieldRows);
			base.Dispose();
		}
		public void AddField(string fieldName, Guid fieldID)
		{
			FieldRow fieldRow = new FieldRow(fieldName, fieldID);
			// This subscription is what keeps PrintAllFields derived from the fields.
			fieldRow.PropertyChanged += FieldRowCheckChanged;
			FieldRows.Add(fieldRow);
		}
		private void FieldRowCheckChanged(object sender, PropertyChangedEventArgs e)
		{
			// The guard stops the derived value from being pushed back down to the fields.
			// Example: three fields with two ticked give any = true and all = false, so the box
			// becomes null.
			fieldRowChanging = true;
			bool anyCheckedTrue = false;
			bool allCheckedTrue = true;
			
			foreach (FieldRow fieldRow in FieldRows)
			{
				if (fieldRow.Print)
				{
					anyCheckedTrue = true;
				}
				else
				{
					allCheckedTrue= false;
				}
			}
			if (allCheckedTrue == true)
			{
				PrintAllFields = true;
			}
			else if (anyCheckedTrue == true)
			{
				PrintAllFields = null;
			}
			else
			{
				PrintAllFields = false;
			}
			fieldRowChanging = false;
		}
	}

	public class FieldRow : ViewModelBase
	{
		public FieldRow(String fieldName, Guid fieldID)
		{
			FieldName = fieldName;
			FieldID = fieldID;
		}
		public String FieldName { get; set; }
		public Guid FieldID { get; set; }

		private bool print;
		public bool Print
		{
			get => print;
			set
			{
				print = value;
				RaisePropertyChanged("Print");
			}
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
