/*
 * Row view model for one farm and field entry in a list. It holds the IDs, names and crop name,
 * plus display values such as image count, most recent image date and visibility. Each constructor
 * copies the same identity values, taken from a sync result, another row or plain arguments.
 * ShowImageExportCommand asks the stored navigator to show the image export for this row in the
 * parent list's tabbed view.
 */
using DalbeZo.Views.MainWPF.TabbedView;
using DalbeZo.Views.ElnoRexFarmFieldList;
using CropRecordsPCL.Sync;
using System;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.ElnoRexFarmFieldList
{
    public class ElnoRexFarmFieldRowViewModel : ViewModelBase
    {
        /// <summary>
        /// Set only by the constructor that takes a navigator.
        /// </summary>
        private readonly ElnoRexImageExport_TabNavigator _elnoRexImageExportTabNavigator;

        public Guid FarmID { get; internal set; }
        public Guid FieldID { get; internal set; }
        private string _farm = string.Empty;

        private string _cropName;
        /// <summary>
        /// The FarmName, Parent and FieldName setters raise no change notification, unlike the
        /// SetProperty-based properties below, so bound views are not told when these change after
        /// construction.
        /// </summary>
        public string FarmName
        {
            get
            {
                return _farm;
            }

            set
            {
                _farm = value;
            }

        }

        private ElnoRexFarmFieldList_ViewModel _parent;
        public ElnoRexFarmFieldList_ViewModel Parent 
        {
            get
            {
                return _parent;
            }

            set
            {
                _parent = value;
            }

        }

        private string _fieldName = string.Empty;
        public string FieldName
        {
            get
            {
                return _fieldName;
            }
            set
            {
                _fieldName = value;
            }
        }



        private DateTime _operationDate;

        public DateTime OperationDate
        {
            get
            {
                return _operationDate;
            }
            set
            {
                SetProperty(ref _operationDate, value, nameof(OperationDate));
            }
        }

        private string _mostRecentImageDate = string.Empty;

        /// <summary>
        /// Kept as preformatted text rather than as a DateTime.
        /// </summary>
        public string MostRecentImageDate
        {
            get
            {
                return _mostRecentImageDate;
            }
            set
            {
                SetProperty(ref _mostRecentImageDate, value, nameof(MostRecentImageDate));
            }
        }

        public string CropName
        {
            get
            {
                return _cropName;
            }
            set
            {
                SetProperty(ref _cropName, value, nameof(CropName));
            }
        }

        private string _numberOfFieldImages = string.Empty;

        /// <summary>
        /// Text form kept separately from ImageCount; neither one is updated from the other here.
        /// </summary>
        public string NumberOfFieldImages
        {
            get
            {
                return _numberOfFieldImages;
            }
            set
            {
                SetProperty(ref _numberOfFieldImages, value, nameof(NumberOfFieldImages));
            }
        }

        private int _imageCount;

        public int ImageCount
        {
            get
            {
                return _imageCount;
            }
            set
            {
                SetProperty(ref _imageCount, value, nameof(ImageCount));
            }
        }

        /// <summary>
        /// Defaults to true, so a new row is shown until something hides it.
        /// </summary>
        private bool _isVisible = true;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                SetProperty(ref _isVisible, value, nameof(IsVisible));
            }
        }

        /// <summary>
        /// The only constructor that stores an image export navigator.
        /// </summary>
        public ElnoRexFarmFieldRowViewModel(ServerSync_ElnoRex_FarmFields_Result_V1 farmField, ElnoRexImageExport_TabNavigator elnoRexImageExportTabNavigator)
        {
            _elnoRexImageExportTabNavigator = elnoRexImageExportTabNavigator;
            FarmID = farmField.FarmID;
            FarmName = farmField.FarmName;
            FieldID = farmField.FieldID;
            FieldName = farmField.FieldName;
            CropName = farmField.CropName;
        }

        /// <summary>
        /// A new command object is built on every get. Parent must be set before it runs, because
        /// the handler reads TabbedView, ElnoRexName and IsAdministratorMode from it.
        /// </summary>
        public ICommand ShowImageExportCommand
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    // The ElnoRex name is passed as a one-element collection expression.
                    await this._elnoRexImageExportTabNavigator.DisplayElnoRexImageExport(this.Parent.TabbedView, [this.Parent.ElnoRexName], this, null, Parent.IsAdministratorMode);
                });
            }

        }

        /// <summary>
        /// Copies the same values as the navigator constructor but does not store a navigator.
        /// </summary>
        public ElnoRexFarmFieldRowViewModel(ServerSync_ElnoRex_FarmFields_Result_V1 farmField)
        {
            FarmID = farmField.FarmID;
            FarmName = farmField.FarmName;
            FieldID = farmField.FieldID;
            FieldName = farmField.FieldName;
            CropName = farmField.CropName;
        }

        /// <summary>
        /// Copies only the IDs, names and CropName. Parent, counts, dates and IsVisible keep their
        /// defaults, so the copy starts visible.
        /// </summary>
        public ElnoRexFarmFieldRowViewModel(ElnoRexFarmFieldRowViewModel farmField)
        {
            FarmID = farmField.FarmID;
            FarmName = farmField.FarmName;
            FieldID = farmField.FieldID;
            FieldName = farmField.FieldName;
            CropName = farmField.CropName;
        }

        /// <summary>
        /// Farm-only row: FieldID stays Guid.Empty, FieldName stays empty and CropName stays null.
        /// </summary>
        public ElnoRexFarmFieldRowViewModel(Guid farmId, string farmName)
        {
            FarmID = farmId;
            FarmName = farmName;
        }
  
        /// <summary>
        /// Builds a row from plain values; all other members keep their defaults.
        /// </summary>
        public ElnoRexFarmFieldRowViewModel(Guid farmId, string farmName, Guid fieldId, string fieldName, string cropName)
        {
            FarmID = farmId;
            FarmName = farmName;
            FieldID = fieldId;
            FieldName = fieldName;
            CropName = cropName;
        }
    }


}
