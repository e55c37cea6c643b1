namespace CropRecordsSwatMapsVectorized
{
    /// <summary>
    /// One cell of a topography modeller run: the dem table's routing fields, the landform of the
    /// condensed fuzzy classes table and, when Relz_all.csv is loaded, the relief fields. Row and
    /// Column start at 0.
    /// </summary>
    public class TopographyModellerPoint
    {
        public int SeqNo;
        public int Row;
        public int Column;
        public double Elev;
        public int Ddir;
        public int Drec;
        public int Upslope;
        public int ShedNo;
        public int ShedNow;
        public bool Missing;
        public bool Edge;
        public double Vol2Fl;
        public double Mm2Fl;
        public int Parea;
        public double easting;
        public double northing;
        public string MaxClass;
        public int MaxCode;
        public int MaxValue;
        public short IDNo;
        public string fourlandformscode;
        public double relz_z2st;
        public double relz_z2cr;
        public double relz_z2pit;
        public double relz_z2peak;
        public double relz_z2top;
        public double relz_zcr2st;
        public double relz_zpit2peak;
        public double relz_ztop2pit;
        public double relz_pctz2st;
        public double relz_pctz2pit;
        public double relz_pctz2top;
        public double relz_pmin2max;
        public double relz_n2st;
        public double relz_n2cr;
        public double relz_n2peak;
    }
}
