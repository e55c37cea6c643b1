namespace LandMapRLibrary
{
    /// <summary>
    /// The settings of one LandMapR run: where the source elevations are and where the tables go,
    /// the grid's lower left corner, size and cell size, and the pit and slope-length thresholds.
    /// </summary>
    public class LandMapROptions
    {
        public LandMapROptions(string outputDirectory, string inputFilePath, double xLLCorner, double yLLCorner, int rows, int columns, double gridSize,
                               long pitArea, double pitDepth, double downslopeArea, double upslopeArea, string outputFilePrefix)
        {
            OutputDirectory = outputDirectory;
            InputFilePath = inputFilePath;
            XLLCorner = xLLCorner;
            YLLCorner = yLLCorner;
            Rows = rows;
            Columns = columns;
            GridSize = gridSize;
            PitArea = pitArea;
            PitDepth = pitDepth;
            DownslopeArea = downslopeArea;
            UpslopeArea = upslopeArea;
            OutputFilePrefix = outputFilePrefix ?? "";
        }

        public string OutputDirectory { get; }
        public string InputFilePath { get; }
        public double XLLCorner { get; }
        public double YLLCorner { get; }
        public int Rows { get; }
        public int Columns { get; }
        public double GridSize { get; }

        /// <summary>
        /// Depressions smaller than this many cells are filled and drain on.
        /// </summary>
        public long PitArea { get; }

        /// <summary>
        /// Depressions shallower than this (elevation units) are filled and drain on.
        /// </summary>
        public double PitDepth { get; }

        /// <summary>
        /// Cells draining upslope (on the turned-over surface) through at least this many cells are divides.
        /// </summary>
        public double DownslopeArea { get; }

        /// <summary>
        /// Cells with at least this many cells upslope are channels.
        /// </summary>
        public double UpslopeArea { get; }

        public string OutputFilePrefix { get; }
    }

    /// <summary>
    /// What a run gave: whether it ran, why not, and the tables it wrote. A table it did not write has
    /// an empty path.
    /// </summary>
    public class LandMapRResult
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; } = "";
        public string CondensedLSMFuzzyClassesPath { get; set; } = "";
        public string DemPath { get; set; } = "";
        public string FillPath { get; set; } = "";
        public string FormAllPath { get; set; } = "";
        public string IDemPath { get; set; } = "";
        public string IPitPath { get; set; } = "";
        public string LenPath { get; set; } = "";
        public string MoldPath { get; set; } = "";
        public string PitPath { get; set; } = "";
        public string PondPath { get; set; } = "";
        public string RelzAllPath { get; set; } = "";
        public string VoldPath { get; set; } = "";
    }
}
