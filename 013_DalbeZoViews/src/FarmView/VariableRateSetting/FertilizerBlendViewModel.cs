/*
 * One entry in a product picker, backed by either a Fertilizer or a Blend. The load method that is
 * called sets the source object, the display name in FertilizerBlend, and IsFertilizer. The rate
 * limit row later reads the public fertilizer and blend fields to get the IDs it saves.
 */
using CropRecordsClientDB;
using CropRecordsClientDB.Models.VariableRate;
using System.ComponentModel;

namespace DalbeZo.Views.FarmView.VariableRateSetting
{
    public class FertilizerBlendViewModel : ViewModelBase
    {
        /// <summary>
        /// A load sets only one of fertilizer and blend and leaves the other null; the choose
        /// command relies on this to leave the other ID empty.
        /// </summary>
        public Fertilizer fertilizer;
        public Blend blend;
        private string fertilizername;
        private string blendname;
        private bool isFertilizer;
        BindingList<string> AllProductList { get; set; }
        /// <summary>
        /// Holds either the fertilizer name or the blend description. This text is stored as the
        /// record's Product and compared with tank products.
        /// </summary>
        public string FertilizerBlend
        {
            get { return fertilizername; }
            set
            {
                fertilizername = value;
                OnPropertyChanged("FertilizerBlend");
            }
        }

        public string BlendName
        {
            get { return blendname; }
            set
            {
                blendname = value;
                OnPropertyChanged("BlendName");
            }
        }
        public bool IsFertilizer
        {
            get { return isFertilizer; }
            set
            {
                isFertilizer = value;
                OnPropertyChanged("IsFertilizer");
            }
        }

        public FertilizerBlendViewModel()
        {
            AllProductList = new BindingList<string>();
        }
        public void LoadDataFertilizer(Fertilizer fertilizer)
        {
            this.fertilizer = fertilizer;
            FertilizerBlend = fertilizer.FertilizerName;
            IsFertilizer = true;
        }
        public void LoadDataBlend(Blend blend)
        {
            this.blend = blend;
            FertilizerBlend = blend.Description;
            IsFertilizer = false;
        }

        public void LoadProductFromSeedingUnits(AirCartTankConfiguration aircarttankconfig)
        {

        }
    }
}
