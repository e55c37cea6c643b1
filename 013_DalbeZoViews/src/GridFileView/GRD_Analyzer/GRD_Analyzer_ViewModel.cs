/*
 * Shows the header and summary values of a GRD grid file as text for binding. The constructor sets
 * the tab header, and SetGRDFile then loads the whole grid through GridLoader. It copies the
 * grid's hi and lo values, value range, units, precision, resolution, row and column counts and
 * point count into string properties. Each setter raises a change notification under its own name,
 * so the view updates field by field as values are assigned.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using CropRecordsPCL.GIS;
using CropRecordsPCL.GIS.SurferGrid;
using CropRecordsPCL;
using CropRecordsWPF;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace DalbeZo.Views.GridFileView.GRD_Analyzer {
    [SRDITransient]
    public class GRD_Analyzer_ViewModel : ViewModelBase {
        private readonly ILogger<GRD_Analyzer_ViewModel> _logger;

        public override Type WPFViewType() {
            return typeof(GRD_Analyzer_View);
        }

        /// <summary>
        /// Holds the full path given to SetGRDFile.
        /// </summary>
        public string GRDFileName {
            get => _GRDFileName;
            set {
                _GRDFileName = value;
                RaisePropertyChanged("GRDFileName");
            }
        }

        /// <summary>
        /// The hi and lo properties copy the loaded grid's values of the same names, turned into
        /// text.
        /// </summary>
        public string Xhi {
            get => _xhi;
            set {
                _xhi = value;
                RaisePropertyChanged("Xhi");
            }
        }

        public string Xlo {
            get => _xlo;
            set {
                _xlo = value;
                RaisePropertyChanged("Xlo");
            }
        }

        public string Yhi {
            get => _yhi;
            set {
                _yhi = value;
                RaisePropertyChanged("Yhi");
            }
        }

        public string Ylo {
            get => _ylo;
            set {
                _ylo = value;
                RaisePropertyChanged("Ylo");
            }
        }

        public string Zhi {
            get => _zhi;
            set {
                _zhi = value;
                RaisePropertyChanged("Zhi");
            }
        }

        public string Zlo {
            get => _zlo;
            set {
                _zlo = value;
                RaisePropertyChanged("Zlo");
            }
        }

        /// <summary>
        /// Taken from the grid's ValueHigh and ValueLow, separately from Zhi and Zlo.
        /// </summary>
        public string ValueHigh {
            get => _valueHigh;
            set {
                _valueHigh = value;
                RaisePropertyChanged("ValueHigh");
            }
        }

        public string ValueLow {
            get => _valuelow;
            set {
                _valuelow = value;
                RaisePropertyChanged("ValueLow");
            }
        }

        public string Units {
            get => _units;
            set {
                _units = value;
                RaisePropertyChanged("Units");
            }
        }

        public string DecimalPrecision {
            get => _decimalPrecision;
            set {
                _decimalPrecision = value;
                RaisePropertyChanged("DecimalPrecision");
            }
        }

        public string XRes {
            get => _xRes;
            set {
                _xRes = value;
                RaisePropertyChanged("XRes");
            }
        }

        public string YRes {
            get => _yRes;
            set {
                _yRes = value;
                RaisePropertyChanged("YRes");
            }
        }

        public string XCols {
            get => _xCols;
            set {
                _xCols = value;
                RaisePropertyChanged("XCols");
            }
        }

        public string YRows {
            get => _yRows;
            set {
                _yRows = value;
                RaisePropertyChanged("YRows");
            }
        }

        /// <summary>
        /// Taken from the count of the loaded grid's Points list, not worked out from XCols and
        /// YRows.
        /// </summary>
        public string NumberOfPoints {
            get => _numberOfPoints;
            set {
                _numberOfPoints = value;
                RaisePropertyChanged("NumberOfPoints");
            }
        }

        private string _GRDFileName = "";
        private string _xhi = "";
        private string _xlo = "";
        private string _yhi = "";
        private string _ylo = "";
        private string _zhi = "";
        private string _zlo = "";
        private string _valueHigh = "";
        private string _valuelow = "";
        private string _units = "";
        private string _decimalPrecision = "";
        private string _xRes = "";
        private string _yRes = "";
        private string _xCols = "";
        private string _yRows = "";
        private string _numberOfPoints = "";

        public GRD_Analyzer_ViewModel(ILogger<GRD_Analyzer_ViewModel> logger) {
            HeaderText = "GRD File";
            _logger = logger;
        }

        /// <summary>
        /// The variable named loader holds the Grid that GridLoader returns; the whole grid is
        /// loaded only to read these summary values. ToString formats numbers with the current
        /// culture, so a value of 1234.5 shows as 1234,5 on a system that uses a comma as the
        /// decimal separator.
        /// </summary>
        public void SetGRDFile(string grdFilePath) {
            // The path is shown before loading, so if loading throws, the new path sits beside the
            // previous grid's values.
            GRDFileName = grdFilePath;

            Grid loader = GridLoader.LoadGridFromFile(grdFilePath);
            Xhi = loader.Xhi.ToString();
            Xlo = loader.Xlo.ToString();
            Yhi = loader.Yhi.ToString();
            Ylo = loader.Ylo.ToString();
            Zhi = loader.Zhi.ToString();
            Zlo = loader.Zlo.ToString();
            ValueHigh = loader.ValueHigh.ToString();
            ValueLow = loader.ValueLow.ToString();
            // Units is already text and is copied as it is.
            Units = loader.Units;
            DecimalPrecision = loader.DecimalPrecision.ToString();
            XRes = loader.XResolution.ToString();
            YRes = loader.YResolution.ToString();
            YRows = loader.YRows.ToString();
            XCols = loader.XCols.ToString();
            NumberOfPoints = loader.Points.Count.ToString();
        }
    }
}
