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
}
