/*
 * Represents one product choice that is either a fertilizer or a blend. Each setter clears the
 * other reference, so IsFertilizer tells which one is held, and ProductName shows the fertilizer
 * name or the blend description.
 */
using CropRecordsClientDB;

namespace DalbeZo.Views.FarmView.FertilizingEquipment;

/// <inheritdoc />
public class FertilizingEquipment_FertilizersAndBlends_ViewModel : ViewModelBase
{
    public Fertilizer fertilizer;
    public Blend blend;

    private string productName;
    public string ProductName
    {
        get { return productName; }
        set
        {
            productName = value;
            OnPropertyChanged("ProductName");
        }
    }

    public void SetFertilizer(Fertilizer fertilizer)
    {
        this.fertilizer = fertilizer;
        // Clearing the blend keeps at most one product held, which IsFertilizer relies on.
        this.blend = null;
        ProductName = fertilizer.FertilizerName;
        // IsFertilizer has no setter, so its change is raised by hand.
        this.RaisePropertyChanged("IsFertilizer");
    }

    public void SetBlend(Blend blend)
    {
        this.blend = blend;
        this.fertilizer = null;
        ProductName = blend.Description;
        this.RaisePropertyChanged("IsFertilizer");
    }

    public bool IsFertilizer
    {
        get { return fertilizer != null; }
    }

    /// <inheritdoc />
    public FertilizingEquipment_FertilizersAndBlends_ViewModel()
        : base()
    {
    }
}
