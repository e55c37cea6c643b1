/*
 * Holds one display row of statistics: a farm name and an acreage that is already formatted as
 * text. Each setter raises a change notification by property name, so a bound view refreshes when
 * the value is set.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.ServerConnection;
using DalbeZo.Views.MainWPF.TabbedView;

namespace DalbeZo.Views.UserView.AdminJohnDeere
{
    public class JohnDeereStatisticView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(JohnDeereStatisticView);
        }

        /// <summary>
        /// Both fields start as empty strings, so an unset row binds to blank text rather than
        /// null.
        /// </summary>
        private string _farmName = "";
        private string _acres = "";

        #region Constructors

        public JohnDeereStatisticView_ViewModel()
        {
            
        }

        #endregion

        #region Properties

        public string FarmName
        {
            get { return _farmName; }
            set { _farmName = value; RaisePropertyChanged("FarmName"); }
        }

        public string Acres
        {
            get { return _acres; }
            set { _acres = value; RaisePropertyChanged("Acres"); }
        }

        #endregion
    }
}
