namespace LandMapRLibrary.CsvMaps
{
    public class IDem : Dem
    {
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
}
