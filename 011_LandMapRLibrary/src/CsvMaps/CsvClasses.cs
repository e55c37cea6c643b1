namespace LandMapRLibrary.CsvMaps
{
    public class IDem : Dem
    {
        public double Easting { get; set; }
        public double Northing { get; set; }

        public IDem() : base()
        {
        }
    }

    /// <summary>
    /// Fill, Pit and IPit all derive from Pond, so they share its fields and differ only by type.
    /// </summary>
    public class Fill : Pond
    {
        public Fill() : base()
        {
        }
    }

    public class Mold : Vold
    {
        public Mold() : base()
        {
        }
    }

    public class Pit : Pond
    {
        public Pit() : base()
        {
        }
    }

    public class IPit : Pond
    {
        public IPit() : base()
        {
        }
    }

    /// <summary>
    /// One DEM cell: its elevation, flow direction and the watershed it drains to.
    /// </summary>
    public class Dem
    {
        public int SeqNo { get; set; }
        public double Elev { get; set; }
        public int Ddir { get; set; }
        public int Drec { get; set; }
        public int Upslope { get; set; }
        public int ShedNo { get; set; }
        public int ShedNow { get; set; }
        public bool Missing { get; set; }
        public bool Edge { get; set; }
        public double Vol2Fl { get; set; }
        public double Mm2fl { get; set; }
        public double PArea { get; set; }

        public Dem()
        {
        }
    }

    /// <summary>
    /// One depression (pit) of a watershed: its pit cell, pour point and volumes.
    /// </summary>
    public class Pond
    {
        public double Easting { get; set; }
        public double Northing { get; set; }
        public int ShedNo { get; set; }
        public bool Edge { get; set; }
        public bool Final { get; set; }
        public int EndPit { get; set; }
        public int ShedArea { get; set; }
        public int PitRow { get; set; }
        public int PitCol { get; set; }
        public int PitRec { get; set; }
        public double PitElev { get; set; }
        public double PourElev { get; set; }
        public double PreVol { get; set; }
        public double PitVol { get; set; }
        public double Varatio { get; set; }
        public int PitArea { get; set; }
        public int DrainsTo { get; set; }
        public int NextPit { get; set; }
        public int Becomes { get; set; }
        public bool Removed { get; set; }
        public int InRow { get; set; }
        public int InColumn { get; set; }
        public int InRec { get; set; }
        public double InElev { get; set; }
        public int OutRow { get; set; }
        public int OutCol { get; set; }
        public int OutRec { get; set; }
        public double OutElev { get; set; }
        public int Stage { get; set; }
        public bool Visited { get; set; }

        public Pond()
        {
        }
    }

    /// <summary>
    /// One cell of the volume-to-flood pass: its flow direction and drainage area.
    /// </summary>
    public class Vold
    {
        public double Easting { get; set; }
        public double Northing { get; set; }
        public int SeqNo { get; set; }
        public int Ddir { get; set; }
        public int Drec { get; set; }
        public int Upslope { get; set; }
        public int ShedNow { get; set; }
        public int Stage { get; set; }
        public int Urec { get; set; }
        public double DsArea { get; set; }
        public double Varatio { get; set; }

        public Vold()
        {
        }
    }

    /// <summary>
    /// One cell of the form table: slope, aspect, curvatures and wetness.
    /// </summary>
    public class FormAll
    {
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double Slope { get; set; }
        public double Aspect { get; set; }
        public double Prof { get; set; }
        public double Plan { get; set; }
        public double QArea { get; set; }
        public double QWETI { get; set; }
        public double LNQArea { get; set; }
        public double NewAsp { get; set; }
    }

    /// <summary>
    /// One cell of the slope-length table: lengths to pit, peak, stream and divide.
    /// </summary>
    public class Len
    {
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double L2PIT { get; set; }
        public double L2PEAK { get; set; }
        public double LPIT2PEAK { get; set; }
        public double PPIT2PEAKL { get; set; }
        public double L2STR { get; set; }
        public double L2DIV { get; set; }
        public double LSTR2DIV { get; set; }
        public double PSTR2DIVL { get; set; }
    }

    /// <summary>
    /// One cell of Relz_all.csv: heights above stream and pit, below crest, peak and top, as metres,
    /// percents and cell counts.
    /// </summary>
    public class RelzAll
    {
        public double Easting { get; set; }
        public double Northing { get; set; }
        public int SeqNo { get; set; }
        public double Z2ST { get; set; }
        public double Z2CR { get; set; }
        public double Z2PIT { get; set; }
        public double Z2PEAK { get; set; }
        public double Z2TOP { get; set; }
        public double ZCR2ST { get; set; }
        public double ZPIT2PEAK { get; set; }
        public double ZTOP2PIT { get; set; }
        public double PCTZ2ST { get; set; }
        public double PCTZ2PIT { get; set; }
        public double PCTZ2TOP { get; set; }
        public double PMIN2MAX { get; set; }
        public double N2ST { get; set; }
        public double N2CR { get; set; }
        public double N2PEAK { get; set; }
    }

    /// <summary>
    /// One cell of _Condensed_LSM_fuzzy_classes.csv: its likeliest landform (an F_NAME name, NA on no
    /// data), that class's code and membership (0 to 100), and its four-way landform code.
    /// </summary>
    public class CondensedLSMFuzzyClasses
    {
        public double Easting { get; set; }
        public double Northing { get; set; }
        public int SeqNo { get; set; }
        public bool Missing { get; set; }
        public string MaxClass { get; set; }
        public int MaxCode { get; set; }
        public int MaxValue { get; set; }
        public string IDNo { get; set; }
        public int LandForms4Code { get; set; }
    }
}
