/*
 * Wraps one stored soil test as an editable grid row, exposing nearly every measurement as a
 * bindable string that reads from and writes straight through to a SoilTest object. A row is built
 * with a soil test manager, and SetData must run before any property is touched. SetData creates
 * the SoilTest that every accessor uses, routes its dependent-update event to RefreshRequired, and
 * loads default sample depths. Field, field area and sample names are resolved lazily through
 * static caches shared by all rows. The default depths are also static and are reloaded only when
 * the company or farm changes. Dates are stored in UTC and shown in farm local time, report-date
 * edits are handed to the parent view model, and only Save and SetSoilTestDate save anything.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Collections.Concurrent;
using System.Windows;

namespace DalbeZo.Views.SoilTests.SoilTestsEditorWPF
{
	/// <summary>
	/// Each instance holds its own state: the wrapped record, cached display strings, the parent
	/// and the farm. The three name caches and the default sample depths are static, so every row
	/// in the process shares them.
	/// </summary>
	[SRDITransient]
	public class SoilTestRow : ViewModelBase
	{
		/// <summary>
		/// Injected manager. In this class it is read only by SetData, to fetch default sample
		/// depths for a company and farm.
		/// </summary>
		private ISoilTest_Manager evt;
		/// <summary>
		/// Assigned in SetData and null until then, so reading or setting any data property on a
		/// freshly constructed row throws a NullReferenceException.
		/// </summary>
		private SoilTest soilTest;
		private bool deleteCheckBox;
		/// <summary>
		/// Per-row copies of display text. A null or whitespace value means not yet resolved, so
		/// the matching getter falls back to the static cache and then to the record.
		/// </summary>
		private string fieldArea;
		private string fieldName;
		private string soilTestSampleName;
		/// <summary>
		/// Owning editor view model. Only the ReportDate setter uses it, to hand a date change on
		/// together with this row's FieldArea text.
		/// </summary>
		private SoilTestsEditor_ViewModel parent;
		/// <summary>
		/// Guid.Empty marks a selection that has not yet been read from the record; the getter
		/// fills it on first access.
		/// </summary>
		private Guid soilTestSampleNameSelectedValue;
		/// <summary>
		/// Passed to the farm time conversions used by ReportDate and ImportDate, which turn stored
		/// UTC values into farm local time and back.
		/// </summary>
		private Farm_Desktop farm;
		/// <summary>
		/// Static, keyed only by ID, and shared by all rows of all editors. Entries are added on
		/// first lookup, and nothing in this class removes or replaces them.
		/// </summary>
		public static ConcurrentDictionary<Guid, string> FieldNameCache = new ConcurrentDictionary<Guid, string>();
		/// <summary>
		/// Keyed by SoilTestFieldAreaID rather than the field ID, so two areas of the same field
		/// are cached separately.
		/// </summary>
		public static ConcurrentDictionary<Guid, string> FieldAreaCache = new ConcurrentDictionary<Guid, string>();
		/// <summary>
		/// Keyed by SoilTestSampleNameID. Only the SoilTestSampleName getter fills it; the
		/// selection setter does not.
		/// </summary>
		public static ConcurrentDictionary<Guid, string> SampleNameCache = new ConcurrentDictionary<Guid, string>();
		
		/// <summary>
		/// Both IDs start as fresh random GUIDs, which in practice cannot equal a real company or
		/// farm ID, so the first SetData call always takes the loading branch.
		/// </summary>
		private static Guid defaultSoilTestSampleDepthsCompanyID = Guid.NewGuid();
		private static Guid defaultSoilTestSampleDepthsFarmID = Guid.NewGuid();
		/// <summary>
		/// Default top depth, bottom depth and lab method for the company and farm loaded most
		/// recently; before the first load it is (0, 0, empty). Only labMethod is read here, by the
		/// SampleDepth setter and ValidateSampleDepth. Because the field is static, loading a row
		/// for another farm changes the lab method used by every existing row as well.
		/// </summary>
		private static (long topDepth, long bottomDepth, string labMethod) defaultSoilTestSampleDepths = (0, 0, string.Empty);

		/// <summary>
		/// Only stores the manager. The row stays unusable until SetData supplies the record, the
		/// farm and the parent.
		/// </summary>
		public SoilTestRow(ISoilTest_Manager soilTestManager)
		{
			evt = soilTestManager;
		}

		/// <summary>
		/// Binds this row to one soil test and its context. It builds the SoilTest, subscribes to
		/// its dependent updates, clears the delete tick, and keeps the farm and parent. It then
		/// refreshes the static default depths only when the company/farm pair differs from the
		/// pair loaded last.
		/// </summary>
		public void SetData(DBInfo dbinfo, Guid soilTestID, Company company, Farm_Desktop farm, SoilTestsEditor_ViewModel parent)
		{
			soilTest = new SoilTest(dbinfo, soilTestID);
			// Passes dependent-test updates on as this row's RefreshRequired event, so listeners
			// on the row hear about changes made to related tests.
			soilTest.DependentSoilTestUpdated += SoilTest_DependentSoilTestUpdated;
			// Set through the property rather than the field, so a bound view receives
			// PropertyChanged and unticks the box.
			DeleteCheckBox = false;
			this.farm = farm;
			
			this.parent = parent;

			// For this farm, were the defaults already loaded and saved for this company / farm combination?
			if (defaultSoilTestSampleDepthsCompanyID != company.CompanyID 
			    || defaultSoilTestSampleDepthsFarmID != farm.FarmID)
			{
				// The IDs are recorded only after this call returns. If the manager throws, the
				// old pair is kept, and the next SetData tries the query again.
				defaultSoilTestSampleDepths = evt.GetDefaultSoilTestSampleDepths(company, farm.FarmID);
				defaultSoilTestSampleDepthsCompanyID = company.CompanyID;
				defaultSoilTestSampleDepthsFarmID = farm.FarmID;
			}
		}

		/// <summary>
		/// Raised with this row as sender whenever the wrapped SoilTest reports that a dependent
		/// test was updated.
		/// </summary>
		public event EventHandler RefreshRequired;

		/// <summary>
		/// The null-conditional invoke makes raising with no subscribers a no-op. The method is
		/// virtual, so a derived row can add behaviour around the raise.
		/// </summary>
		protected virtual void RaiseRefreshRequired(EventArgs e)
		{
			RefreshRequired?.Invoke(this, e);
		}

		/// <summary>
		/// The SoilTest's own sender and arguments are dropped; listeners receive this row as
		/// sender and a fresh EventArgs.
		/// </summary>
		private void SoilTest_DependentSoilTestUpdated(object sender, EventArgs e)
		{
			RaiseRefreshRequired(new EventArgs());
		}

		/// <summary>
		/// Only holds the tick for the grid. Nothing in this class reads it, and Delete removes the
		/// record whether or not it is ticked.
		/// </summary>
		[ListColumn(-1, IsCaptionless = true, ReportWidth = -1)]
		public bool DeleteCheckBox
		{
			get
			{
				return deleteCheckBox;
			}
			set
			{
				deleteCheckBox = value;
				RaisePropertyChanged("DeleteCheckBox");
			}
		}

		/// <summary>
		/// Resolves the display name in three steps. It uses the row's own field first, then
		/// SampleNameCache by SoilTestSampleNameID, then a SoilTestSampleName built from the
		/// record's DBInfo and ID, whose name it caches for all rows. Example: the first row
		/// showing sample ID X builds the object; a second row with X hits the cache. The setter
		/// replaces only the row's text: it neither changes the record's ID nor raises
		/// PropertyChanged.
		/// </summary>
		[ListColumn(1, Caption = "Sample Name", Control = "ComboBox", ReportWidth = -1)]
		public string SoilTestSampleName
		{
			get
			{
				// The check is for whitespace, not just null, so a blank name counts as
				// unresolved. A sample whose stored name is blank is therefore looked up in the
				// cache on every read.
				if (string.IsNullOrWhiteSpace(soilTestSampleName))
				{
					// On a hit, the out argument writes the cached text straight into the row's
					// field; on a miss, TryGetValue sets that field to null before the lookup
					// below.
					if (!SampleNameCache.TryGetValue(soilTest.SoilTestSampleNameID, out soilTestSampleName))
					{
						var soilTestSampleNameObj = new SoilTestSampleName(soilTest.DBInfo, soilTest.SoilTestSampleNameID);
						soilTestSampleName = soilTestSampleNameObj.SampleName;
						// TryAdd keeps whichever value was cached first, so two rows resolving the
						// same ID at once cannot overwrite each other.
						SampleNameCache.TryAdd(soilTest.SoilTestSampleNameID, soilTestSampleName);
					}
				}
				return soilTestSampleName;
			}
			set
			{
				soilTestSampleName = value;
			}
		}
		/// <summary>
		/// Resolved like SoilTestSampleName, but keyed by FieldID and read from the record's Field.
		/// Unlike that setter, this one raises PropertyChanged. It writes only the row's field,
		/// never the cache or the record.
		/// </summary>
		[ListColumn(2, IsEditable=false, ReportWidth = -1)]
		public string FieldName
		{
			get
			{
				// As with the sample name, a cached blank value is treated as unresolved, so the
				// cache lookup repeats on each read.
				if (string.IsNullOrWhiteSpace(fieldName))
				{
					if (!FieldNameCache.TryGetValue(soilTest.FieldID, out fieldName))
					{
						fieldName = soilTest.Field.FieldName;
						FieldNameCache.TryAdd(soilTest.FieldID, fieldName);
					}
				}
				return fieldName;
			}
			set
			{
				fieldName = value;
				RaisePropertyChanged("FieldName");
			}
		}

		/// <summary>
		/// Resolved like FieldName, but keyed by SoilTestFieldAreaID and read from
		/// SoilTestFieldArea. The ReportDate setter also passes this text to the parent.
		/// </summary>
		[ListColumn(3, IsEditable=false, ReportWidth = -1)]
		public string FieldArea
		{
			get
			{
				if (string.IsNullOrWhiteSpace(fieldArea))
				{
					if (!FieldAreaCache.TryGetValue(soilTest.SoilTestFieldAreaID, out fieldArea))
					{
						fieldArea = soilTest.SoilTestFieldArea.FieldArea;
						FieldAreaCache.TryAdd(soilTest.SoilTestFieldAreaID, fieldArea);
					}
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
		/// The sample name ID chosen for the row. A copy is kept apart from the record so the
		/// setter can tell whether the choice has actually changed.
		/// </summary>
		public Guid SoilTestSampleNameSelectedValue
		{
			get
			{
				// Because Guid.Empty is the not-loaded marker, a record whose sample name ID is
				// itself empty is read again on every get.
				if (soilTestSampleNameSelectedValue == Guid.Empty)
				{
					soilTestSampleNameSelectedValue = soilTest.SoilTestSampleNameID;
				}
				return soilTestSampleNameSelectedValue;
			}
			set
			{
				// Check if the value has changed.
				// If so, we need to update the field and
				// field area for this sample name ID.

				if (soilTestSampleNameSelectedValue != value)
				{
					// The ID is written to the record first because the two reads below go through
					// it. The FieldName and FieldArea setters raise PropertyChanged but bypass the
					// static caches, which keep whatever text they already hold for those IDs.
					soilTest.SoilTestSampleNameID = value;
					FieldName = soilTest.Field.FieldName;
					FieldArea = soilTest.SoilTestFieldArea.FieldArea;
				}
				// Stored and announced even when unchanged. If the getter has never run, the
				// stored copy is Guid.Empty, so re-selecting the record's current ID still takes
				// the branch above and re-reads the field text.
				soilTestSampleNameSelectedValue = value;
				RaisePropertyChanged("SoilTestSampleNameSelectedValue");
			}
		}


		/// <summary>
		/// Writes the date as given, with no farm-local conversion, so callers must pass the stored
		/// UTC form that the ReportDate property converts from. Unlike the column setters, it saves
		/// at once and raises no PropertyChanged. The result of Save is discarded.
		/// </summary>
		public void SetSoilTestDate(DateTime date)
		{
			soilTest.ReportDate = date;
			soilTest.Save();
		}

		/// <summary>
		/// A direct pass-through to the record. It raises no PropertyChanged and leaves the
		/// selection copy and the cached field and name text untouched, unlike the
		/// SoilTestSampleNameSelectedValue setter.
		/// </summary>
		public Guid SoilTestSampleNameID
		{
			get
			{
				return soilTest.SoilTestSampleNameID;
			}
			set
			{
				soilTest.SoilTestSampleNameID = value;
			}
		}

		/// <summary>
		/// A plain pass-through. The setter changes only the in-memory record and notifies; the
		/// change is saved only when Save is later called.
		/// </summary>
		[ListColumn(10000, ReportWidth = -1)]
		public string ReportNumber
		{
			get
			{
				return soilTest.ReportNumber;
			}
			set
			{
				soilTest.ReportNumber = value;
				RaisePropertyChanged("ReportNumber");
			}
		}

		/// <summary>
		/// Shown in farm local time and stored in UTC. The setter never writes the record or raises
		/// PropertyChanged itself. When the converted value differs from the stored one, it asks
		/// the parent to update the multi-depth test, passing FieldArea with the old and new dates,
		/// both in farm local time.
		/// </summary>
		[ListColumn(8, ReportWidth = -1)]
		public DateTime ReportDate
		{
			get
			{
				return IFarm_Manager.ToFarmLocalTime(soilTest.ReportDate, farm);
			}
			set
			{
				var asUtc = IFarm_Manager.FarmLocalTimeToUtc(value, farm);
				// The comparison is made in UTC. Example: if the record holds 10:00 UTC and the
				// user re-enters the same local time, it converts back to 10:00 UTC, matches, and
				// nothing happens.
				if (soilTest.ReportDate != asUtc)
				{
					// The stored date is converted back to farm local time so both dates reach the
					// parent in the same frame as value. The record is untouched here, so the
					// getter keeps returning the stored date unless something else changes it.
					parent.UpdateSoilTestDateForMultiDepthTest(FieldArea, IFarm_Manager.ToFarmLocalTime(soilTest.ReportDate, farm), value);
				}
			}
		}

		/// <summary>
		/// Unlike ReportDate and ImportDate, this date is free text and is passed through with no
		/// time conversion or parsing.
		/// </summary>
		[ListColumn(9)]
		public string Sampling_Date
		{
			get
			{
				return soilTest.Sampling_Date;
			}
			set
			{
				soilTest.Sampling_Date = value;
				RaisePropertyChanged("Sampling_Date");
			}
		}

		/// <summary>
		/// The only numeric column wrapped here. It is a double with no range check, so zero,
		/// negative or over-100 values reach the record exactly as given.
		/// </summary>
		[ListColumn(10000, ReportWidth = -1)]
		public double PercentOfField
		{
			get
			{
				return soilTest.PercentOfField;
			}
			set
			{
				soilTest.PercentOfField = value;
				RaisePropertyChanged("PercentOfField");
			}
		}

		/// <summary>
		/// The import metadata columns pass through unchanged; ImportDate below is the only one
		/// that converts anything.
		/// </summary>
		[ListColumn(1600, ReportWidth = -1)]
		public string ImportPath
		{
			get
			{
				return soilTest.ImportPath;
			}
			set
			{
				soilTest.ImportPath = value;
				RaisePropertyChanged("ImportPath");
			}
		}

		[ListColumn(4, ReportWidth = -1)]
		public string ImportType
		{
			get
			{
				return soilTest.ImportType;
			}
			set
			{
				soilTest.ImportType = value;
				RaisePropertyChanged("ImportType");
			}
		}

		[ListColumn(10000, ReportWidth = -1)]
		public string ImportFileName
		{
			get
			{
				return soilTest.ImportFileName;
			}
			set
			{
				soilTest.ImportFileName = value;
				RaisePropertyChanged("ImportFileName");
			}
		}

		/// <summary>
		/// Converts in both directions. Unlike ReportDate, the setter writes the UTC value straight
		/// to the record and notifies, with no change check and no parent involvement.
		/// </summary>
		[ListColumn(5, ReportWidth = -1)]
		public DateTime ImportDate
		{
			get
			{
				return IFarm_Manager.ToFarmLocalTime(soilTest.ImportDate, farm);
			}
			set
			{
				soilTest.ImportDate = IFarm_Manager.FarmLocalTimeToUtc(value, farm);
				RaisePropertyChanged("ImportDate");
			}
		}

		[ListColumn(10, ReportWidth = -1)]
		public string ImportDescription
		{
			get
			{
				return soilTest.ImportDescription;
			}
			set
			{
				soilTest.ImportDescription = value;
				RaisePropertyChanged("ImportDescription");
			}
		}

		/// <summary>
		/// Held as text, so any string is accepted; no year is parsed or checked here.
		/// </summary>
		[ListColumn(11, ReportWidth = -1)]
		public string UseForNYear
		{
			get
			{
				return soilTest.UseForNYear;
			}
			set
			{
				soilTest.UseForNYear = value;
				RaisePropertyChanged("UseForNYear");
			}
		}

		/// <summary>
		/// ValidateMethod names ValidateSampleDepth by a string, so renaming either member means
		/// renaming the other.
		/// </summary>
		[ListColumn(20, ReportWidth = -1)]
		[ValidateMethod("ValidateSampleDepth")]
		public string SampleDepth
		{
			get
			{
				return soilTest.SampleDepth;
			}
			set
			{
				// Blank input and input that trims to "0" are stored exactly as typed. Input the
				// parser accepts, using the static default lab method, is rewritten by
				// CreateFormattedSampleDepth from the parsed top, bottom and lab method. Anything
				// the parser rejects is stored raw for ValidateSampleDepth to judge. Example: " 0
				// " trims to "0" and is kept as " 0 ".
				if (!string.IsNullOrWhiteSpace(value) &&
				    value.Trim() != "0" &&
				    SoilTestHelper.TryParseSoilTestSampleDepth(value, defaultSoilTestSampleDepths.labMethod, out var top,
					    out var bottom, out var labMethod))
					soilTest.SampleDepth = SoilTestHelper.CreateFormattedSampleDepth(top, bottom, labMethod);
				else
					soilTest.SampleDepth = value;

				// Raised on every set, including when the stored text did not change.
				RaisePropertyChanged("SampleDepth");
			}
		}

		/// <summary>
		/// Returns empty text when the stored depth is acceptable and a message otherwise. Accepted
		/// values are blank, "0", "standard" or "sub-soil" in any letter case after trimming, or
		/// anything the parser accepts. Example: "Sub-Soil " trims and lowercases to "sub-soil" and
		/// passes without parsing. The parser receives the lab method of whichever farm's defaults
		/// were loaded last.
		/// </summary>
		public string ValidateSampleDepth()
		{
			var errorMessage = string.Empty;
			// The checks short-circuit left to right, so the parser runs only when none of the
			// fixed spellings match. Its three out values are discarded; only its success matters.
			if (!string.IsNullOrWhiteSpace(SampleDepth)
			    && SampleDepth.Trim() != "0" && SampleDepth.Trim().ToLowerInvariant() != "standard"
			    && SampleDepth.Trim().ToLowerInvariant() != "sub-soil"
			    && !SoilTestHelper.TryParseSoilTestSampleDepth(SampleDepth, defaultSoilTestSampleDepths.labMethod,
				    out var topDepthInInches, out var bottomDepthInInches, out var labMethod))
				errorMessage = "Invalid sample depth. If you are unsure it should be set to either Standard or Sub-soil";

			return errorMessage;
		}

		#region Manually sorted data items

		/// <summary>
		/// From here to the end of the region, each property is a direct pass-through. The getter
		/// returns the record member of the same name, and the setter writes it and raises
		/// PropertyChanged with a string literal that must match the property name for bound views
		/// to update. None validate, convert or save.
		/// </summary>
		[ListColumn(150, Caption = "OM %", ReportWidth = 14)]
		public string OMPercent
		{
			get
			{
				return soilTest.OMPercent;
			}
			set
			{
				soilTest.OMPercent = value;
				RaisePropertyChanged("OMPercent");
			}
		}

		/// <summary>
		/// Carries the header "P (Other)". Like every value here it is a string, so it is never
		/// combined with the method-specific P columns such as P_Olsen or P_Colwell.
		/// </summary>
		[ListColumn(126, Caption = "P (Other)", ReportWidth = 12)]
		public string P
		{
			get
			{
				return soilTest.P;
			}
			set
			{
				soilTest.P = value;
				RaisePropertyChanged("P");
			}
		}

		/// <summary>
		/// Shares the first ListColumn number, 140, with pH_1To5Water. Both hold separate record
		/// values and are never reconciled.
		/// </summary>
		[ListColumn(140, ReportWidth = 12)]
		public string pH
		{
			get
			{
				return soilTest.pH;
			}
			set
			{
				soilTest.pH = value;
				RaisePropertyChanged("pH");
			}
		}

		[ListColumn(140, ReportWidth = 12)]
		public string pH_1To5Water
		{
			get
			{
				return soilTest.pH_1To5Water;
			}
			set
			{
				soilTest.pH_1To5Water = value;
				RaisePropertyChanged("pH_1To5Water");
			}
		}

		/// <summary>
		/// Captioned "N (lbs)", while NO3_0_6 is captioned "N (ppm)". The units live only in the
		/// captions; no conversion happens between the two.
		/// </summary>
		[ListColumn(100, Caption = "N (lbs)", ReportWidth = 20)]
		public string NO3
		{
			get
			{
				return soilTest.NO3;
			}
			set
			{
				soilTest.NO3 = value;
				RaisePropertyChanged("NO3");
			}
		}

		/// <summary>
		/// Kept separately from NO3. Neither column is summed into Total_N here, so editing one
		/// leaves the total as stored.
		/// </summary>
		[ListColumn(101, Caption = "N Sub-soil (lbs)", ReportWidth = 20)]
		public string NO3SubSoil
		{
			get
			{
				return soilTest.NO3SubSoil;
			}
			set
			{
				soilTest.NO3SubSoil = value;
				RaisePropertyChanged("NO3SubSoil");
			}
		}

		/// <summary>
		/// A stored value, not a sum. Changing NO3 or NO3SubSoil does not recompute it.
		/// </summary>
		[ListColumn(102, Caption = "Total N (lbs)", ReportWidth = 12)]
		public string Total_N
		{
			get
			{
				return soilTest.Total_N;
			}
			set
			{
				soilTest.Total_N = value;
				RaisePropertyChanged("Total_N");
			}
		}

		[ListColumn(103, Caption = "N (ppm)", ReportWidth = 20)]
		public string NO3_0_6
		{
			get
			{
				return soilTest.NO3_0_6;
			}
			set
			{
				soilTest.NO3_0_6 = value;
				RaisePropertyChanged("NO3_0_6");
			}
		}

		[ListColumn(104, Caption = "N Sub-soil (ppm)", ReportWidth = 20)]
		public string NO3_6_24
		{
			get
			{
				return soilTest.NO3_6_24;
			}
			set
			{
				soilTest.NO3_6_24 = value;
				RaisePropertyChanged("NO3_6_24");
			}
		}

		[ListColumn(130, ReportWidth = 20)]
		public string K
		{
			get
			{
				return soilTest.K;
			}
			set
			{
				soilTest.K = value;
				RaisePropertyChanged("K");
			}
		}

		/// <summary>
		/// Gives only the ListColumn number, so Caption and ReportWidth keep the attribute's
		/// defaults. The same applies to the other columns declared with a single argument.
		/// </summary>
		[ListColumn(131)]
		public string K_Colwell
		{
			get
			{
				return soilTest.K_Colwell;
			}
			set
			{
				soilTest.K_Colwell = value;
				RaisePropertyChanged("K_Colwell");
			}
		}

		[ListColumn(170, ReportWidth = 14)]
		public string Cu
		{
			get
			{
				return soilTest.Cu;
			}
			set
			{
				soilTest.Cu = value;
				RaisePropertyChanged("Cu");
			}
		}

		[ListColumn(190, ReportWidth = 16)]
		public string B
		{
			get
			{
				return soilTest.B;
			}
			set
			{
				soilTest.B = value;
				RaisePropertyChanged("B");
			}
		}

		[ListColumn(1102, ReportWidth = 17)]
		public string Mn
		{
			get
			{
				return soilTest.Mn;
			}
			set
			{
				soilTest.Mn = value;
				RaisePropertyChanged("Mn");
			}
		}

		/// <summary>
		/// The index columns, such as this one and Zn_Index, are stored text, not computed from the
		/// Mn or Zn readings.
		/// </summary>
		[ListColumn(1103)]
		public string Mn_Index
		{
			get
			{
				return soilTest.Mn_Index;
			}
			set
			{
				soilTest.Mn_Index = value;
				RaisePropertyChanged("Mn_Index");
			}
		}

		[ListColumn(180, ReportWidth = 16)]
		public string Zn
		{
			get
			{
				return soilTest.Zn;
			}
			set
			{
				soilTest.Zn = value;
				RaisePropertyChanged("Zn");
			}
		}

		[ListColumn(181)]
		public string Zn_Index
		{
			get
			{
				return soilTest.Zn_Index;
			}
			set
			{
				soilTest.Zn_Index = value;
				RaisePropertyChanged("Zn_Index");
			}
		}

		[ListColumn(110, Caption = "S lbs", ReportWidth = 14)]
		public string S
		{
			get
			{
				return soilTest.S;
			}
			set
			{
				soilTest.S = value;
				RaisePropertyChanged("S");
			}
		}

		/// <summary>
		/// The sulfur columns split pounds and ppm and topsoil and sub-soil into separate members;
		/// no conversion links any of them.
		/// </summary>
		[ListColumn(111, Caption = "S Sub-soil lbs", ReportWidth = 18)]
		public string S_SubSoil_lb
		{
			get
			{
				return soilTest.S_SubSoil_lb;
			}
			set
			{
				soilTest.S_SubSoil_lb = value;
				RaisePropertyChanged("S_SubSoil_lb");
			}
		}

		[ListColumn(112, Caption = "S ppm", ReportWidth = 14)]
		public string S_ppm
		{
			get
			{
				return soilTest.S_ppm;
			}
			set
			{
				soilTest.S_ppm = value;
				RaisePropertyChanged("S_ppm");
			}
		}

		[ListColumn(113, Caption = "S Sub-soil ppm", ReportWidth = 18)]
		public string S_SubSoil_ppm
		{
			get
			{
				return soilTest.S_SubSoil_ppm;
			}
			set
			{
				soilTest.S_SubSoil_ppm = value;
				RaisePropertyChanged("S_SubSoil_ppm");
			}
		}

		[ListColumn(114, Caption = "S (KCL) ppm", ReportWidth = 18)]
		public string S_KCL_ppm
		{
			get
			{
				return soilTest.S_KCL_ppm;
			}
			set
			{
				soilTest.S_KCL_ppm = value;
				RaisePropertyChanged("S_KCL_ppm");
			}
		}

		/// <summary>
		/// Uses 114, the same ListColumn number as S_KCL_ppm.
		/// </summary>
		[ListColumn(114, Caption = "S (MCP) ppm", ReportWidth = 18)]
		public string S_MCP_ppm
		{
			get
			{
				return soilTest.S_MCP_ppm;
			}
			set
			{
				soilTest.S_MCP_ppm = value;
				RaisePropertyChanged("S_MCP_ppm");
			}
		}

		[ListColumn(160, Caption = "Cl lbs", ReportWidth = 14)]
		public string Cl
		{
			get
			{
				return soilTest.Cl;
			}
			set
			{
				soilTest.Cl = value;
				RaisePropertyChanged("Cl");
			}
		}

		[ListColumn(161, Caption = "Cl ppm", ReportWidth = 14)]
		public string Cl_ppm
		{
			get
			{
				return soilTest.Cl_ppm;
			}
			set
			{
				soilTest.Cl_ppm = value;
				RaisePropertyChanged("Cl_ppm");
			}
		}

		[ListColumn(1120, ReportWidth = 10)]
		public string Mo_ppm
		{
			get
			{
				return soilTest.Mo_ppm;
			}
			set
			{
				soilTest.Mo_ppm = value;
				RaisePropertyChanged("Mo_ppm");
			}
		}

		[ListColumn(200, ReportWidth = 15)]
		public string Salinity
		{
			get
			{
				return soilTest.Salinity;
			}
			set
			{
				soilTest.Salinity = value;
				RaisePropertyChanged("Salinity");
			}
		}

		[ListColumn(202, ReportWidth = 15)]
		public string EC_Sat_Paste
		{
			get
			{
				return soilTest.EC_Sat_Paste;
			}
			set
			{
				soilTest.EC_Sat_Paste = value;
				RaisePropertyChanged("EC_Sat_Paste");
			}
		}

		/// <summary>
		/// Texture and Texture2 are independent strings; setting one leaves the other unchanged.
		/// </summary>
		[ListColumn(1202, ReportWidth = 25)]
		public string Texture
		{
			get
			{
				return soilTest.Texture;
			}
			set
			{
				soilTest.Texture = value;
				RaisePropertyChanged("Texture");
			}
		}

		[ListColumn(121, ReportWidth = 16)]
		public string BrayP1_ppm
		{
			get
			{
				return soilTest.BrayP1_ppm;
			}
			set
			{
				soilTest.BrayP1_ppm = value;
				RaisePropertyChanged("BrayP1_ppm");
			}
		}

		[ListColumn(1204)]
		public string Magnesium_ppm
		{
			get
			{
				return soilTest.Magnesium_ppm;
			}
			set
			{
				soilTest.Magnesium_ppm = value;
				RaisePropertyChanged("Magnesium_ppm");
			}
		}

		[ListColumn(1205)]
		public string Calcium_ppm
		{
			get
			{
				return soilTest.Calcium_ppm;
			}
			set
			{
				soilTest.Calcium_ppm = value;
				RaisePropertyChanged("Calcium_ppm");
			}
		}

		[ListColumn(1206)]
		public string Iron_ppm
		{
			get
			{
				return soilTest.Iron_ppm;
			}
			set
			{
				soilTest.Iron_ppm = value;
				RaisePropertyChanged("Iron_ppm");
			}
		}

		[ListColumn(1207, Caption = "Total Iron")]
		public string Total_Iron
		{
			get
			{
				return soilTest.Total_Iron;
			}
			set
			{
				soilTest.Total_Iron = value;
				RaisePropertyChanged("Total_Iron");
			}
		}

		[ListColumn(1208)]
		public string Aluminum_ppm
		{
			get
			{
				return soilTest.Aluminum_ppm;
			}
			set
			{
				soilTest.Aluminum_ppm = value;
				RaisePropertyChanged("Aluminum_ppm");
			}
		}

		[ListColumn(1209, Caption = "Total Aluminum")]
		public string Total_Aluminum
		{
			get
			{
				return soilTest.Total_Aluminum;
			}
			set
			{
				soilTest.Total_Aluminum = value;
				RaisePropertyChanged("Total_Aluminum");
			}
		}

		[ListColumn(1210)]
		public string Na_ppm
		{
			get
			{
				return soilTest.Na_ppm;
			}
			set
			{
				soilTest.Na_ppm = value;
				RaisePropertyChanged("Na_ppm");
			}
		}

		[ListColumn(1211, Caption = "Total Sodium")]
		public string Total_Sodium
		{
			get
			{
				return soilTest.Total_Sodium;
			}
			set
			{
				soilTest.Total_Sodium = value;
				RaisePropertyChanged("Total_Sodium");
			}
		}

		[ListColumn(128)]
		public string P_SaturationPercent
		{
			get
			{
				return soilTest.P_SaturationPercent;
			}
			set
			{
				soilTest.P_SaturationPercent = value;
				RaisePropertyChanged("P_SaturationPercent");
			}
		}

		[ListColumn(1300)]
		public string Mg_Percent
		{
			get
			{
				return soilTest.Mg_Percent;
			}
			set
			{
				soilTest.Mg_Percent = value;
				RaisePropertyChanged("Mg_Percent");
			}
		}

		[ListColumn(1301)]
		public string Ca_Percent
		{
			get
			{
				return soilTest.Ca_Percent;
			}
			set
			{
				soilTest.Ca_Percent = value;
				RaisePropertyChanged("Ca_Percent");
			}
		}

		[ListColumn(1302)]
		public string H_Percent
		{
			get
			{
				return soilTest.H_Percent;
			}
			set
			{
				soilTest.H_Percent = value;
				RaisePropertyChanged("H_Percent");
			}
		}

		[ListColumn(1303)]
		public string Na_Percent
		{
			get
			{
				return soilTest.Na_Percent;
			}
			set
			{
				soilTest.Na_Percent = value;
				RaisePropertyChanged("Na_Percent");
			}
		}

		[ListColumn(1304)]
		public string K_Percent
		{
			get
			{
				return soilTest.K_Percent;
			}
			set
			{
				soilTest.K_Percent = value;
				RaisePropertyChanged("K_Percent");
			}
		}

		[ListColumn(1401, ReportWidth = -1)]
		public string LabNumber
		{
			get
			{
				return soilTest.LabNumber;
			}
			set
			{
				soilTest.LabNumber = value;
				RaisePropertyChanged("LabNumber");
			}
		}
		
		[ListColumn(1500, ReportWidth = 12)]
		public string pH_Buffer
		{
			get
			{
				return soilTest.pH_Buffer;
			}
			set
			{
				soilTest.pH_Buffer = value;
				RaisePropertyChanged("pH_Buffer");
			}
		}

		[ListColumn(1501, ReportWidth = 12)]
		public string PH_Woodruff_Buffer
		{
			get
			{
				return soilTest.PH_Woodruff_Buffer;
			}
			set
			{
				soilTest.PH_Woodruff_Buffer = value;
				RaisePropertyChanged("PH_Woodruff_Buffer");
			}
		}

		/// <summary>
		/// Uses 1501, the same ListColumn number as PH_Woodruff_Buffer.
		/// </summary>
		[ListColumn(1501, ReportWidth = 12)]
		public string PH_Buffer_Sikora_2
		{
			get
			{
				return soilTest.PH_Buffer_Sikora_2;
			}
			set
			{
				soilTest.PH_Buffer_Sikora_2 = value;
				RaisePropertyChanged("PH_Buffer_Sikora_2");
			}
		}

		/// <summary>
		/// Captioned "K Per Mg Ratio". The value is stored, not derived from K_Percent and
		/// Mg_Percent, so editing those does not change it.
		/// </summary>
		[ListColumn(1502, Caption = "K Per Mg Ratio")]
		public string KperMg
		{
			get
			{
				return soilTest.KperMg;
			}
			set
			{
				soilTest.KperMg = value;
				RaisePropertyChanged("KperMg");
			}
		}

		/// <summary>
		/// CEC and CEC_pH_Corrected are separate stored values; neither is computed from the other
		/// here.
		/// </summary>
		[ListColumn(1503, ReportWidth = 12)]
		public string CEC
		{
			get
			{
				return soilTest.CEC;
			}
			set
			{
				soilTest.CEC = value;
				RaisePropertyChanged("CEC");
			}
		}

		[ListColumn(1504, ReportWidth = 12)]
		public string pH_KCL
		{
			get
			{
				return soilTest.pH_KCL;
			}
			set
			{
				soilTest.pH_KCL = value;
				RaisePropertyChanged("pH_KCL");
			}
		}

		[ListColumn(1505, ReportWidth = 12)]
		public string T_Value
		{
			get
			{
				return soilTest.T_Value;
			}
			set
			{
				soilTest.T_Value = value;
				RaisePropertyChanged("T_Value");
			}
		}

		[ListColumn(201, Caption = "Salinity Sub-soil", ReportWidth = 25)]
		public string SalinitySubSoil
		{
			get
			{
				return soilTest.SalinitySubSoil;
			}
			set
			{
				soilTest.SalinitySubSoil = value;
				RaisePropertyChanged("SalinitySubSoil");
			}
		}

		[ListColumn(120, Caption = "P-Olsen", ReportWidth = 18)]
		public string P_Olsen
		{
			get
			{
				return soilTest.P_Olsen;
			}
			set
			{
				soilTest.P_Olsen = value;
				RaisePropertyChanged("P_Olsen");
			}
		}

		[ListColumn(123, Caption = "P-MK", ReportWidth = 18)]
		public string P_MK
		{
			get
			{
				return soilTest.P_MK;
			}
			set
			{
				soilTest.P_MK = value;
				RaisePropertyChanged("P_MK");
			}
		}

		[ListColumn(1703, ReportWidth = 12)]
		public string VAST
		{
			get
			{
				return soilTest.VAST;
			}
			set
			{
				soilTest.VAST = value;
				RaisePropertyChanged("VAST");
			}
		}

		[ListColumn(1704, ReportWidth = 12)]
		public string SLAN
		{
			get
			{
				return soilTest.SLAN;
			}
			set
			{
				soilTest.SLAN = value;
				RaisePropertyChanged("SLAN");
			}
		}

		[ListColumn(1705, ReportWidth = 18)]
		public string ExcessLime
		{
			get
			{
				return soilTest.ExcessLime;
			}
			set
			{
				soilTest.ExcessLime = value;
				RaisePropertyChanged("ExcessLime");
			}
		}

		[ListColumn(1706, ReportWidth = 18)]
		public string Excess_Lime_Rating
		{
			get
			{
				return soilTest.Excess_Lime_Rating;
			}
			set
			{
				soilTest.Excess_Lime_Rating = value;
				RaisePropertyChanged("Excess_Lime_Rating");
			}
		}

		[ListColumn(1707, Caption = "pH Sub-soil", ReportWidth = 12)]
		public string PH_SubSoil
		{
			get
			{
				return soilTest.PH_SubSoil;
			}
			set
			{
				soilTest.PH_SubSoil = value;
				RaisePropertyChanged("PH_SubSoil");
			}
		}

		/// <summary>
		/// Uses 1707, the same ListColumn number as PH_SubSoil, and is captioned "Solvita/HT3".
		/// </summary>
		[ListColumn(1707, Caption = "Solvita/HT3", ReportWidth = 12)]
		public string Solvita
		{
			get
			{
				return soilTest.Solvita;
			}
			set
			{
				soilTest.Solvita = value;
				RaisePropertyChanged("Solvita");
			}
		}
		
		[ListColumn(1708, ReportWidth = 20)]
		public string H2O_Nitrate
		{
			get
			{
				return soilTest.H2O_Nitrate;
			}
			set
			{
				soilTest.H2O_Nitrate = value;
				RaisePropertyChanged("H2O_Nitrate");
			}
		}

		[ListColumn(1709, ReportWidth = 26)]
		public string H2O_Ammoniacal
		{
			get
			{
				return soilTest.H2O_Ammoniacal;
			}
			set
			{
				soilTest.H2O_Ammoniacal = value;
				RaisePropertyChanged("H2O_Ammoniacal");
			}
		}

		[ListColumn(1710, ReportWidth = 20)]
		public string KCL_Nitrate
		{
			get
			{
				return soilTest.KCL_Nitrate;
			}
			set
			{
				soilTest.KCL_Nitrate = value;
				RaisePropertyChanged("KCL_Nitrate");
			}
		}

		[ListColumn(1711, ReportWidth = 26)]
		public string KCL_Ammoniacal
		{
			get
			{
				return soilTest.KCL_Ammoniacal;
			}
			set
			{
				soilTest.KCL_Ammoniacal = value;
				RaisePropertyChanged("KCL_Ammoniacal");
			}
		}

		/// <summary>
		/// Captioned "C:N Ratio" and stored as entered, with no computation from the carbon or
		/// nitrogen columns.
		/// </summary>
		[ListColumn(1712, Caption = "C:N Ratio", ReportWidth = 18)]
		public string CN_Ratio
		{
			get
			{
				return soilTest.CN_Ratio;
			}
			set
			{
				soilTest.CN_Ratio = value;
				RaisePropertyChanged("CN_Ratio");
			}
		}

		[ListColumn(1713, Caption = "Organic N-WEON", ReportWidth = 26)]
		public string Organic_N_WEON
		{
			get
			{
				return soilTest.Organic_N_WEON;
			}
			set
			{
				soilTest.Organic_N_WEON = value;
				RaisePropertyChanged("Organic_N_WEON");
			}
		}

		[ListColumn(1714, ReportWidth = 20)]
		public string Inorganic_N
		{
			get
			{
				return soilTest.Inorganic_N;
			}
			set
			{
				soilTest.Inorganic_N = value;
				RaisePropertyChanged("Inorganic_N");
			}
		}

		[ListColumn(1715, Caption = "Mac WEON", ReportWidth = 18)]
		public string MacWEON
		{
			get
			{
				return soilTest.MacWEON;
			}
			set
			{
				soilTest.MacWEON = value;
				RaisePropertyChanged("MacWEON");
			}
		}

		[ListColumn(1716, ReportWidth = 14)]
		public string WEOC
		{
			get
			{
				return soilTest.WEOC;
			}
			set
			{
				soilTest.WEOC = value;
				RaisePropertyChanged("WEOC");
			}
		}

		[ListColumn(1717, ReportWidth = 30)]
		public string Total_Est_N_Release
		{
			get
			{
				return soilTest.Total_Est_N_Release;
			}
			set
			{
				soilTest.Total_Est_N_Release = value;
				RaisePropertyChanged("Total_Est_N_Release");
			}
		}

		[ListColumn(1718, ReportWidth = 22)]
		public string Total_P_H3A
		{
			get
			{
				return soilTest.Total_P_H3A;
			}
			set
			{
				soilTest.Total_P_H3A = value;
				RaisePropertyChanged("Total_P_H3A");
			}
		}

		[ListColumn(1719, ReportWidth = 26)]
		public string Inorganic_P_H3A
		{
			get
			{
				return soilTest.Inorganic_P_H3A;
			}
			set
			{
				soilTest.Inorganic_P_H3A = value;
				RaisePropertyChanged("Inorganic_P_H3A");
			}
		}

		[ListColumn(1720, ReportWidth = 22)]
		public string Organic_P_H3A
		{
			get
			{
				return soilTest.Organic_P_H3A;
			}
			set
			{
				soilTest.Organic_P_H3A = value;
				RaisePropertyChanged("Organic_P_H3A");
			}
		}

		[ListColumn(1721, ReportWidth = 24)]
		public string Available_P2O5
		{
			get
			{
				return soilTest.Available_P2O5;
			}
			set
			{
				soilTest.Available_P2O5 = value;
				RaisePropertyChanged("Available_P2O5");
			}
		}

		[ListColumn(1800, ReportWidth = 14)]
		public string K_H3A
		{
			get
			{
				return soilTest.K_H3A;
			}
			set
			{
				soilTest.K_H3A = value;
				RaisePropertyChanged("K_H3A");
			}
		}

		[ListColumn(1801, ReportWidth = 14)]
		public string Ca_H3A
		{
			get
			{
				return soilTest.Ca_H3A;
			}
			set
			{
				soilTest.Ca_H3A = value;
				RaisePropertyChanged("Ca_H3A");
			}
		}

		[ListColumn(1802, Caption = "Ca-Sat", ReportWidth = 14)]
		public string Ca_Sat
		{
			get
			{
				return soilTest.Ca_Sat;
			}
			set
			{
				soilTest.Ca_Sat = value;
				RaisePropertyChanged("Ca_Sat");
			}
		}

		/// <summary>
		/// Ca_Sat, Mg_Sat, Na_Sat and Al_Sat_Percent all use ListColumn number 1802, each with its
		/// own caption.
		/// </summary>
		[ListColumn(1802, Caption = "Mg-Sat", ReportWidth = 14)]
		public string Mg_Sat
		{
			get
			{
				return soilTest.Mg_Sat;
			}
			set
			{
				soilTest.Mg_Sat = value;
				RaisePropertyChanged("Mg_Sat");
			}
		}

		[ListColumn(1802, Caption = "Na-Sat", ReportWidth = 14)]
		public string Na_Sat
		{
			get
			{
				return soilTest.Na_Sat;
			}
			set
			{
				soilTest.Na_Sat = value;
				RaisePropertyChanged("Na_Sat");
			}
		}

		[ListColumn(1802, Caption = "Al-Sat-Percent", ReportWidth = 14)]
		public string Al_Sat_Percent
		{
			get
			{
				return soilTest.Al_Sat_Percent;
			}
			set
			{
				soilTest.Al_Sat_Percent = value;
				RaisePropertyChanged("Al_Sat_Percent");
			}
		}

		[ListColumn(1803, ReportWidth = 16)]
		public string Fe_H3A
		{
			get
			{
				return soilTest.Fe_H3A;
			}
			set
			{
				soilTest.Fe_H3A = value;
				RaisePropertyChanged("Fe_H3A");
			}
		}

		[ListColumn(1804, ReportWidth = 16)]
		public string Al_H3A
		{
			get
			{
				return soilTest.Al_H3A;
			}
			set
			{
				soilTest.Al_H3A = value;
				RaisePropertyChanged("Al_H3A");
			}
		}

		/// <summary>
		/// Uses 1804, the same ListColumn number as Al_H3A.
		/// </summary>
		[ListColumn(1804, ReportWidth = 16)]
		public string Mg_H3A
		{
			get
			{
				return soilTest.Mg_H3A;
			}
			set
			{
				soilTest.Mg_H3A = value;
				RaisePropertyChanged("Mg_H3A");
			}
		}

		[ListColumn(1805)]
		public string Na_H3A
		{
			get
			{
				return soilTest.Na_H3A;
			}
			set
			{
				soilTest.Na_H3A = value;
				RaisePropertyChanged("Na_H3A");
			}
		}

		[ListColumn(1806)]
		public string S_H3A
		{
			get
			{
				return soilTest.S_H3A;
			}
			set
			{
				soilTest.S_H3A = value;
				RaisePropertyChanged("S_H3A");
			}
		}

		[ListColumn(1807, ReportWidth = 24)]
		public string Fe_and_Al_Factor
		{
			get
			{
				return soilTest.Fe_and_Al_Factor;
			}
			set
			{
				soilTest.Fe_and_Al_Factor = value;
				RaisePropertyChanged("Fe_and_Al_Factor");
			}
		}

		[ListColumn(1900, ReportWidth = -1)]
		public string CropStage
		{
			get
			{
				return soilTest.CropStage;
			}
			set
			{
				soilTest.CropStage = value;
				RaisePropertyChanged("CropStage");
			}
		}

		/// <summary>
		/// Held as a string and passed through unchanged; it is not treated as a Guid or looked up
		/// anywhere in this class.
		/// </summary>
		[ListColumn(1901, ReportWidth = -1)]
		public string ZoneID
		{
			get
			{
				return soilTest.ZoneID;
			}
			set
			{
				soilTest.ZoneID = value;
				RaisePropertyChanged("ZoneID");
			}
		}

		[ListColumn(1902, ReportWidth = -1)]
		public string LayerID
		{
			get
			{
				return soilTest.LayerID;
			}
			set
			{
				soilTest.LayerID = value;
				RaisePropertyChanged("LayerID");
			}
		}

		[ListColumn(1903, ReportWidth = -1)]
		public string SampleID
		{
			get
			{
				return soilTest.SampleID;
			}
			set
			{
				soilTest.SampleID = value;
				RaisePropertyChanged("SampleID");
			}
		}

		[ListColumn(1904, ReportWidth = -1)]
		public string TestPackage
		{
			get
			{
				return soilTest.TestPackage;
			}
			set
			{
				soilTest.TestPackage = value;
				RaisePropertyChanged("TestPackage");
			}
		}

		/// <summary>
		/// Sand, silt, gravel and clay percentages are stored independently, with no check that
		/// they total 100.
		/// </summary>
		[ListColumn(1997)]
		public string Sand_Percent
		{
			get
			{
				return soilTest.Sand_Percent;
			}
			set
			{
				soilTest.Sand_Percent = value;
				RaisePropertyChanged("Sand_Percent");
			}
		}

		[ListColumn(1998)]
		public string Silt_Percent
		{
			get
			{
				return soilTest.Silt_Percent;
			}
			set
			{
				soilTest.Silt_Percent = value;
				RaisePropertyChanged("Silt_Percent");
			}
		}

		[ListColumn(1999)]
		public string Gravel_Percent
		{
			get
			{
				return soilTest.Gravel_Percent;
			}
			set
			{
				soilTest.Gravel_Percent = value;
				RaisePropertyChanged("Gravel_Percent");
			}
		}

		[ListColumn(3001)]
		public string Clay_Percent
		{
			get
			{
				return soilTest.Clay_Percent;
			}
			set
			{
				soilTest.Clay_Percent = value;
				RaisePropertyChanged("Clay_Percent");
			}
		}

		[ListColumn(3002)]
		public string Exch_Acid_KCl
		{
			get
			{
				return soilTest.Exch_Acid_KCl;
			}
			set
			{
				soilTest.Exch_Acid_KCl = value;
				RaisePropertyChanged("Exch_Acid_KCl");
			}
		}

		[ListColumn(3003)]
		public string Acid_Sat
		{
			get
			{
				return soilTest.Acid_Sat;
			}
			set
			{
				soilTest.Acid_Sat = value;
				RaisePropertyChanged("Acid_Sat");
			}
		}

		/// <summary>
		/// The ratio columns (Ca_Colon_Mg, Ca_Plus_Mg_Over_K, Mg_Colon_K, Na_Colon_K) are stored as
		/// entered, so editing a cation column never refreshes them.
		/// </summary>
		[ListColumn(3004)]
		public string Ca_Colon_Mg
		{
			get
			{
				return soilTest.Ca_Colon_Mg;
			}
			set
			{
				soilTest.Ca_Colon_Mg = value;
				RaisePropertyChanged("Ca_Colon_Mg");
			}
		}

		/// <summary>
		/// Captioned "(Ca+Mg)/K". It is not calculated from Calcium_ppm, Magnesium_ppm or K here.
		/// </summary>
		[ListColumn(3005, Caption = "(Ca+Mg)/K")]
		public string Ca_Plus_Mg_Over_K
		{
			get
			{
				return soilTest.Ca_Plus_Mg_Over_K;
			}
			set
			{
				soilTest.Ca_Plus_Mg_Over_K = value;
				RaisePropertyChanged("Ca_Plus_Mg_Over_K");
			}
		}

		[ListColumn(3006)]
		public string Mg_Colon_K
		{
			get
			{
				return soilTest.Mg_Colon_K;
			}
			set
			{
				soilTest.Mg_Colon_K = value;
				RaisePropertyChanged("Mg_Colon_K");
			}
		}

		[ListColumn(3007)]
		public string S_Value
		{
			get
			{
				return soilTest.S_Value;
			}
			set
			{
				soilTest.S_Value = value;
				RaisePropertyChanged("S_Value");
			}
		}

		[ListColumn(3008)]
		public string Na_Colon_K
		{
			get
			{
				return soilTest.Na_Colon_K;
			}
			set
			{
				soilTest.Na_Colon_K = value;
				RaisePropertyChanged("Na_Colon_K");
			}
		}

		[ListColumn(3009)]
		public string Density
		{
			get
			{
				return soilTest.Density;
			}
			set
			{
				soilTest.Density = value;
				RaisePropertyChanged("Density");
			}
		}

		[ListColumn(5000, Caption = "P. Environmental Risk Index")]
		public string P_Environmental_Risk_Index
		{
			get
			{
				return soilTest.P_Environmental_Risk_Index;
			}
			set
			{
				soilTest.P_Environmental_Risk_Index = value;
				RaisePropertyChanged("P_Environmental_Risk_Index");
			}
		}

		[ListColumn(5001, Caption = "Grass Tetany Risk Index")]
		public string Grass_Tetany_Risk_Index
		{
			get
			{
				return soilTest.Grass_Tetany_Risk_Index;
			}
			set
			{
				soilTest.Grass_Tetany_Risk_Index = value;
				RaisePropertyChanged("Grass_Tetany_Risk_Index");
			}
		}
		
		[ListColumn(5002, Caption = "Soil Colour")]
		public string SoilColour
		{
			get
			{
				return soilTest.SoilColour;
			}
			set
			{
				soilTest.SoilColour = value;
				RaisePropertyChanged("SoilColour");
			}
		}

		[ListColumn(129)]
		public string P_Percent_Rate
		{
			get
			{
				return soilTest.P_Percent_Rate;
			}
			set
			{
				soilTest.P_Percent_Rate = value;
				RaisePropertyChanged("P_Percent_Rate");
			}
		}

		[ListColumn(3011)]
		public string Al_Percent
		{
			get
			{
				return soilTest.Al_Percent;
			}
			set
			{
				soilTest.Al_Percent = value;
				RaisePropertyChanged("Al_Percent");
			}
		}

		[ListColumn(3012)]
		public string Al_Percent_Rate
		{
			get
			{
				return soilTest.Al_Percent_Rate;
			}
			set
			{
				soilTest.Al_Percent_Rate = value;
				RaisePropertyChanged("Al_Percent_Rate");
			}
		}

		[ListColumn(3013)]
		public string Gfi
		{
			get
			{
				return soilTest.Gfi;
			}
			set
			{
				soilTest.Gfi = value;
				RaisePropertyChanged("Gfi");
			}
		}

		[ListColumn(125)]
		public string P_Kelowna
		{
			get
			{
				return soilTest.P_Kelowna;
			}
			set
			{
				soilTest.P_Kelowna = value;
				RaisePropertyChanged("P_Kelowna");
			}
		}

		[ListColumn(124)]
		public string P_Mehlich_3
		{
			get
			{
				return soilTest.P_Mehlich_3;
			}
			set
			{
				soilTest.P_Mehlich_3 = value;
				RaisePropertyChanged("P_Mehlich_3");
			}
		}

		/// <summary>
		/// Uses 123, the same ListColumn number as P_MK.
		/// </summary>
		[ListColumn(123)]
		public string P_Mehlich_2
		{
			get
			{
				return soilTest.P_Mehlich_2;
			}
			set
			{
				soilTest.P_Mehlich_2 = value;
				RaisePropertyChanged("P_Mehlich_2");
			}
		}

		[ListColumn(3014)]
		public string Co
		{
			get
			{
				return soilTest.Co;
			}
			set
			{
				soilTest.Co = value;
				RaisePropertyChanged("Co");
			}
		}

		[ListColumn(3015)]
		public string Cr
		{
			get
			{
				return soilTest.Cr;
			}
			set
			{
				soilTest.Cr = value;
				RaisePropertyChanged("Cr");
			}
		}

		[ListColumn(3016)]
		public string Ni
		{
			get
			{
				return soilTest.Ni;
			}
			set
			{
				soilTest.Ni = value;
				RaisePropertyChanged("Ni");
			}
		}

		[ListColumn(3017)]
		public string Pb
		{
			get
			{
				return soilTest.Pb;
			}
			set
			{
				soilTest.Pb = value;
				RaisePropertyChanged("Pb");
			}
		}

		[ListColumn(3018)]
		public string Carbonate_Percent
		{
			get
			{
				return soilTest.Carbonate_Percent;
			}
			set
			{
				soilTest.Carbonate_Percent = value;
				RaisePropertyChanged("Carbonate_Percent");
			}
		}

		[ListColumn(122)]
		public string BrayP2_ppm
		{
			get
			{
				return soilTest.BrayP2_ppm;
			}
			set
			{
				soilTest.BrayP2_ppm = value;
				RaisePropertyChanged("BrayP2_ppm");
			}
		}

		/// <summary>
		/// Uses 3018, the same ListColumn number as Carbonate_Percent.
		/// </summary>
		[ListColumn(3018)]
		public string WETK
		{
			get
			{
				return soilTest.WETK;
			}
			set
			{
				soilTest.WETK = value;
				RaisePropertyChanged("WETK");
			}
		}

		[ListColumn(3019)]
		public string Silicon_Supplementary
		{
			get
			{
				return soilTest.Silicon_Supplementary;
			}
			set
			{
				soilTest.Silicon_Supplementary = value;
				RaisePropertyChanged("Silicon_Supplementary");
			}
		}

		[ListColumn(3020, Caption = "Clay MIR")]
		public string Clay_MIR
		{
			get
			{
				return soilTest.Clay_MIR;
			}
			set
			{
				soilTest.Clay_MIR = value;
				RaisePropertyChanged("Clay_MIR");
			}
		}

		[ListColumn(3021, Caption = "OM MIR")]
		public string OM_MIR
		{
			get
			{
				return soilTest.OM_MIR;
			}
			set
			{
				soilTest.OM_MIR = value;
				RaisePropertyChanged("OM_MIR");
			}
		}

		[ListColumn(3022)]
		public string N_Category
		{
			get
			{
				return soilTest.N_Category;
			}
			set
			{
				soilTest.N_Category = value;
				RaisePropertyChanged("N_Category");
			}
		}

		[ListColumn(3023)]
		public string N_Volatilization
		{
			get
			{
				return soilTest.N_Volatilization;
			}
			set
			{
				soilTest.N_Volatilization = value;
				RaisePropertyChanged("N_Volatilization");
			}
		}

		[ListColumn(3024)]
		public string Reserve_K
		{
			get
			{
				return soilTest.Reserve_K;
			}
			set
			{
				soilTest.Reserve_K = value;
				RaisePropertyChanged("Reserve_K");
			}
		}

		[ListColumn(3025)]
		public string Yield_Target
		{
			get
			{
				return soilTest.Yield_Target;
			}
			set
			{
				soilTest.Yield_Target = value;
				RaisePropertyChanged("Yield_Target");
			}
		}

		[ListColumn(3026)]
		public string Crop
		{
			get
			{
				return soilTest.Crop;
			}
			set
			{
				soilTest.Crop = value;
				RaisePropertyChanged("Crop");
			}
		}

		[ListColumn(3027)]
		public string PH_CaCl2
		{
			get
			{
				return soilTest.PH_CaCl2;
			}
			set
			{
				soilTest.PH_CaCl2 = value;
				RaisePropertyChanged("PH_CaCl2");
			}
		}

		[ListColumn(3028)]
		public string Organic_Carbon
		{
			get
			{
				return soilTest.Organic_Carbon;
			}
			set
			{
				soilTest.Organic_Carbon = value;
				RaisePropertyChanged("Organic_Carbon");
			}
		}

		[ListColumn(3029)]
		public string Texture2
		{
			get
			{
				return soilTest.Texture2;
			}
			set
			{
				soilTest.Texture2 = value;
				RaisePropertyChanged("Texture2");
			}
		}

		[ListColumn(3030)]
		public string NH4
		{
			get
			{
				return soilTest.NH4;
			}
			set
			{
				soilTest.NH4 = value;
				RaisePropertyChanged("NH4");
			}
		}

		[ListColumn(127)]
		public string P_Colwell
		{
			get
			{
				return soilTest.P_Colwell;
			}
			set
			{
				soilTest.P_Colwell = value;
				RaisePropertyChanged("P_Colwell");
			}
		}

		[ListColumn(3032)]
		public string PBI_PCol
		{
			get
			{
				return soilTest.PBI_PCol;
			}
			set
			{
				soilTest.PBI_PCol = value;
				RaisePropertyChanged("PBI_PCol");
			}
		}

		[ListColumn(3033)]
		public string Ca_cmol
		{
			get
			{
				return soilTest.Ca_cmol;
			}
			set
			{
				soilTest.Ca_cmol = value;
				RaisePropertyChanged("Ca_cmol");
			}
		}

		[ListColumn(3034)]
		public string Mg_cmol
		{
			get
			{
				return soilTest.Mg_cmol;
			}
			set
			{
				soilTest.Mg_cmol = value;
				RaisePropertyChanged("Mg_cmol");
			}
		}

		[ListColumn(3035)]
		public string K_cmol
		{
			get
			{
				return soilTest.K_cmol;
			}
			set
			{
				soilTest.K_cmol = value;
				RaisePropertyChanged("K_cmol");
			}
		}

		[ListColumn(3036)]
		public string Na_cmol
		{
			get
			{
				return soilTest.Na_cmol;
			}
			set
			{
				soilTest.Na_cmol = value;
				RaisePropertyChanged("Na_cmol");
			}
		}

		[ListColumn(3037)]
		public string Al_cmol
		{
			get
			{
				return soilTest.Al_cmol;
			}
			set
			{
				soilTest.Al_cmol = value;
				RaisePropertyChanged("Al_cmol");
			}
		}

		[ListColumn(3038)]
		public string GTRI
		{
			get
			{
				return soilTest.GTRI;
			}
			set
			{
				soilTest.GTRI = value;
				RaisePropertyChanged("GTRI");
			}
		}

		/// <summary>
		/// Uses 3038, the same ListColumn number as GTRI.
		/// </summary>
		[ListColumn(3038)]
		public string ECR
		{
			get
			{
				return soilTest.ECR;
			}
			set
			{
				soilTest.ECR = value;
				RaisePropertyChanged("ECR");
			}
		}

		[ListColumn(3039)]
		public string Exchangeable_Acidity
		{
			get
			{
				return soilTest.Exchangeable_Acidity;
			}
			set
			{
				soilTest.Exchangeable_Acidity = value;
				RaisePropertyChanged("Exchangeable_Acidity");
			}
		}

		[ListColumn(3040)]
		public string Exchangeable_Al
		{
			get
			{
				return soilTest.Exchangeable_Al;
			}
			set
			{
				soilTest.Exchangeable_Al = value;
				RaisePropertyChanged("Exchangeable_Al");
			}
		}

		[ListColumn(3041)]
		public string Exchangeable_H
		{
			get
			{
				return soilTest.Exchangeable_H;
			}
			set
			{
				soilTest.Exchangeable_H = value;
				RaisePropertyChanged("Exchangeable_H");
			}
		}

		[ListColumn(3042)]
		public string ECE
		{
			get
			{
				return soilTest.ECE;
			}
			set
			{
				soilTest.ECE = value;
				RaisePropertyChanged("ECE");
			}
		}

		[ListColumn(3043)]
		public string TDS
		{
			get
			{
				return soilTest.TDS;
			}
			set
			{
				soilTest.TDS = value;
				RaisePropertyChanged("TDS");
			}
		}

		[ListColumn(3044)]
		public string TKN
		{
			get
			{
				return soilTest.TKN;
			}
			set
			{
				soilTest.TKN = value;
				RaisePropertyChanged("TKN");
			}
		}

		[ListColumn(3045)]
		public string SAR
		{
			get
			{
				return soilTest.SAR;
			}
			set
			{
				soilTest.SAR = value;
				RaisePropertyChanged("SAR");
			}
		}

		[ListColumn(3046)]
		public string WalkleyBlackOrganicMatter_Percent
		{
			get
			{
				return soilTest.WalkleyBlackOrganicMatter_Percent;
			}
			set
			{
				soilTest.WalkleyBlackOrganicMatter_Percent = value;
				RaisePropertyChanged("WalkleyBlackOrganicMatter_Percent");
			}
		}

		[ListColumn(3047)]
		public string SoilMoisture_Percent
		{
			get
			{
				return soilTest.SoilMoisture_Percent;
			}
			set
			{
				soilTest.SoilMoisture_Percent = value;
				RaisePropertyChanged("SoilMoisture_Percent");
			}
		}

		[ListColumn(3048)]
		public string Total_P_ppm
		{
			get
			{
				return soilTest.Total_P_ppm;
			}
			set
			{
				soilTest.Total_P_ppm = value;
				RaisePropertyChanged("Total_P_ppm");
			}
		}

		[ListColumn(3049)]
		public string Total_Zn_ppm
		{
			get
			{
				return soilTest.Total_Zn_ppm;
			}
			set
			{
				soilTest.Total_Zn_ppm = value;
				RaisePropertyChanged("Total_Zn_ppm");
			}
		}

		[ListColumn(3050)]
		public string Total_C_Percent
		{
			get
			{
				return soilTest.Total_C_Percent;
			}
			set
			{
				soilTest.Total_C_Percent = value;
				RaisePropertyChanged("Total_C_Percent");
			}
		}

		[ListColumn(3051)]
		public string POX_C_ppm
		{
			get
			{
				return soilTest.POX_C_ppm;
			}
			set
			{
				soilTest.POX_C_ppm = value;
				RaisePropertyChanged("POX_C_ppm");
			}
		}

		[ListColumn(3052)]
		public string PermanentWiltingPoint_Percent
		{
			get
			{
				return soilTest.PermanentWiltingPoint_Percent;
			}
			set
			{
				soilTest.PermanentWiltingPoint_Percent = value;
				RaisePropertyChanged("PermanentWiltingPoint_Percent");
			}
		}

		[ListColumn(3053)]
		public string Total_N_Percent
		{
			get
			{
				return soilTest.Total_N_Percent;
			}
			set
			{
				soilTest.Total_N_Percent = value;
				RaisePropertyChanged("Total_N_Percent");
			}
		}

		[ListColumn(3054)]
		public string H3A_Nitrate_ppm
		{
			get
			{
				return soilTest.H3A_Nitrate_ppm;
			}
			set
			{
				soilTest.H3A_Nitrate_ppm = value;
				RaisePropertyChanged("H3A_Nitrate_ppm");
			}
		}

		[ListColumn(3055)]
		public string P_M3
		{
			get
			{
				return soilTest.P_M3;
			}
			set
			{
				soilTest.P_M3 = value;
				RaisePropertyChanged("P_M3");
			}
		}

		[ListColumn(3056)]
		public string S_M3
		{
			get
			{
				return soilTest.S_M3;
			}
			set
			{
				soilTest.S_M3 = value;
				RaisePropertyChanged("S_M3");
			}
		}

		/// <summary>
		/// The columns from here use numbers from 4000 upward, keeping them after every column
		/// numbered 3000 to 3056.
		/// </summary>
		[ListColumn(4000)]
		public string Al_M3
		{
			get
			{
				return soilTest.Al_M3;
			}
			set
			{
				soilTest.Al_M3 = value;
				RaisePropertyChanged("Al_M3");
			}
		}

		[ListColumn(4010)]
		public string B_M3
		{
			get
			{
				return soilTest.B_M3;
			}
			set
			{
				soilTest.B_M3 = value;
				RaisePropertyChanged("B_M3");
			}
		}

		[ListColumn(4030)]
		public string Ca_M3
		{
			get
			{
				return soilTest.Ca_M3;
			}
			set
			{
				soilTest.Ca_M3 = value;
				RaisePropertyChanged("Ca_M3");
			}
		}

		[ListColumn(4040)]
		public string Ca_MEQ
		{
			get
			{
				return soilTest.Ca_MEQ;
			}
			set
			{
				soilTest.Ca_MEQ = value;
				RaisePropertyChanged("Ca_MEQ");
			}
		}

		/// <summary>
		/// The saturated-paste columns are kept apart from the matching MEQ columns; no value is
		/// copied or converted between them.
		/// </summary>
		[ListColumn(4041)]
		public string Ca_MEQ_SatPaste
		{
			get
			{
				return soilTest.Ca_MEQ_SatPaste;
			}
			set
			{
				soilTest.Ca_MEQ_SatPaste = value;
				RaisePropertyChanged("Ca_MEQ_SatPaste");
			}
		}

		[ListColumn(4060)]
		public string Cu_M3
		{
			get
			{
				return soilTest.Cu_M3;
			}
			set
			{
				soilTest.Cu_M3 = value;
				RaisePropertyChanged("Cu_M3");
			}
		}

		[ListColumn(4080)]
		public string Fe_M3
		{
			get
			{
				return soilTest.Fe_M3;
			}
			set
			{
				soilTest.Fe_M3 = value;
				RaisePropertyChanged("Fe_M3");
			}
		}

		[ListColumn(4090)]
		public string Field_Capacity
		{
			get
			{
				return soilTest.Field_Capacity;
			}
			set
			{
				soilTest.Field_Capacity = value;
				RaisePropertyChanged("Field_Capacity");
			}
		}

		[ListColumn(4100)]
		public string H_MEQ
		{
			get
			{
				return soilTest.H_MEQ;
			}
			set
			{
				soilTest.H_MEQ = value;
				RaisePropertyChanged("H_MEQ");
			}
		}

		[ListColumn(4120)]
		public string H2O_Ammoniacal_d3
		{
			get
			{
				return soilTest.H2O_Ammoniacal_d3;
			}
			set
			{
				soilTest.H2O_Ammoniacal_d3 = value;
				RaisePropertyChanged("H2O_Ammoniacal_d3");
			}
		}

		[ListColumn(4130)]
		public string IcP_P_M3
		{
			get
			{
				return soilTest.IcP_P_M3;
			}
			set
			{
				soilTest.IcP_P_M3 = value;
				RaisePropertyChanged("IcP_P_M3");
			}
		}

		[ListColumn(4140)]
		public string K_M3
		{
			get
			{
				return soilTest.K_M3;
			}
			set
			{
				soilTest.K_M3 = value;
				RaisePropertyChanged("K_M3");
			}
		}

		[ListColumn(4150)]
		public string K_MEQ
		{
			get
			{
				return soilTest.K_MEQ;
			}
			set
			{
				soilTest.K_MEQ = value;
				RaisePropertyChanged("K_MEQ");
			}
		}

		[ListColumn(4151)]
		public string K_MEQ_SatPaste
		{
			get
			{
				return soilTest.K_MEQ_SatPaste;
			}
			set
			{
				soilTest.K_MEQ_SatPaste = value;
				RaisePropertyChanged("K_MEQ_SatPaste");
			}
		}

		[ListColumn(4160)]
		public string Mg_M3
		{
			get
			{
				return soilTest.Mg_M3;
			}
			set
			{
				soilTest.Mg_M3 = value;
				RaisePropertyChanged("Mg_M3");
			}
		}

		[ListColumn(4170)]
		public string Mg_MEQ
		{
			get
			{
				return soilTest.Mg_MEQ;
			}
			set
			{
				soilTest.Mg_MEQ = value;
				RaisePropertyChanged("Mg_MEQ");
			}
		}

		[ListColumn(4171)]
		public string Mg_MEQ_SatPaste
		{
			get
			{
				return soilTest.Mg_MEQ_SatPaste;
			}
			set
			{
				soilTest.Mg_MEQ_SatPaste = value;
				RaisePropertyChanged("Mg_MEQ_SatPaste");
			}
		}

		[ListColumn(4180)]
		public string Mn_M3
		{
			get
			{
				return soilTest.Mn_M3;
			}
			set
			{
				soilTest.Mn_M3 = value;
				RaisePropertyChanged("Mn_M3");
			}
		}

		[ListColumn(4190)]
		public string N_Mineralizable
		{
			get
			{
				return soilTest.N_Mineralizable;
			}
			set
			{
				soilTest.N_Mineralizable = value;
				RaisePropertyChanged("N_Mineralizable");
			}
		}

		[ListColumn(4210)]
		public string Na_M3
		{
			get
			{
				return soilTest.Na_M3;
			}
			set
			{
				soilTest.Na_M3 = value;
				RaisePropertyChanged("Na_M3");
			}
		}

		[ListColumn(4220)]
		public string Na_MEQ
		{
			get
			{
				return soilTest.Na_MEQ;
			}
			set
			{
				soilTest.Na_MEQ = value;
				RaisePropertyChanged("Na_MEQ");
			}
		}

		[ListColumn(4221)]
		public string Na_MEQ_SatPaste
		{
			get
			{
				return soilTest.Na_MEQ_SatPaste;
			}
			set
			{
				soilTest.Na_MEQ_SatPaste = value;
				RaisePropertyChanged("Na_MEQ_SatPaste");
			}
		}

		/// <summary>
		/// These nitrate depth columns are independent of NO3 and NO3SubSoil; nothing here copies
		/// values between them.
		/// </summary>
		[ListColumn(4230)]
		public string NO3_0_24in
		{
			get
			{
				return soilTest.NO3_0_24in;
			}
			set
			{
				soilTest.NO3_0_24in = value;
				RaisePropertyChanged("NO3_0_24in");
			}
		}

		[ListColumn(4240)]
		public string NO3_24in_below
		{
			get
			{
				return soilTest.NO3_24in_below;
			}
			set
			{
				soilTest.NO3_24in_below = value;
				RaisePropertyChanged("NO3_24in_below");
			}
		}

		[ListColumn(4250)]
		public string NO3_d3
		{
			get
			{
				return soilTest.NO3_d3;
			}
			set
			{
				soilTest.NO3_d3 = value;
				RaisePropertyChanged("NO3_d3");
			}
		}

		[ListColumn(4260)]
		public string NO3_d4
		{
			get
			{
				return soilTest.NO3_d4;
			}
			set
			{
				soilTest.NO3_d4 = value;
				RaisePropertyChanged("NO3_d4");
			}
		}

		[ListColumn(4290)]
		public string Zn_M3
		{
			get
			{
				return soilTest.Zn_M3;
			}
			set
			{
				soilTest.Zn_M3 = value;
				RaisePropertyChanged("Zn_M3");
			}
		}

		[ListColumn(4300)]
		public string Calcium_pH_Corrected_ppm
		{
			get
			{
				return soilTest.Calcium_pH_Corrected_ppm;
			}
			set
			{
				soilTest.Calcium_pH_Corrected_ppm = value;
				RaisePropertyChanged("Calcium_pH_Corrected_ppm");
			}
		}

		/// <summary>
		/// The pH-corrected values are stored beside the uncorrected ones, and no correction is
		/// calculated in this class.
		/// </summary>
		[ListColumn(4310)]
		public string CEC_pH_Corrected
		{
			get
			{
				return soilTest.CEC_pH_Corrected;
			}
			set
			{
				soilTest.CEC_pH_Corrected = value;
				RaisePropertyChanged("CEC_pH_Corrected");
			}
		}

		[ListColumn(4320)]
		public string BaseSaturation
		{
			get
			{
				return soilTest.BaseSaturation;
			}
			set
			{
				soilTest.BaseSaturation = value;
				RaisePropertyChanged("BaseSaturation");
			}
		}

		[ListColumn(4330)]
		public string BaseSaturation_pH_Corrected
		{
			get
			{
				return soilTest.BaseSaturation_pH_Corrected;
			}
			set
			{
				soilTest.BaseSaturation_pH_Corrected = value;
				RaisePropertyChanged("BaseSaturation_pH_Corrected");
			}
		}

		/// <summary>
		/// P_BSES and Si_BSES close the manually ordered block with the highest ListColumn numbers
		/// in this region.
		/// </summary>
		[ListColumn(4340)]
		public string P_BSES
		{
			get
			{
				return soilTest.P_BSES;
			}
			set
			{
				soilTest.P_BSES = value;
				RaisePropertyChanged("P_BSES");
			}
		}

		[ListColumn(4350)]
		public string Si_BSES
		{
			get
			{
				return soilTest.Si_BSES;
			}
			set
			{
				soilTest.Si_BSES = value;
				RaisePropertyChanged("Si_BSES");
			}
		}

		#endregion

		/// <summary>
		/// Forwards to the record and returns its result. The column setters only change the
		/// in-memory SoilTest, so this and SetSoilTestDate are the only places this class saves.
		/// </summary>
		public bool Save()
		{
			return soilTest.Save();
		}

		/// <summary>
		/// Forwards to the record's Delete and returns its result. DeleteCheckBox is not consulted,
		/// and the row stays subscribed to the record's dependent-update event.
		/// </summary>
		public bool Delete()
		{
			return soilTest.Delete();
		}
	}
}
