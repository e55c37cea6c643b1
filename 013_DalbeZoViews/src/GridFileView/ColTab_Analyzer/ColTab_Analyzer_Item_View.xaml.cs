/*
 * Defines the user control for one row of the COL_TAB color list and the row's view model, which
 * turns one SkiaSharp color into the texts and WPF color the row shows. ColTab_Analyzer_ViewModel
 * creates one row per color and calls SetColor on it once with the color, its position and its
 * special name, if any.
 */
using CropRecordsWPF;
using SkiaSharp;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DalbeZo.Views.GridFileView.ColTab_Analyzer {
    public partial class ColTab_Analyzer_Row_View : UserControl {
        public ColTab_Analyzer_Row_View() {
            InitializeComponent();
        }
    }

    public class ColTab_Analyzer_Row_ViewModel : ViewModelBase {
        public override Type WPFViewType() {
            return typeof(ColTab_Analyzer_Row_View);
        }

        // Gets the color of the item
        public string ColorName {
            get => _colorName;
            set {
                _colorName = value;
                RaisePropertyChanged("ColorName");
            }
        }

        // Gets the color of the item
        public string BGRColorName {
            get => _bgrColorName;
            set {
                _bgrColorName = value;
                RaisePropertyChanged("BGRColorName");
            }
        }

        public string Index {
            get => _index;
            set {
                _index = value;
                RaisePropertyChanged("Index");
            }
        }

        public string SpecialColorNames {
            get => _specialColorNames;
            set {
                _specialColorNames = value;
                RaisePropertyChanged("SpecialColorNames");
            }
        }

        /// <summary>
        /// Background color of the row; white until SetColor replaces it.
        /// </summary>
        public Color RowColor {
            get => _rowColor;
            set {
                _rowColor = value;
                RaisePropertyChanged("RowColor");
            }
        }

        private string _colorName = "";
        private string _bgrColorName = "";
        private string _index = "";
        private string _specialColorNames = "";
        private Color _rowColor = Colors.White;

        public ColTab_Analyzer_Row_ViewModel() {
        }


        /// <summary>
        /// Fills every shown field from one color: ColorName gets the hex RGBA text, BGRColorName
        /// the decimal text of the BGR integer, and RowColor the same alpha, red, green and blue as
        /// a WPF color, so a color with alpha 128 gives a half-transparent row. specialColorNames
        /// is shown as given, and is empty for a color with no special name.
        /// </summary>
        public void SetColor(SKColor color, int index, string specialColorNames) {
            ColorName = CropRecordsPCL.GIS.SKColor_ToString.ToHexRGBAString(color);
            BGRColorName = CropRecordsPCL.GIS.CR_RGBA_Factory.ToBGRInt(color).ToString();
            _index = index.ToString();
            RowColor = Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
            SpecialColorNames = specialColorNames;
        }

        public override void Dispose() {
            base.Dispose();
        }
    }
}
