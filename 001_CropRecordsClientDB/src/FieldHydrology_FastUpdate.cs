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
        internal const string InsertSQL = "INSERT OR REPLACE INTO fieldhydrologies (fieldid,ze,irrigationmethod,bulkdensity,lat,lon,primaryweatherdatasource,calculatetexturesusingsaxton,autogeneratewatermapscompanyid,definedmaxfieldcapacity__mm_per_m,maxallowabledivergencegreaterthanprobereading__percent,maxallowabledivergencelessthanprobereading__percent,capillaryrisemethod,watertabledepth,mingradientforinducingflow,saturatedflowcondition,partialderivativeflow,useexcesscelloverflow,modelcapillaryrise,modeloverlandflow,incorporatetemporaldepressions,temporaldepressionevaporationfactor,temporaldepressioninfiltrationfactor,reintroducestreamlines,reintroducestreamlinespixelbuffer,tracksoilmoisture,publishtrackedsoilmoisture,publishstandardgrid,schedulersettings,pesslstationid,pesslstationkey,streamlinesdemotezonesmode,streamlinesnumberzonestodemote,flowaccumulationmainminimumpixelcount,deleted) VALUES (@fieldid,@ze,@irrigationmethod,@bulkdensity,@lat,@lon,@primaryweatherdatasource,@calculatetexturesusingsaxton,@autogeneratewatermapscompanyid,@definedmaxfieldcapacity__mm_per_m,@maxallowabledivergencegreaterthanprobereading__percent,@maxallowabledivergencelessthanprobereading__percent,@capillaryrisemethod,@watertabledepth,@mingradientforinducingflow,@saturatedflowcondition,@partialderivativeflow,@useexcesscelloverflow,@modelcapillaryrise,@modeloverlandflow,@incorporatetemporaldepressions,@temporaldepressionevaporationfactor,@temporaldepressioninfiltrationfactor,@reintroducestreamlines,@reintroducestreamlinespixelbuffer,@tracksoilmoisture,@publishtrackedsoilmoisture,@publishstandardgrid,@schedulersettings,@pesslstationid,@pesslstationkey,@streamlinesdemotezonesmode,@streamlinesnumberzonestodemote,@flowaccumulationmainminimumpixelcount,@deleted);";

        public string TableName { get; set; } = "fieldhydrologies";
        public Guid UniqueRowID { get { return FieldID; } }
        public Guid FieldID = Guid.Empty;
        public double Ze;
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
        public long Reintroducestreamlines;
        public long Reintroducestreamlinespixelbuffer;
        public long Tracksoilmoisture;
        public long Publishtrackedsoilmoisture;
        public long Publishstandardgrid;
        public string Schedulersettings = "";
        public string Pesslstationid = "";
        public string Pesslstationkey = "";
        public long Streamlinesdemotezonesmode;
        public long Streamlinesnumberzonestodemote;
        public long Flowaccumulationmainminimumpixelcount;
        public bool Deleted;

        internal static void AddParameters(SQLiteCommand cmd, FieldHydrology_FastUpdate row)
        {
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@fieldid", row.FieldID);
            cmd.Parameters.AddWithValue("@ze", row.Ze);
            cmd.Parameters.AddWithValue("@irrigationmethod", row.IrrigationMethod ?? "");
            cmd.Parameters.AddWithValue("@bulkdensity", row.BulkDensity);
            cmd.Parameters.AddWithValue("@lat", row.Lat);
            cmd.Parameters.AddWithValue("@lon", row.Lon);
            cmd.Parameters.AddWithValue("@primaryweatherdatasource", row.PrimaryWeatherDataSource ?? "");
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
            cmd.Parameters.AddWithValue("@reintroducestreamlines", row.Reintroducestreamlines);
            cmd.Parameters.AddWithValue("@reintroducestreamlinespixelbuffer", row.Reintroducestreamlinespixelbuffer);
            cmd.Parameters.AddWithValue("@tracksoilmoisture", row.Tracksoilmoisture);
            cmd.Parameters.AddWithValue("@publishtrackedsoilmoisture", row.Publishtrackedsoilmoisture);
            cmd.Parameters.AddWithValue("@publishstandardgrid", row.Publishstandardgrid);
            cmd.Parameters.AddWithValue("@schedulersettings", row.Schedulersettings ?? "");
            cmd.Parameters.AddWithValue("@pesslstationid", row.Pesslstationid ?? "");
            cmd.Parameters.AddWithValue("@pesslstationkey", row.Pesslstationkey ?? "");
            cmd.Parameters.AddWithValue("@streamlinesdemotezonesmode", row.Streamlinesdemotezonesmode);
            cmd.Parameters.AddWithValue("@streamlinesnumberzonestodemote", row.Streamlinesnumberzonestodemote);
            cmd.Parameters.AddWithValue("@flowaccumulationmainminimumpixelcount", row.Flowaccumulationmainminimumpixelcount);
            cmd.Parameters.AddWithValue("@deleted", row.Deleted ? 1L : 0L);
        }

        public void FastInsert2(ICommandWrapper commandWrapper, bool ReuseCommand)
        {
            CommandWrapperSQLite wrapper = (CommandWrapperSQLite)commandWrapper;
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
            return CropRecordsPCL.Helper.StringLogicalComparer.Compare(this.TableName, baserow2.TableName);
        }
    }
}
