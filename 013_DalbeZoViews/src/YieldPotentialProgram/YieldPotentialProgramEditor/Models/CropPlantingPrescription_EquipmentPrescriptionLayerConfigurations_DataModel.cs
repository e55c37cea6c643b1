/*
 * These are bindable models for a prescription-layer grid: groups of layers carrying a date, a
 * selection flag and a prescription ID, and layers carrying display text, price choices and a
 * match-quality flag. A converter turns that flag into a row background. Every notifying setter
 * raises PropertyChanged so bound views refresh. Setting MatchType to NameMatch or NoMatch marks a
 * row as needing verification until MarkVerifiedCommand sets it back to None.
 */
using CropRecordsClientDB;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;

namespace DalbeZo.Views.YieldPotentialProgram.YieldPotentialProgramEditor.Models
{
    /// <summary>
    /// One selectable group of layers. Layers is an ObservableCollection, so adding or removing
    /// layers notifies bound views on its own, while RxDate and IsSelected notify through
    /// PropertyChanged.
    /// </summary>
    public class PrescriptionConfigGroup : INotifyPropertyChanged
    {
        public ObservableCollection<PrescriptionConfigLayer> Layers { get; set; } = new();

        private string _rxDate;
        public string RxDate
        {
            get => _rxDate;
            set
            {
                _rxDate = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RxDate)));
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }

        /// <summary>
        /// This is a plain auto-property, so changing it after binding raises no PropertyChanged.
        /// </summary>
        public Guid VariableRatePrescriptionID { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class PrescriptionConfigLayer : INotifyPropertyChanged
    {
        // ---- Display props ----
        private string _layer;
        public string Layer
        {
            get => _layer;
            set { _layer = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Layer))); }
        }

        private string _tankOperation;
        public string TankOperation
        {
            get => _tankOperation;
            set { _tankOperation = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TankOperation))); }
        }

        private string _product;
        public string Product
        {
            get => _product;
            set { _product = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Product))); }
        }

        private string _layerName;
        public string LayerName
        {
            get => _layerName;
            set { _layerName = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LayerName))); }
        }

        private string _price;
        public string Price
        {
            get => _price;
            set { _price = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Price))); }
        }

        /// <summary>
        /// LayerIndex, FertilizerID and BlendID raise no change notification, so set them before
        /// the row is bound.
        /// </summary>
        public int LayerIndex { get; set; }
        public Guid FertilizerID { get; set; }
        public Guid BlendID { get; set; }

        /// <summary>
        /// Replacing the view raises no notification, so assign it before the grid binds to this
        /// layer.
        /// </summary>
        public ListCollectionView PriceOptions { get; set; }

        // ---- Match-quality flag (drives yellow/red row highlight) ----
        private PriceMatchType _matchType;
        public PriceMatchType MatchType
        {
            get => _matchType;
            set
            {
                _matchType = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MatchType)));
                // NeedsVerification is derived from _matchType and has no setter of its own. It
                // must be announced here, or bindings on it would keep the old value.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NeedsVerification)));
            }
        }

        /// <summary>
        /// True only for NameMatch and NoMatch. None and any other enum value count as verified.
        /// </summary>
        public bool NeedsVerification => _matchType is PriceMatchType.NameMatch or PriceMatchType.NoMatch;

        // Clear the match flag so the row goes back to neutral color (non-persistent).
        public ICommand MarkVerifiedCommand => new VerifyCommand(this);

        /// <summary>
        /// Each read of MarkVerifiedCommand builds a new instance tied to one layer. Because
        /// CanExecute is always true, CanExecuteChanged never needs raising, so its accessors
        /// simply drop handlers.
        /// </summary>
        private class VerifyCommand : ICommand
        {
            private readonly PrescriptionConfigLayer _layer;
            public VerifyCommand(PrescriptionConfigLayer layer) => _layer = layer;
            public bool CanExecute(object parameter) => true;
            public void Execute(object parameter) => _layer.MatchType = PriceMatchType.None;
            public event EventHandler CanExecuteChanged { add { } remove { } }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// A one-way converter from PriceMatchType to a row background. NameMatch gives the amber
    /// brush, NoMatch gives the red brush, and None, other values, null or any non-PriceMatchType
    /// input give transparent.
    /// </summary>
    public class PriceMatchTypeToBrushConverter : IValueConverter
    {
        /// <summary>
        /// The brushes are static, so every converted row shares the same three instances.
        /// </summary>
        private static readonly Brush TransparentBrush = Brushes.Transparent;
        private static readonly Brush YellowBrush = new SolidColorBrush(Color.FromRgb(255, 193, 7));   // amber
        private static readonly Brush RedBrush = new SolidColorBrush(Color.FromRgb(220, 53, 69));    // red

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is PriceMatchType matchType)
            {
                return matchType switch
                {
                    PriceMatchType.NameMatch => YellowBrush,
                    PriceMatchType.NoMatch => RedBrush,
                    _ => TransparentBrush
                };
            }
            return TransparentBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings work with this converter, because a binding that writes back
            // would throw here.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A plain data item with no change notification, so bound views do not see later changes to
    /// its properties.
    /// </summary>
    public class PriceOption
    {
        public string Category { get; set; }

        public string DisplayText { get; set; }

        public Guid ProductId { get; set; }

        public string ProductName { get; set; }
    }
}
