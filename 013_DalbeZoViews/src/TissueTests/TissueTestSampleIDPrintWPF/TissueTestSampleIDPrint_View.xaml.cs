/*
 * Holds an empty code-behind for a WPF user control plus two view models for a farm-and-field
 * print checklist. Each FarmRow owns FieldRows created through AddField and keeps a three-state
 * PrintAllFields value in step with their Print flags. Setting PrintAllFields to true or false
 * pushes that value to every field. Any field change recomputes it as true when all fields are
 * checked, null when some are, or false when none are. The fieldRowChanging flag stops that
 * recompute from cascading back down into the fields.
 */
using System;
using CropRecordsClientDB;
using System.Windows;
using System.Windows.Controls;
using CropRecordsWPF;
using System.ComponentModel;
using Settings = DalbeZo.Properties.Settings;
using Xceed.Wpf.Toolkit;

namespace DalbeZo.Views.TissueTests.TissueTestSampleIDPrintWPF
{
	/// <summary>
	/// Interaction logic for TissueTestSampleIDPrint_View.xaml
	/// </summary>
	public partial class TissueTestSampleIDPrint_View : UserControl
    {
        public TissueTestSampleIDPrint_View()
        {
	        InitializeComponent();
        }
    }

    public class FarmRow(string farmName, Guid farmID) : ViewModelBase
    {
        private bool expanded;
        /// <summary>
        /// Set only while FieldRowCheckChanged recomputes PrintAllFields, so that assignment does
        /// not rewrite every field's Print.
        /// </summary>
        private bool fieldRowChanging;

        public string FarmName { get; set; } = farmName;

        public Guid FarmID { get; set; } = farmID;

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                expanded = value;
                RaisePropertyChanged("Expanded");
            }
        }

        public BindingList<FieldRow> FieldRows { get; set; } = [];

        /// <summary>
        /// Writing this public field directly skips the cascade to the fields and the change
        /// notifications that the property below performs.
        /// </summary>
        public bool? printAllFields = false;

        private bool printAllFieldsIsThreeState = true;

        public bool? PrintAllFields
        {
            get
            {
                return printAllFields;
            }

            set
            {
                printAllFields = value;
                if (!fieldRowChanging)//to not need to bother cascading down the values while in the middle of FieldRowCheckChanged
                {
                    if (printAllFields is not null)
                    {
                        // Captured once because each field.Print assignment re-enters
                        // FieldRowCheckChanged, which overwrites printAllFields mid-loop. With
                        // three unchecked fields and true being set, the value passes through null
                        // after the first and second fields and ends true after the third.
                        var newValue = (bool)printAllFields;
                        foreach (var @field in FieldRows)
                        {
                            @field.Print = newValue;
                        }
                    }
                }
                // Three-state only while the value is null, that is, while the fields are mixed.
                PrintAllFieldsIsThreeState = printAllFields == null;
                RaisePropertyChanged("PrintAllFields");
            }
        }

        public bool PrintAllFieldsIsThreeState
        {
            get
            {
                return printAllFieldsIsThreeState;
            }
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
	        var fieldRow = new FieldRow(fieldName, fieldID);
            // A row added straight to FieldRows instead of through here still gets cascaded to and
            // counted, but toggling it triggers no recompute.
            fieldRow.PropertyChanged += FieldRowCheckChanged;
            FieldRows.Add(fieldRow);
        }

        /// <summary>
        /// Example: Print flags true, false, true give anyTrue but not allTrue, so PrintAllFields
        /// becomes null.
        /// </summary>
        private void FieldRowCheckChanged(object sender, PropertyChangedEventArgs e)
        {
            fieldRowChanging = true;
            bool anyTrue = false;
            bool allTrue = true;
            foreach (var fieldRow in FieldRows)
            {
                if (fieldRow.Print)
                {
                    anyTrue = true;
                }
                else
                {
                    allTrue = false;
                }
            }
            if (allTrue) //if all true, check the 'Print all Fields' box
            {
                PrintAllFields = true;
            }
            else if (anyTrue)//if any checked, show the 'Print all Fields' box three-stated
            {
                PrintAllFields = null;
            }
            else //if none, uncheck the 'Print all Fields' box
            {
                PrintAllFields = false;
            }
            fieldRowChanging = false;
        }
    }

    public class FieldRow(string fieldName, Guid fieldID) : ViewModelBase
    {
        public string FieldName { get; set; } = fieldName;

        public Guid FieldID { get; set; } = fieldID;

        private bool print;

        public bool Print
        {
            get
            {
                return print;
            }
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
