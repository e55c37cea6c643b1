/*
 * Lists a field's crop plantings for one crop year and reports the chosen one. SetFieldAndYear
 * refills the list and selects the first planting, and every real change of selection to a
 * planting that is not null raises OnCropPlantingChanged.
 */
using CropRecordsPCL;
using CropRecordsPCL.Models;
using System.Collections.ObjectModel;
using System.Linq;

namespace DalbeZo.Views.YieldPotentialProgram
{
    /// <summary>
    /// The crop plantings of one field and crop year to choose from; choosing one (the first is
    /// chosen when the field is set) raises OnCropPlantingChanged.
    /// </summary>
    [SRDITransient]
    public class CropPlantingPicker_ViewModel : ViewModelBase
    {
        public delegate void CropPlantingChangedHandler(ICropPlanting cropPlanting);
        public event CropPlantingChangedHandler OnCropPlantingChanged;

        public ObservableCollection<ICropPlanting> CropPlantings { get; } = new ObservableCollection<ICropPlanting>();

        private ICropPlanting _selectedCropPlanting;
        public ICropPlanting SelectedCropPlanting
        {
            get { return _selectedCropPlanting; }
            set
            {
                // Choosing the same planting again does nothing and raises no event.
                if (_selectedCropPlanting == value)
                    return;
                _selectedCropPlanting = value;
                RaisePropertyChanged(nameof(SelectedCropPlanting));
                // Clearing the selection to null notifies bindings but raises no
                // OnCropPlantingChanged.
                if (value != null)
                    OnCropPlantingChanged?.Invoke(value);
            }
        }

        public void SetFieldAndYear(IFarm farm, IField field, int cropYear)
        {
            CropPlantings.Clear();
            foreach (var cropPlanting in field.ICropPlantingsForYear(cropYear))
                CropPlantings.Add(cropPlanting);
            // Resetting the backing field makes the next assignment count as a change, so the
            // event fires even when the first planting is the one already selected; with no
            // plantings, the selection stays null and no event fires.
            _selectedCropPlanting = null;
            SelectedCropPlanting = CropPlantings.FirstOrDefault();
        }
    }
}
