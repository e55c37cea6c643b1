/*
 * Holds one fieldhydrologies row for the bulk sync writes, identified by FieldID. The caller fills
 * the public fields and calls FastInsert2, which binds every field through AddParameters and runs
 * InsertSQL on the wrapper's shared Cmd1. Strings are bound with null mapped to "", and booleans
 * as 1L/0L. CompareTo orders rows by table name, so a sorted batch keeps this table's rows
 * together and Cmd1 can be reused between them.
 */
using System;
using System.Data.SQLite;
using CropRecordsPCL.Models;

namespace CropRecordsClientDB
{
    /// <summary>
    /// A fieldhydrologies row for the bulk sync writes; INSERT OR REPLACE overwrites a row with the same id.
    /// </summary>
    public class FieldHydrology_FastUpdate : IBaseRow_FastUpdate
    {
        /// <summary>
        /// Names 35 columns, and AddParameters binds 35 parameters of the same names, so the two
        /// lists must change together. INSERT OR REPLACE writes the whole row, so a column dropped
        /// from the list would not keep its stored value when a row is replaced.
        /// </summary>
        internal const string InsertSQL = "INSERT OR REPLACE INTO fieldhydrologies (fieldid,ze,irrigationmethod,bulkdensity,lat,lon,primaryweatherdatasource,calculatetexturesusingsaxton,autogeneratewatermapscompanyid,definedmaxfieldcapacity__mm_per_m,maxallowabledivergencegreaterthanprobereading__percent,maxallowabledivergencelessthanprobereading__percent,capillaryrisemethod,watertabledepth,mingradientforinducingflow,saturatedflowcondition,partialderivativeflow,useexcesscelloverflow,modelcapillaryrise,modeloverlandflow,incorporatetemporaldepressions,temporaldepressionevaporationfactor,temporaldepressioninfiltrationfactor,reintroducestreamlines,reintroducestreamlinespixelbuffer,tracksoilmoisture,publishtrackedsoilmoisture,publishstandardgrid,schedulersettings,pesslstationid,pesslstationkey,streamlinesdemotezonesmode,streamlinesnumberzonestodemote,flowaccumulationmainminimumpixelcount,deleted) VALUES (@fieldid,@ze,@irrigationmethod,@bulkdensity,@lat,@lon,@primaryweatherdatasource,@calculatetexturesusingsaxton,@autogeneratewatermapscompanyid,@definedmaxfieldcapacity__mm_per_m,@maxallowabledivergencegreaterthanprobereading__percent,@maxallowabledivergencelessthanprobereading__percent,@capillaryrisemethod,@watertabledepth,@mingradientforinducingflow,@saturatedflowcondition,@partialderivativeflow,@useexcesscelloverflow,@modelcapillaryrise,@modeloverlandflow,@incorporatetemporaldepressions,@temporaldepressionevaporationfactor,@temporaldepressioninfiltrationfactor,@reintroducestreamlines,@reintroducestreamlinespixelbuffer,@tracksoilmoisture,@publishtrackedsoilmoisture,@publishstandardgrid,@schedulersettings,@pesslstationid,@pesslstationkey,@streamlinesdemotezonesmode,@streamlinesnumberzonestodemote,@flowaccumulationmainminimumpixelcount,@deleted);";

        public string TableName { get; set; } = "fieldhydrologies";
        /// <summary>
        /// There is no separate row id; FieldID serves as the unique id.
        /// </summary>
        public Guid UniqueRowID { get { return FieldID; } }
        public Guid FieldID = Guid.Empty;
        public double Ze;
        /// <summary>
        /// Strings start as "", and AddParameters also turns null into "", so these columns never
        /// receive NULL from this class.
        /// </summary>
        public string IrrigationMethod = "";
        public double BulkDensity;
        public double Lat;
        public double Lon;
        public string PrimaryWeatherDataSource = "";
        public bool CalculateTexturesUsingSaxton;
        public Guid AutoGenerateWaterMapsCompanyID = Guid.Empty;
        public double DefinedMaxFieldCapacity__mm_per_m;
        public double MaxAllowableDivergenceGreaterThanProbeReading__percent;
        public double MaxAllowableDivergenceLessThanProbeReading__percent;
        public string CapillaryRiseMethod = "";
        public double WaterTableDepth;
        public double MinGradientForInducingFlow;
        public bool SaturatedFlowCondition;
        public bool PartialDerivativeFlow;
        public bool UseExcessCellOverflow;
        public bool ModelCapillaryRise;
        public bool ModelOverlandFlow;
        public bool IncorporateTemporalDepressions;
        public double TemporalDepressionEvaporationFactor;
        public double TemporalDepressionInfiltrationFactor;
        /// <summary>
        /// Defaults to true, so a row built without setting it writes 1, not 0.
        /// </summary>
        public bool ReintroduceStreamLines = true;
        /// <summary>
        /// Unlike the other numbers, these integers have non-zero defaults (5, 2 and 300 below). A
        /// row built without setting them writes those values.
        /// </summary>
        public int ReintroduceStreamLinesPixelBuffer = 5;
        public bool TrackSoilMoisture;
        public bool PublishTrackedSoilMoisture;
        /// <summary>
        /// Defaults to true, like ReintroduceStreamLines.
        /// </summary>
        public bool PublishStandardGrid = true;
        public string SchedulerSettings = "";
        public string PesslStationID = "";
        public string PesslStationKey = "";
        public bool StreamLinesDemoteZonesMode;
        public int StreamlinesNumberZonesToDemote = 2;
        public int FlowAccumulationMainMinimumPixelCount = 300;
        public bool Deleted;

        internal static void AddParameters(SQLiteCommand cmd, FieldHydrology_FastUpdate row)
        {
            // Clears the previous row's bindings before rebinding on a reused command.
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@fieldid", row.FieldID);
            cmd.Parameters.AddWithValue("@ze", row.Ze);
            // The ?? "" guards cover a field that was set to null after construction.
            cmd.Parameters.AddWithValue("@irrigationmethod", row.IrrigationMethod ?? "");
            cmd.Parameters.AddWithValue("@bulkdensity", row.BulkDensity);
            cmd.Parameters.AddWithValue("@lat", row.Lat);
            cmd.Parameters.AddWithValue("@lon", row.Lon);
            cmd.Parameters.AddWithValue("@primaryweatherdatasource", row.PrimaryWeatherDataSource ?? "");
            // Booleans are stored as 1L/0L integers, matching the FarmContact columns.
            cmd.Parameters.AddWithValue("@calculatetexturesusingsaxton", row.CalculateTexturesUsingSaxton ? 1L : 0L);
            cmd.Parameters.AddWithValue("@autogeneratewatermapscompanyid", row.AutoGenerateWaterMapsCompanyID);
            cmd.Parameters.AddWithValue("@definedmaxfieldcapacity__mm_per_m", row.DefinedMaxFieldCapacity__mm_per_m);
            cmd.Parameters.AddWithValue("@maxallowabledivergencegreaterthanprobereading__percent", row.MaxAllowableDivergenceGreaterThanProbeReading__percent);
            cmd.Parameters.AddWithValue("@maxallowabledivergencelessthanprobereading__percent", row.MaxAllowableDivergenceLessThanProbeReading__percent);
            cmd.Parameters.AddWithValue("@capillaryrisemethod", row.CapillaryRiseMethod ?? "");
            cmd.Parameters.AddWithValue("@watertabledepth", row.WaterTableDepth);
            cmd.Parameters.AddWithValue("@mingradientforinducingflow", row.MinGradientForInducingFlow);
            cmd.Parameters.AddWithValue("@saturatedflowcondition", row.SaturatedFlowCondition ? 1L : 0L);
            cmd.Parameters.AddWithValue("@partialderivativeflow", row.PartialDerivativeFlow ? 1L : 0L);
            cmd.Parameters.AddWithValue("@useexcesscelloverflow", row.UseExcessCellOverflow ? 1L : 0L);
            cmd.Parameters.AddWithValue("@modelcapillaryrise", row.ModelCapillaryRise ? 1L : 0L);
            cmd.Parameters.AddWithValue("@modeloverlandflow", row.ModelOverlandFlow ? 1L : 0L);
            cmd.Parameters.AddWithValue("@incorporatetemporaldepressions", row.IncorporateTemporalDepressions ? 1L : 0L);
            cmd.Parameters.AddWithValue("@temporaldepressionevaporationfactor", row.TemporalDepressionEvaporationFactor);
            cmd.Parameters.AddWithValue("@temporaldepressioninfiltrationfactor", row.TemporalDepressionInfiltrationFactor);
            cmd.Parameters.AddWithValue("@reintroducestreamlines", row.ReintroduceStreamLines ? 1L : 0L);
            // The integer fields are bound as int, while the measurements are bound as double.
            cmd.Parameters.AddWithValue("@reintroducestreamlinespixelbuffer", row.ReintroduceStreamLinesPixelBuffer);
            cmd.Parameters.AddWithValue("@tracksoilmoisture", row.TrackSoilMoisture ? 1L : 0L);
            cmd.Parameters.AddWithValue("@publishtrackedsoilmoisture", row.PublishTrackedSoilMoisture ? 1L : 0L);
            cmd.Parameters.AddWithValue("@publishstandardgrid", row.PublishStandardGrid ? 1L : 0L);
            cmd.Parameters.AddWithValue("@schedulersettings", row.SchedulerSettings ?? "");
            cmd.Parameters.AddWithValue("@pesslstationid", row.PesslStationID ?? "");
            cmd.Parameters.AddWithValue("@pesslstationkey", row.PesslStationKey ?? "");
            cmd.Parameters.AddWithValue("@streamlinesdemotezonesmode", row.StreamLinesDemoteZonesMode ? 1L : 0L);
            cmd.Parameters.AddWithValue("@streamlinesnumberzonestodemote", row.StreamlinesNumberZonesToDemote);
            cmd.Parameters.AddWithValue("@flowaccumulationmainminimumpixelcount", row.FlowAccumulationMainMinimumPixelCount);
            // Bound last, matching deleted as the final column of InsertSQL.
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
            // With ReuseCommand true, Cmd1 must already hold this InsertSQL. Otherwise the old
            // command is disposed and rebuilt on the wrapper's connection.
            if (!ReuseCommand)
            {
                wrapper.Cmd1?.Dispose();
                wrapper.Cmd1 = wrapper.Connection.CreateCommand();
                wrapper.Cmd1.CommandText = InsertSQL;
            }
            AddParameters(wrapper.Cmd1, this);
            wrapper.Cmd1.ExecuteNonQuery();
        }

        public int CompareTo(IBaseRow_FastUpdate baserow2)
        {
            // Only TableName is compared, so all fieldhydrologies rows sort together regardless of
            // FieldID.
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
