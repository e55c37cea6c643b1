using System.ComponentModel;

namespace DalbeZo.Views.FarmView.SeedingEquipment
{
    /// <summary>
    /// The farm's products that an air cart's tanks can be loaded with, kept by the equipment
    /// screen and shared with its air carts and tanks.
    /// </summary>
    public interface BlendsSource
    {
        BindingList<SeedingEquipmentListView_Product_ViewModel> Blends_Dry { get; }
        BindingList<SeedingEquipmentListView_Product_ViewModel> Blends_Liquid { get; }
        BindingList<SeedingEquipmentListView_Product_ViewModel> Inoculants { get; }
        BindingList<SeedingEquipmentListView_Product_ViewModel> Fertilizers_Dry { get; }
        BindingList<SeedingEquipmentListView_Product_ViewModel> Fertilizers_Liquid { get; }
    }

    /// <summary>
    /// What a product row of the equipment screen holds.
    /// </summary>
    public enum SeedingEquipmentListView_Product_Type
    {
        Blend,
        Fertilizer,
        Inoculant
    }
}
