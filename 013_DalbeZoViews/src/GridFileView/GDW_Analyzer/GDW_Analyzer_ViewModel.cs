/*
 * Shows the header values of a GDW file as plain text for binding. The constructor sets the tab
 * header, and SetGDWFile must then be called with a file path. SetGDWFile loads the file into a
 * new GridGDWData and copies its fields into the bound properties. Each property raises a change
 * notification under its own name when it is set, so the view updates one field at a time.
 */
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using CropRecordsPCL;

namespace DalbeZo.Views.GridFileView.GDW_Analyzer {
    [SRDITransient]
    public class GDW_Analyzer_ViewModel : ViewModelBase {
        private readonly ILogger<GDW_Analyzer_ViewModel> _logger;

        public override Type WPFViewType() {
            return typeof(GDW_Analyzer_View);
        }

        /// <summary>
        /// Holds the full path passed to SetGDWFile, not only the file name.
        /// </summary>
        public string GDWFileName {
            get => _GDWFileName;
            set {
                _GDWFileName = value;
                RaisePropertyChanged("GDWFileName");
            }
        }

        public string XResolution {
            get => _XResolution;
            set {
                _XResolution = value;
                RaisePropertyChanged("XResolution");
            }
        }

        public string YResolution {
            get => _YResolution;
            set {
                _YResolution = value;
                RaisePropertyChanged("YResolution");
            }
        }

        public string Easting {
            get => _Easting;
            set {
                _Easting = value;
                RaisePropertyChanged("Easting");
            }
        }

        public string Northing {
            get => _Northing;
            set {
                _Northing = value;
                RaisePropertyChanged("Northing");
            }
        }

        /// <summary>
        /// Zlo and Zhi show the file's minimum and maximum data values, in that order.
        /// </summary>
        public string Zlo {
            get => _Zlo;
            set {
                _Zlo = value;
                RaisePropertyChanged("Zlo");
            }
        }

        public string Zhi {
            get => _Zhi;
            set {
                _Zhi = value;
                RaisePropertyChanged("Zhi");
            }
        }

        public string Units {
            get => _Units;
            set {
                _Units = value;
                RaisePropertyChanged("Units");
            }
        }

        public string DecimalPrecision {
            get => _DecimalPrecision;
            set {
                _DecimalPrecision = value;
                RaisePropertyChanged("DecimalPrecision");
            }
        }

        private string _GDWFileName = "";
        private string _XResolution = "";
        private string _YResolution = "";
        private string _Easting = "";
        private string _Northing = "";
        private string _Zlo = "";
        private string _Zhi = "";
        private string _Units = "";
        private string _DecimalPrecision = "";

        public GDW_Analyzer_ViewModel(ILogger<GDW_Analyzer_ViewModel> logger) {
            HeaderText = "GDW File";
            _logger = logger;
        }


        /// <summary>
        /// Loads on the calling thread and copies the loader's values as they are, already text,
        /// with no conversion. The path is shown before loading, so if loading throws, the new path
        /// sits beside the previous file's values.
        /// </summary>
        public void SetGDWFile(string gdwFilePath) {
            GDWFileName = gdwFilePath;
            GridGDWData gdwData = new GridGDWData();
            GridGDWDataLoader.Load(gdwData, gdwFilePath);
            XResolution = gdwData.XResolution;
            YResolution = gdwData.YResolution;
            Easting = gdwData.Easting;
            Northing = gdwData.Northing;
            Zlo = gdwData.MinDataValue;
            Zhi = gdwData.MaxDataValue;
            Units = gdwData.Units;
            DecimalPrecision = gdwData.DecimalPrecision;
        }
    }
}
