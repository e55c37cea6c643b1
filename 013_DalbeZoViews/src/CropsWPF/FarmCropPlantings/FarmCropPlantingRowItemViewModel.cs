/*
 * Builds the display data for one crop planting drawn as a bar on a month timeline. The colour,
 * area text, crop and variety text and optional description are set once from the planting. The
 * bar's horizontal start, width and text bounds are recomputed whenever the canvas width or the
 * first visible month changes. The constructor must call SetDescriptionText before
 * SetTextPositions, because the vertical text layout depends on whether a description exists.
 * Position maths is delegated to FarmCropPlantingViewExtensions, and the results are stored in
 * notifying properties for the view to bind to.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using DalbeZo.Views.CropsWPF.FarmCropPlantings;
using System;
using System.Linq;
using System.Globalization;
using RenraTec.Colors;

namespace DalbeZo.Views.CropsWPF.FarmCropPlantings
{
    public class FarmCropPlantingRowItemViewModel : ViewModelBase
    {
        #region Fields

        private string _area;
        private string _canvasColor;
        private string _cropVarieties;
        private string _description;
        private DateOnly _startMonth;
        
        /// <summary>
        /// Base bar height. The highlight is inset by _highlightOffset at top and bottom, and the
        /// row is 5 taller, so 45 gives a 42 highlight and a 50 row.
        /// </summary>
        private double _canvasHeight = 45;

        private bool _descriptionVisible;
        private bool _isVisible;

        private double _canvasWidth;
        private double _cropVarietiesTextPosition;
        private double _descriptionTextPosition;
        private double _fontSize = 15;
        private double _descriptionFontSize = 12;
        private double _highlightOffset = 1.5;
        private double _highlightHeight;
        private double _highlightWidth;
        private double _horizontalTextPosition;
        private double _maxTextWidth;
        private double _startPosition;
        private double _rowHeight;

        #endregion

        #region Constructor

        /// <summary>
        /// With a null planting only the defaults are set, leaving a transparent, visible row with
        /// no text or positions. Otherwise order matters: description visibility is settled before
        /// text positions, and UpdatePositions runs last with a canvas width of 0 until CanvasWidth
        /// is assigned.
        /// </summary>
        public FarmCropPlantingRowItemViewModel(ICropPlanting cropPlanting, double totalAcres, string areaUnits, DateOnly startMonth)
        {
            _isVisible = true;
            _canvasColor = InterfaceColors.Transparent;
            _highlightHeight = _canvasHeight - (_highlightOffset * 2);
            _startMonth = startMonth;
            _rowHeight = _canvasHeight + 5;

            if (cropPlanting == null) return;

            StartDate = cropPlanting.StartDate;
            EndDate = cropPlanting.EndDate;
            CropPlantingId = cropPlanting.CropPlantingID;
            CanvasColorHover = InterfaceColors.LightGrey;

            SetCanvasColor(cropPlanting);
            SetAcresText(cropPlanting.Acres, totalAcres, areaUnits);
            SetCanvasText(cropPlanting);
            SetDescriptionText(cropPlanting);
            SetTextPositions();
            UpdatePositions();
        }
        public override Type WPFViewType()
        {
            return typeof(FarmCropPlantingRowItemView);
        }

        #endregion

        #region Properties

        public Guid CropPlantingId { get; }
        public DateOnly StartDate { get; }
        public DateOnly EndDate { get; }
        public string CanvasColorHover { get; }

        public string Area
        {
            get => _area;
            set => SetProperty(ref _area, value);
        }

        public string CanvasColor
        {
            get => _canvasColor;
            set => SetProperty(ref _canvasColor, value);
        }

        public string CropVarieties
        {
            get => _cropVarieties;
            set => SetProperty(ref _cropVarieties, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public bool DescriptionVisible
        {
            get => _descriptionVisible;
            set => SetProperty(ref _descriptionVisible, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public double CanvasHeight
        {
            get => _canvasHeight;
            set => SetProperty(ref _canvasHeight, value);
        }

        public double FontSize
        {
            get => _fontSize;
            set => SetProperty(ref _fontSize, value);
        }

        public double DescriptionFontSize
        {
            get => _descriptionFontSize;
            set => SetProperty(ref _descriptionFontSize, value);
        }

        public double HighlightOffset
        {
            get => _highlightOffset;
            set => SetProperty(ref _highlightOffset, value);
        }

        /// <summary>
        /// Setting the width recomputes the bar start and width, so resizing the canvas keeps bars
        /// aligned with the months.
        /// </summary>
        public double CanvasWidth
        {
            get => _canvasWidth;

            set
            {
                SetProperty(ref _canvasWidth, value);
                UpdatePositions();
            }
        }

        public double CropVarietiesTextPosition
        {
            get => _cropVarietiesTextPosition;
            set => SetProperty(ref _cropVarietiesTextPosition, value);
        }

        public double DescriptionTextPosition
        {
            get => _descriptionTextPosition;
            set => SetProperty(ref _descriptionTextPosition, value);
        }

        public double HighlightHeight
        {
            get => _highlightHeight;
            set => SetProperty(ref _highlightHeight, value);
        }

        public double HighlightWidth
        {
            get => _highlightWidth;
            set => SetProperty(ref _highlightWidth, value);
        }

        public double HorizontalTextPosition
        {
            get => _horizontalTextPosition;
            set => SetProperty(ref _horizontalTextPosition, value);
        }

        public double MaxTextWidth
        {
            get => _maxTextWidth;
            set => SetProperty(ref _maxTextWidth, value);
        }

        public double RowHeight
        {
            get => _rowHeight;
            set => SetProperty(ref _rowHeight, value);
        }

        public double StartPosition
        {
            get => _startPosition;
            set => SetProperty(ref _startPosition, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Scrolling changes only the first visible month, and positions are recalculated against
        /// the current canvas width.
        /// </summary>
        public void UpdateVisibleMonth(DateOnly updatedStartMonth)
        {
            _startMonth = updatedStartMonth;
            UpdatePositions();
        }

        public void Hide()
        {
            IsVisible = false;
        }

        public void Show()
        {
            IsVisible = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Text starts 10 units inside the bar and may use the bar width less 10, clamped at 0. A
        /// bar 6 wide gives MaxTextWidth 0 rather than -4.
        /// </summary>
        private void UpdatePositions()
        {
            StartPosition = FarmCropPlantingViewExtensions.GetStartPosition(StartDate, _canvasWidth, _startMonth);
            HighlightWidth = FarmCropPlantingViewExtensions.GetHighlightWidth(StartDate, EndDate, _canvasWidth, _startMonth);
            HorizontalTextPosition = StartPosition + 10;
            MaxTextWidth = Math.Max(0, HighlightWidth - 10);
        }

        /// <summary>
        /// Writes backing fields directly, so no change notifications are raised; it is only called
        /// from the constructor. Without a description the crop text is centred: 42/2 - 15/2 - 1.5
        /// = 12. With one, the canvas grows to 56.25, the crop text moves up to 42/2 - 15 - 3 = 3,
        /// and the description sits 12*1.5 = 18 below, at 21.
        /// </summary>
        private void SetTextPositions()
        {
            if (!_descriptionVisible)
            {
                _cropVarietiesTextPosition = (HighlightHeight / 2) - (_fontSize  / 2) - _highlightOffset;
                return;
            }

            _canvasHeight *= 1.25;
            _cropVarietiesTextPosition = (HighlightHeight / 2) - _fontSize - (_highlightOffset * 2);
            _descriptionTextPosition = _cropVarietiesTextPosition + (_descriptionFontSize * 1.5);
        }

        /// <summary>
        /// Joins each variety as "CropName (Description)" separated by ", ". The separator is
        /// appended whenever the accumulated text is non-empty, so any non-empty result ends in ",
        /// ". The final slice removes exactly those two characters, so Corn (Sweet) and Wheat yield
        /// "Corn (Sweet), Wheat". With no named varieties the text stays empty.
        /// </summary>
        private void SetCanvasText(ICropPlanting cropPlanting)
        {
            var cropNames = "";

            foreach (var cropPlantingVariety in cropPlanting.IVarieties())
            {
                var plantCropVariety = cropPlantingVariety.ICropVariety;
                var plantCrop = plantCropVariety?.ICrop;

                if (!string.IsNullOrWhiteSpace(plantCrop?.CropName))
                {
                    cropNames += plantCrop.CropName;
                }
                
                if (!string.IsNullOrWhiteSpace(plantCropVariety?.Description))
                {
                    cropNames += " (" + plantCropVariety.Description + ")";
                }

                if (!string.IsNullOrWhiteSpace(cropNames)) cropNames += ", ";
            }

            _cropVarieties = cropNames != "" ? cropNames[..^2]: cropNames;
        }

        /// <summary>
        /// A blank or whitespace description leaves the description hidden and the text layout
        /// single-line.
        /// </summary>
        private void SetDescriptionText(ICropPlanting cropPlanting)
        {
            var plantingDescription = cropPlanting.PlantingDescription;

            if (string.IsNullOrWhiteSpace(plantingDescription)) return;

            _description = plantingDescription;
            _descriptionVisible = true;
        }

        /// <summary>
        /// Invariant culture keeps a dot as the decimal separator. The total is appended only when
        /// it differs exactly from the planting's area. For example, 12.5 of 40 with "ac" gives
        /// "12.5 / 40 ac", while 40 of 40 gives "40 ac".
        /// </summary>
        private void SetAcresText(double acres, double totalAcres, string areaUnits)
        {
            var areaText = acres.ToString(CultureInfo.InvariantCulture);

            if (totalAcres != acres)
            {
                areaText += " / " + totalAcres.ToString(CultureInfo.InvariantCulture);
            }

            _area = $"{areaText} {areaUnits}";
        }

        /// <summary>
        /// The fill colour comes from the planting's plant group via PlantGroupColors, while the
        /// hover colour is fixed light grey.
        /// </summary>
        private void SetCanvasColor(ICropPlanting cropPlanting)
        {
            _canvasColor = PlantGroupColors.GetDefaultColor(cropPlanting.PlantGroup());
        }

        #endregion
    }
}
