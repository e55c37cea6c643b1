/*
 * Wraps one AirDrillType for the editor's drill type choices, holding its id and DrillType text.
 * SetAirDrillType copies both from the record, and only DrillType raises a change notification.
 */
using System;
using CropRecordsWPF;
using CropRecordsClientDB;

namespace DalbeZo.Views.EditDropDowns.AirDrillTemplates
{
    public class AirDrillTemplatesEditor_AirDrillType_ViewModel : ViewModelBase
    {
        #region Private Declarations
        string drillType = "";
        Guid airDrillTypeID = Guid.Empty;
        #endregion
        #region Public Methods
        public AirDrillTemplatesEditor_AirDrillType_ViewModel()
        {
        }
        
        /// <summary>
        /// The drill type
        /// </summary>
        public string DrillType
        {
            get
            {
                return this.drillType;
            }
            set
            {
                this.drillType = value;
                RaisePropertyChanged("DrillType");
            }
        }

        /// <summary>
        /// Neither this setter nor SetAirDrillType raises a change notification for this value.
        /// </summary>
        public Guid AirDrillTypeID
        {
            get
            {
                return this.airDrillTypeID;
            }
            set
            {
             this.airDrillTypeID = value;
            }
        }
        #endregion
        #region Event Handlers
        public void SetAirDrillType(AirDrillType airDrillType, CropRecordsApp app)
        {
            this.App = app;
            this.airDrillTypeID = airDrillType.AirDrillTypeID;
            this.DrillType = airDrillType.DrillType;

        }
        #endregion
    }

}
