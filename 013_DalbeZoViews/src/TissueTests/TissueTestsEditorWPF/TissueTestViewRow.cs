/*
 * Wraps one TissueTest record as a bindable grid row for a tissue-test editor. Most properties
 * pass straight through to the wrapped TissueTest and raise PropertyChanged under the row's own
 * property name. The sample name, field name and field area are read lazily, first from a per-row
 * copy, then from static caches shared by every row, and only then from the database objects.
 * Edits stay in the TissueTest object until Save is called. Delete removes the record regardless
 * of DeleteCheckBox, which only holds the user's tick.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.TissueTests.TissueTestsEditorWPF
{
	public class TissueTestViewRow : ViewModelBase
    {
        /// <summary>
        /// Every pass-through property reads and writes this object, so it must be non-null for any
        /// property other than DeleteCheckBox to work.
        /// </summary>
        private readonly TissueTest tissueTest;
        private bool deleteCheckBox;
        /// <summary>
        /// Yields null when the test has no Field and otherwise the test's Field.
        /// </summary>
        public Field Field => tissueTest.Field is null ? null : tissueTest.Field;

        /// <summary>
        /// Static, so one dictionary serves all rows and all editor instances. Entries are keyed by
        /// record ID, and nothing here removes or refreshes them, so a rename made elsewhere is not
        /// picked up by rows that hit the cache.
        /// </summary>
        public static ConcurrentDictionary<Guid, string> FieldNameCache = new();
        public static ConcurrentDictionary<Guid, string> FieldAreaCache = new();
        public static ConcurrentDictionary<Guid, string> SampleNameCache = new();

        /// <summary>
        /// Loads the test from the database by ID, whereas the other constructor wraps an already
        /// loaded instance.
        /// </summary>
        public TissueTestViewRow(DBInfo dbinfo, Guid tissueTestID)
        {
            this.tissueTest = new TissueTest(dbinfo, tissueTestID);
            // Goes through the setter, so a PropertyChanged for DeleteCheckBox is raised during
            // construction.
            DeleteCheckBox = false;
        }

        public TissueTestViewRow(TissueTest tissueTest)
        {
            this.tissueTest = tissueTest;
	        DeleteCheckBox = false;
        }

        #region List properties

        /// <summary>
        /// Across this class, ListColumn numbers group the columns: identity and import details
        /// below 100, measured values in the 100s, interpretations in the 200s, low bounds in the
        /// 300s, high bounds in the 400s and import paths in the 600s. Within a group the last
        /// digits follow the element, not the declaration order. Cl_Percent, for example, is
        /// declared after S_Percent but carries 101, next to Ca at 100.
        /// </summary>
        [ListColumn(-1, IsCaptionless = true)]
        public bool DeleteCheckBox
        {
            get { return deleteCheckBox; }
            set
            {
                deleteCheckBox = value;
                RaisePropertyChanged("DeleteCheckBox");
            }
        }

        private string tissueTestSampleName = null;

        [ListColumn(1, Caption = "Sample Name", Control = "ComboBox")]
        public string TissueTestSampleName
        {
            get
            {
                // TryGetValue sets the out field to null on a miss, so the database read below
                // always refills it. Example: the first row with sample name ID X loads the name
                // and caches it; a later row with X gets it from the cache without a database
                // read. A blank name is cached too, so later rows get the blank value back without
                // reloading.
                if (string.IsNullOrWhiteSpace(tissueTestSampleName) && !SampleNameCache.TryGetValue(tissueTest.TissueTestSampleNameID, out tissueTestSampleName))
                {
	                var t = new TissueTestSampleName(tissueTest.DBInfo, tissueTest.TissueTestSampleNameID);
                    tissueTestSampleName = t.SampleName;
                    // TryAdd keeps whichever value was stored first if two rows race on the same
                    // ID.
                    SampleNameCache.TryAdd(tissueTest.TissueTestSampleNameID, tissueTestSampleName);
                }
                return tissueTestSampleName;
            }
            // Changes only this row's copy. Nothing is written to the TissueTest and no change is
            // raised, and a blank value makes the getter fall back to the cache again.
            set { this.tissueTestSampleName = value; }
        }

        private string fieldName = null;
        [ListColumn(2, IsEditable = false)]
        public string FieldName
        {
            get
            {
                // Same three-step lookup as the sample name, keyed by the test's FieldID and
                // reading the name through tissueTest.Field.
                if (string.IsNullOrWhiteSpace(fieldName) && !FieldNameCache.TryGetValue(tissueTest.FieldID, out fieldName))
                {
                    fieldName = tissueTest.Field.FieldName;
                    FieldNameCache.TryAdd(tissueTest.FieldID, fieldName);
				}
				return fieldName;
            }
            // Unlike the sample name setter, this raises PropertyChanged, which lets the
            // selected-value setter below refresh the bound cell.
            set
            {
                fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        private string fieldArea = null;
        [ListColumn(3, IsEditable = false)]
        public string FieldArea
        {
            get
            {
                // Keyed by TissueTestFieldAreaID and reading the text through the test's
                // TissueTestFieldArea object.
                if (string.IsNullOrWhiteSpace(fieldArea) && !FieldAreaCache.TryGetValue(tissueTest.TissueTestFieldAreaID, out fieldArea))
                {
                    fieldArea = tissueTest.TissueTestFieldArea.FieldArea;
                    FieldAreaCache.TryAdd(tissueTest.TissueTestFieldAreaID, fieldArea);
                }
                return fieldArea;
            }
            set
            {
                fieldArea = value;
                RaisePropertyChanged("FieldArea");
            }
        }

        /// <summary>
        /// Guid.Empty marks "not read yet"; the getter then copies the test's current sample name
        /// ID.
        /// </summary>
        private Guid tissueTestSampleNameSelectedValue = Guid.Empty;

        public Guid TissueTestSampleNameSelectedValue
        {
            get
            {
                if (tissueTestSampleNameSelectedValue == Guid.Empty)
                {
                    tissueTestSampleNameSelectedValue = tissueTest.TissueTestSampleNameID;
                }
                return tissueTestSampleNameSelectedValue;
            }
            set
            {
                // If the getter has never run, the backing field is still Guid.Empty, so any
                // non-empty value counts as a change here, even the ID the test already holds.
                if (tissueTestSampleNameSelectedValue != value)
                {
                    tissueTest.TissueTestSampleNameID = value;
                    // Reads the name and area straight from the test object rather than through
                    // the static caches. Assigning them through the setters raises
                    // PropertyChanged, so bound cells refresh after the sample name choice
                    // changes.
                    FieldName = tissueTest.Field.FieldName;
                    FieldArea = tissueTest.TissueTestFieldArea.FieldArea;
                }
                tissueTestSampleNameSelectedValue = value;
                RaisePropertyChanged("TissueTestSampleNameSelectedValue");
            }
        }

        /// <summary>
        /// Writes straight to the test without notification and without touching
        /// tissueTestSampleNameSelectedValue, so the selected-value property keeps whatever it
        /// already held.
        /// </summary>
        public Guid TissueTestSampleNameID
        {
            get { return tissueTest.TissueTestSampleNameID; }
            set
            {
                tissueTest.TissueTestSampleNameID = value;
            }
        }

        /// <summary>
        /// This and the following pass-through properties share one pattern. The getter returns the
        /// test's value. The setter stores the value on the test and raises PropertyChanged with
        /// the row's property name. Nothing reaches the database until Save.
        /// </summary>
        [ListColumn(7)]
        public string ReportNumber
        {
            get { return tissueTest.ReportNumber; }
            set
            {
                tissueTest.ReportNumber = value;
                RaisePropertyChanged("ReportNumber");
            }
        }

        [ListColumn(8)]
        public DateTime ReportDate
        {
            get { return tissueTest.ReportDate; }
            set
            {
                tissueTest.ReportDate = value;
                RaisePropertyChanged("ReportDate");
            }
        }

        /// <summary>
        /// Carries no ListColumn attribute, unlike its neighbours, though it is still read and
        /// written through the test.
        /// </summary>
        public string SampleID
        {
            get { return tissueTest.SampleID; }
            set
            {
                tissueTest.SampleID = value;
                RaisePropertyChanged("SampleID");
            }
        }

        [ListColumn(600)]
        public string ImportPath
        {
            get { return tissueTest.ImportPath; }
            set
            {
                tissueTest.ImportPath = value;
                RaisePropertyChanged("ImportPath");
            }
        }

        /// <summary>
        /// Number 4 places the import type between FieldArea at 3 and ImportDate at 5, even though
        /// it is declared later.
        /// </summary>
        [ListColumn(4)]
        public string ImportType
        {
            get { return tissueTest.ImportType; }
            set
            {
                tissueTest.ImportType = value;
                RaisePropertyChanged("ImportType");
            }
        }
        
        [ListColumn(601)]
        public string ImportFileName
        {
            get { return tissueTest.ImportFileName; }
            set
            {
                tissueTest.ImportFileName = value;
                RaisePropertyChanged("ImportFileName");
            }
        }

        [ListColumn(5)]
        public DateTime ImportDate
        {
            get { return tissueTest.ImportDate; }
            set
            {
                tissueTest.ImportDate = value;
                RaisePropertyChanged("ImportDate");
            }
        }

        private string importedBy;

        [ListColumn(6, IsEditable = false)]
        public string ImportedBy
        {
            get
            {
                // Cached only on this row, not in a static dictionary, so each row walks the
                // ImportedByFarmContact to Contact chain once on its first read.
                if (string.IsNullOrWhiteSpace(importedBy))
                {
                    importedBy = tissueTest.ImportedByFarmContact.Contact.FullName;
                }
                return importedBy;
            }
            set
            {
                importedBy = value;
                RaisePropertyChanged("ImportedBy");
            }
        }

        [ListColumn(9)]
        public string ImportDescription
        {
            get { return tissueTest.ImportDescription; }
            set
            {
                tissueTest.ImportDescription = value;
                RaisePropertyChanged("ImportDescription");
            }
        }

        [ListColumn(10)]
        public string LabNumber
        {
            get { return tissueTest.LabNumber; }
            set
            {
                tissueTest.LabNumber = value;
                RaisePropertyChanged("LabNumber");
            }
        }

        [ListColumn(11)]
        public string GrowthStage
        {
            get { return tissueTest.GrowthStage; }
            set
            {
                tissueTest.GrowthStage = value;
                RaisePropertyChanged("GrowthStage");
            }
        }

        /// <summary>
        /// Measured values are held as strings, percent elements at 100 to 107 and ppm elements at
        /// 108 to 115 and 118. Numbers 116 and 117 are not used in this class.
        /// </summary>
        [ListColumn(100)]
        public string Ca_Percent
        {
            get { return tissueTest.Ca_Percent; }
            set
            {
                tissueTest.Ca_Percent = value;
                RaisePropertyChanged("Ca_Percent");
            }
        }

        [ListColumn(102)]
        public string K_Percent
        {
            get { return tissueTest.K_Percent; }
            set
            {
                tissueTest.K_Percent = value;
                RaisePropertyChanged("K_Percent");
            }
        }

        [ListColumn(103)]
        public string Mg_Percent
        {
            get { return tissueTest.Mg_Percent; }
            set
            {
                tissueTest.Mg_Percent = value;
                RaisePropertyChanged("Mg_Percent");
            }
        }

        [ListColumn(104)]
        public string N_Percent
        {
            get { return tissueTest.N_Percent; }
            set
            {
                tissueTest.N_Percent = value;
                RaisePropertyChanged("N_Percent");
            }
        }

        [ListColumn(105)]
        public string Na_Percent
        {
            get { return tissueTest.Na_Percent; }
            set
            {
                tissueTest.Na_Percent = value;
                RaisePropertyChanged("Na_Percent");
            }
        }

        [ListColumn(106)]
        public string P_Percent
        {
            get { return tissueTest.P_Percent; }
            set
            {
                tissueTest.P_Percent = value;
                RaisePropertyChanged("P_Percent");
            }
        }

        [ListColumn(107)]
        public string S_Percent
        {
            get { return tissueTest.S_Percent; }
            set
            {
                tissueTest.S_Percent = value;
                RaisePropertyChanged("S_Percent");
            }
        }

        [ListColumn(101)]
        public string Cl_Percent
        {
            get { return tissueTest.Cl_Percent; }
            set
            {
                tissueTest.Cl_Percent = value;
                RaisePropertyChanged("Cl_Percent");
            }
        }

        [ListColumn(108)]
        public string B_ppm
        {
            get { return tissueTest.B_ppm; }
            set
            {
                tissueTest.B_ppm = value;
                RaisePropertyChanged("B_ppm");
            }
        }

        [ListColumn(109)]
        public string Cu_ppm
        {
            get { return tissueTest.Cu_ppm; }
            set
            {
                tissueTest.Cu_ppm = value;
                RaisePropertyChanged("Cu_ppm");
            }
        }

        [ListColumn(110)]
        public string Fe_ppm
        {
            get { return tissueTest.Fe_ppm; }
            set
            {
                tissueTest.Fe_ppm = value;
                RaisePropertyChanged("Fe_ppm");
            }
        }

        [ListColumn(111)]
        public string Mn_ppm
        {
            get { return tissueTest.Mn_ppm; }
            set
            {
                tissueTest.Mn_ppm = value;
                RaisePropertyChanged("Mn_ppm");
            }
        }

        [ListColumn(112)]
        public string Zn_ppm
        {
            get { return tissueTest.Zn_ppm; }
            set
            {
                tissueTest.Zn_ppm = value;
                RaisePropertyChanged("Zn_ppm");
            }
        }

        [ListColumn(113)]
        public string NO3N_ppm
        {
            get { return tissueTest.NO3N_ppm; }
            set
            {
                tissueTest.NO3N_ppm = value;
                RaisePropertyChanged("NO3N_ppm");
            }
        }

        [ListColumn(114)]
        public string Mo_ppm
        {
            get { return tissueTest.Mo_ppm; }
            set
            {
                tissueTest.Mo_ppm = value;
                RaisePropertyChanged("Mo_ppm");
            }
        }

        [ListColumn(115)]
        public string Al_ppm
        {
            get { return tissueTest.Al_ppm; }
            set
            {
                tissueTest.Al_ppm = value;
                RaisePropertyChanged("Al_ppm");
            }
        }

        /// <summary>
        /// Numbered 118 while the preceding ppm column is 115.
        /// </summary>
        [ListColumn(118)]
        public string N1_ppm
        {
            get { return tissueTest.N1_ppm; }
            set
            {
                tissueTest.N1_ppm = value;
                RaisePropertyChanged("N1_ppm");
            }
        }
        
        /// <summary>
        /// Interpretation columns run 200 to 215 in the same element order as the measured values,
        /// with Cl moved next to Ca at 201.
        /// </summary>
        [ListColumn(200)]
        public string Ca_Interp
        {
            get { return tissueTest.Ca_Interp; }
            set
            {
                tissueTest.Ca_Interp = value;
                RaisePropertyChanged("Ca_Interp");
            }
        }

        [ListColumn(201)]
        public string Cl_Interp
        {
            get { return tissueTest.Cl_Interp; }
            set
            {
                tissueTest.Cl_Interp = value;
                RaisePropertyChanged("Cl_Interp");
            }
        }

        [ListColumn(202)]
        public string K_Interp
        {
            get { return tissueTest.K_Interp; }
            set
            {
                tissueTest.K_Interp = value;
                RaisePropertyChanged("K_Interp");
            }
        }

        [ListColumn(203)]
        public string Mg_Interp
        {
            get { return tissueTest.Mg_Interp; }
            set
            {
                tissueTest.Mg_Interp = value;
                RaisePropertyChanged("Mg_Interp");
            }
        }

        [ListColumn(204)]
        public string N_Interp
        {
            get { return tissueTest.N_Interp; }
            set
            {
                tissueTest.N_Interp = value;
                RaisePropertyChanged("N_Interp");
            }
        }

        [ListColumn(205)]
        public string Na_Interp
        {
            get { return tissueTest.Na_Interp; }
            set
            {
                tissueTest.Na_Interp = value;
                RaisePropertyChanged("Na_Interp");
            }
        }

        [ListColumn(206)]
        public string P_Interp
        {
            get { return tissueTest.P_Interp; }
            set
            {
                tissueTest.P_Interp = value;
                RaisePropertyChanged("P_Interp");
            }
        }

        [ListColumn(207)]
        public string S_Interp
        {
            get { return tissueTest.S_Interp; }
            set
            {
                tissueTest.S_Interp = value;
                RaisePropertyChanged("S_Interp");
            }
        }

        [ListColumn(208)]
        public string B_Interp
        {
            get { return tissueTest.B_Interp; }
            set
            {
                tissueTest.B_Interp = value;
                RaisePropertyChanged("B_Interp");
            }
        }

        [ListColumn(209)]
        public string Cu_Interp
        {
            get { return tissueTest.Cu_Interp; }
            set
            {
                tissueTest.Cu_Interp = value;
                RaisePropertyChanged("Cu_Interp");
            }
        }

        [ListColumn(210)]
        public string Fe_Interp
        {
            get { return tissueTest.Fe_Interp; }
            set
            {
                tissueTest.Fe_Interp = value;
                RaisePropertyChanged("Fe_Interp");
            }
        }

        [ListColumn(211)]
        public string Mn_Interp
        {
            get { return tissueTest.Mn_Interp; }
            set
            {
                tissueTest.Mn_Interp = value;
                RaisePropertyChanged("Mn_Interp");
            }
        }

        [ListColumn(212)]
        public string Zn_Interp
        {
            get { return tissueTest.Zn_Interp; }
            set
            {
                tissueTest.Zn_Interp = value;
                RaisePropertyChanged("Zn_Interp");
            }
        }

        [ListColumn(213)]
        public string NO3N_Interp
        {
            get { return tissueTest.NO3N_Interp; }
            set
            {
                tissueTest.NO3N_Interp = value;
                RaisePropertyChanged("NO3N_Interp");
            }
        }

        /// <summary>
        /// The row property uses MO while the test property is Mo_Interp, and the notification
        /// carries the row's name, so bindings must use MO_Interp.
        /// </summary>
        [ListColumn(214)]
        public string MO_Interp
        {
            get { return tissueTest.Mo_Interp; }
            set
            {
                tissueTest.Mo_Interp = value;
                RaisePropertyChanged("MO_Interp");
            }
        }

        /// <summary>
        /// Same naming split as MO_Interp: the row exposes AL_Interp over the test's Al_Interp.
        /// </summary>
        [ListColumn(215)]
        public string AL_Interp
        {
            get { return tissueTest.Al_Interp; }
            set
            {
                tissueTest.Al_Interp = value;
                RaisePropertyChanged("AL_Interp");
            }
        }

        /// <summary>
        /// Low-bound columns run 300 to 315 and map one to one onto the test's _Low properties.
        /// </summary>
        [ListColumn(300)]
        public string Ca_Percent_Low
        {
            get { return tissueTest.Ca_Percent_Low; }
            set
            {
                tissueTest.Ca_Percent_Low = value;
                RaisePropertyChanged("Ca_Percent_Low");
            }
        }

        [ListColumn(301)]
        public string Cl_Percent_Low
        {
            get { return tissueTest.Cl_Percent_Low; }
            set
            {
                tissueTest.Cl_Percent_Low = value;
                RaisePropertyChanged("Cl_Percent_Low");
            }
        }

        [ListColumn(302)]
        public string K_Percent_Low
        {
            get { return tissueTest.K_Percent_Low; }
            set
            {
                tissueTest.K_Percent_Low = value;
                RaisePropertyChanged("K_Percent_Low");
            }
        }

        [ListColumn(303)]
        public string Mg_Percent_Low
        {
            get { return tissueTest.Mg_Percent_Low; }
            set
            {
                tissueTest.Mg_Percent_Low = value;
                RaisePropertyChanged("Mg_Percent_Low");
            }
        }

        [ListColumn(304)]
        public string N_Percent_Low
        {
            get { return tissueTest.N_Percent_Low; }
            set
            {
                tissueTest.N_Percent_Low = value;
                RaisePropertyChanged("N_Percent_Low");
            }
        }

        [ListColumn(305)]
        public string Na_Percent_Low
        {
            get { return tissueTest.Na_Percent_Low; }
            set
            {
                tissueTest.Na_Percent_Low = value;
                RaisePropertyChanged("Na_Percent_Low");
            }
        }

        [ListColumn(306)]
        public string P_Percent_Low
        {
            get { return tissueTest.P_Percent_Low; }
            set
            {
                tissueTest.P_Percent_Low = value;
                RaisePropertyChanged("P_Percent_Low");
            }
        }

        [ListColumn(307)]
        public string S_Percent_Low
        {
            get { return tissueTest.S_Percent_Low; }
            set
            {
                tissueTest.S_Percent_Low = value;
                RaisePropertyChanged("S_Percent_Low");
            }
        }

        [ListColumn(308)]
        public string B_ppm_Low
        {
            get { return tissueTest.B_ppm_Low; }
            set
            {
                tissueTest.B_ppm_Low = value;
                RaisePropertyChanged("B_ppm_Low");
            }
        }

        [ListColumn(309)]
        public string Cu_ppm_Low
        {
            get { return tissueTest.Cu_ppm_Low; }
            set
            {
                tissueTest.Cu_ppm_Low = value;
                RaisePropertyChanged("Cu_ppm_Low");
            }
        }

        [ListColumn(310)]
        public string Fe_ppm_Low
        {
            get { return tissueTest.Fe_ppm_Low; }
            set
            {
                tissueTest.Fe_ppm_Low = value;
                RaisePropertyChanged("Fe_ppm_Low");
            }
        }

        [ListColumn(311)]
        public string Mn_ppm_Low
        {
            get { return tissueTest.Mn_ppm_Low; }
            set
            {
                tissueTest.Mn_ppm_Low = value;
                RaisePropertyChanged("Mn_ppm_Low");
            }
        }

        [ListColumn(312)]
        public string Zn_ppm_Low
        {
            get { return tissueTest.Zn_ppm_Low; }
            set
            {
                tissueTest.Zn_ppm_Low = value;
                RaisePropertyChanged("Zn_ppm_Low");
            }
        }

        /// <summary>
        /// The row name drops the ppm part that the test property NO3N_ppm_Low carries, and the
        /// notification uses the row name.
        /// </summary>
        [ListColumn(313)]
        public string NO3N_Low
        {
            get { return tissueTest.NO3N_ppm_Low; }
            set
            {
                tissueTest.NO3N_ppm_Low = value;
                RaisePropertyChanged("NO3N_Low");
            }
        }

        /// <summary>
        /// Exposes the test's Mo_ppm_Low under the row name MO_Low.
        /// </summary>
        [ListColumn(314)]
        public string MO_Low
        {
            get { return tissueTest.Mo_ppm_Low; }
            set
            {
                tissueTest.Mo_ppm_Low = value;
                RaisePropertyChanged("MO_Low");
            }
        }

        /// <summary>
        /// Exposes the test's Al_ppm_Low under the row name AL_Low.
        /// </summary>
        [ListColumn(315)]
        public string AL_Low
        {
            get { return tissueTest.Al_ppm_Low; }
            set
            {
                tissueTest.Al_ppm_Low = value;
                RaisePropertyChanged("AL_Low");
            }
        }

        /// <summary>
        /// High-bound columns run 400 to 415, mirroring the low bounds plus 100.
        /// </summary>
        [ListColumn(400)]
        public string Ca_Percent_High
        {
            get { return tissueTest.Ca_Percent_High; }
            set
            {
                tissueTest.Ca_Percent_High = value;
                RaisePropertyChanged("Ca_Percent_High");
            }
        }

        [ListColumn(402)]
        public string K_Percent_High
        {
            get { return tissueTest.K_Percent_High; }
            set
            {
                tissueTest.K_Percent_High = value;
                RaisePropertyChanged("K_Percent_High");
            }
        }

        [ListColumn(403)]
        public string Mg_Percent_High
        {
            get { return tissueTest.Mg_Percent_High; }
            set
            {
                tissueTest.Mg_Percent_High = value;
                RaisePropertyChanged("Mg_Percent_High");
            }
        }

        [ListColumn(404)]
        public string N_Percent_High
        {
            get { return tissueTest.N_Percent_High; }
            set
            {
                tissueTest.N_Percent_High = value;
                RaisePropertyChanged("N_Percent_High");
            }
        }

        [ListColumn(405)]
        public string Na_Percent_High
        {
            get { return tissueTest.Na_Percent_High; }
            set
            {
                tissueTest.Na_Percent_High = value;
                RaisePropertyChanged("Na_Percent_High");
            }
        }

        [ListColumn(406)]
        public string P_Percent_High
        {
            get { return tissueTest.P_Percent_High; }
            set
            {
                tissueTest.P_Percent_High = value;
                RaisePropertyChanged("P_Percent_High");
            }
        }

        [ListColumn(407)]
        public string S_Percent_High
        {
            get { return tissueTest.S_Percent_High; }
            set
            {
                tissueTest.S_Percent_High = value;
                RaisePropertyChanged("S_Percent_High");
            }
        }

        /// <summary>
        /// Declared after S_Percent_High but numbered 401, so Cl sits next to Ca in the high group
        /// as it does in the other groups.
        /// </summary>
        [ListColumn(401)]
        public string Cl_Percent_High
        {
            get { return tissueTest.Cl_Percent_High; }
            set
            {
                tissueTest.Cl_Percent_High = value;
                RaisePropertyChanged("Cl_Percent_High");
            }
        }

        [ListColumn(408)]
        public string B_ppm_High
        {
            get { return tissueTest.B_ppm_High; }
            set
            {
                tissueTest.B_ppm_High = value;
                RaisePropertyChanged("B_ppm_High");
            }
        }

        [ListColumn(409)]
        public string Cu_ppm_High
        {
            get { return tissueTest.Cu_ppm_High; }
            set
            {
                tissueTest.Cu_ppm_High = value;
                RaisePropertyChanged("Cu_ppm_High");
            }
        }

        [ListColumn(410)]
        public string Fe_ppm_High
        {
            get { return tissueTest.Fe_ppm_High; }
            set
            {
                tissueTest.Fe_ppm_High = value;
                RaisePropertyChanged("Fe_ppm_High");
            }
        }

        [ListColumn(411)]
        public string Mn_ppm_High
        {
            get { return tissueTest.Mn_ppm_High; }
            set
            {
                tissueTest.Mn_ppm_High = value;
                RaisePropertyChanged("Mn_ppm_High");
            }
        }

        [ListColumn(412)]
        public string Zn_ppm_High
        {
            get { return tissueTest.Zn_ppm_High; }
            set
            {
                tissueTest.Zn_ppm_High = value;
                RaisePropertyChanged("Zn_ppm_High");
            }
        }

        /// <summary>
        /// The row drops ppm from the name while the test property is NO3N_ppm_High.
        /// </summary>
        [ListColumn(413)]
        public string NO3N_High
        {
            get { return tissueTest.NO3N_ppm_High; }
            set
            {
                tissueTest.NO3N_ppm_High = value;
                RaisePropertyChanged("NO3N_High");
            }
        }

        /// <summary>
        /// Exposes the test's Mo_ppm_High under the row name MO_High.
        /// </summary>
        [ListColumn(414)]
        public string MO_High
        {
            get { return tissueTest.Mo_ppm_High; }
            set
            {
                tissueTest.Mo_ppm_High = value;
                RaisePropertyChanged("MO_High");
            }
        }

        /// <summary>
        /// Exposes the test's Al_ppm_High under the row name AL_High.
        /// </summary>
        [ListColumn(415)]
        public string AL_High
        {
            get { return tissueTest.Al_ppm_High; }
            set
            {
                tissueTest.Al_ppm_High = value;
                RaisePropertyChanged("AL_High");
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns whatever the test's own Save reports. Values that live only on the row, such as
        /// a typed-in TissueTestSampleName, FieldName or ImportedBy, are not part of what is saved.
        /// </summary>
        public bool Save()
        {
            return tissueTest.Save();
        }

        /// <summary>
        /// Does not check DeleteCheckBox; the caller decides which rows to delete and gets the
        /// test's own result back.
        /// </summary>
        public bool Delete()
        {
            return tissueTest.Delete();
        }
        #endregion

    }
}
