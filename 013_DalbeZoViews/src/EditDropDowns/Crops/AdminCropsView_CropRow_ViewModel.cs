/*
 * Holds the bindable state for one crop row in a list. SetCrop copies the crop's name and ID into
 * the row, and Refresh reloads the crop and copies them again. Setting IsActiveRow switches the
 * row background between light sky blue and transparent. The row's select button passes the row
 * itself to a command that the owning list assigns through OnSelectCropButtonCommand.
 */
using System;
using System.Windows.Input;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.Crops
{
    public class AdminCropsView_CropRow_ViewModel : ViewModelBase,
        IComparable<AdminCropsView_CropRow_ViewModel>
    {
        Crop crop;

        public Crop Crop => crop;
        /// <summary>
        /// Stays Guid.Empty until SetCrop runs.
        /// </summary>
        public override Guid ID => cropID;
        private Guid cropID = Guid.Empty;

        public AdminCropsView_CropRow_ViewModel()
        {
        }

        private string cropName;

        public string CropName
        {
            get { return cropName; }
            set
            {
                cropName = value;
                OnPropertyChanged("CropName");
            }
        }

        private bool isActiveRow;

        public bool IsActiveRow
        {
            get { return isActiveRow; }
            set
            {
                isActiveRow = value;
                OnPropertyChanged("IsActiveRow");

                if (isActiveRow == true)
                {
                    ChangeBackGround = System.Windows.Media.Brushes.LightSkyBlue;
                }
                else
                {
                    ChangeBackGround = System.Windows.Media.Brushes.Transparent;
                }
            }
        }

        private System.Windows.Media.Brush changeBackGround;

        public System.Windows.Media.Brush ChangeBackGround
        {
            get { return changeBackGround; }
            set
            {
                changeBackGround = value;
                OnPropertyChanged("ChangeBackGround");
            }
        }

        /// <summary>
        /// Must be called before Refresh, because Refresh dereferences the stored crop and would
        /// throw a NullReferenceException if it were still null.
        /// </summary>
        public void SetCrop(Crop crop)
        {
            this.crop = crop;
            CropName = crop.CropName;
            cropID = crop.CropID;
        }

        public override void Refresh()
        {
            crop.Reload();
            SetCrop(crop);
        }

        /// <summary>
        /// Orders rows by CropName with a culture-sensitive string comparison. A null name on this
        /// row throws. A null name on the other row sorts before this one.
        /// </summary>
        public int CompareTo(AdminCropsView_CropRow_ViewModel other)
        {
            return this.CropName.CompareTo(other.CropName);
        }

        private bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        private RelayCommand<AdminCropsView_CropRow_ViewModel> onSelectCropButtonCommand;

        public RelayCommand<AdminCropsView_CropRow_ViewModel> OnSelectCropButtonCommand
        {
            get => onSelectCropButtonCommand;
            set => onSelectCropButtonCommand = value;
        }

        /// <summary>
        /// A new DelegateCommand is built on every read of this property. Executing it does nothing
        /// until a list has assigned OnSelectCropButtonCommand.
        /// </summary>
        public System.Windows.Input.ICommand SelectCropButtonCommand => new DelegateCommand(
            async () =>
            {
                OnSelectCropButtonCommand?.Execute(this);
            }
        );
    }
}
