/*
 * Pairs a row control with a view model that wraps one WeedDistribution record for editing.
 * WeedDistributionLoadData must run first, because it stores the record and the parent view model,
 * copies the ID and text into fields, and raises a change notice. Edits to Distribution are
 * written back and saved only when they differ from the stored record. Selecting a row tells the
 * parent to refresh its button state.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsWPF;

using Microsoft.Extensions.DependencyInjection;

using NLog;

namespace DalbeZo.Views.EditDropDowns.WeedDistributions
{
	/// <summary>
	/// Interaction logic for WeedDistributionsView_Row.xaml
	/// </summary>
	public partial class WeedDistributionsView_Row : UserControl
	{
		public WeedDistributionsView_Row()
		{
			InitializeComponent();
        }
	}

    public class WeedDistributionsView_Row_ViewModel : ViewModelBase
    {
        #region Public Members

        public WeedDistribution WeedDistribution { get { return weedDistribution; } }
        public System.Guid WeedDistributionID { get { return weedDistributionID; } }

        public string Distribution
        {
            get
            {
                return distribution;
            }
            set
            {
                distribution = value;
                OnPropertyChanged("Distribution");
                // Loading sets the field directly, so a fresh load causes no save, and re-entering
                // the same text also skips Save.
                if (weedDistribution.Distribution != distribution)
                {
                    weedDistribution.Distribution = distribution;
                    weedDistribution.Save();
                }
            }
        }

 

        #endregion


        #region Public Actions

        public void WeedDistributionLoadData(WeedDistribution weedDistribution, WeedDistributionsView_ViewModel parentViewModel)
        {
            this.parentViewModel = parentViewModel;
            this.weedDistribution = weedDistribution;
            weedDistributionID = this.weedDistribution.WeedDistributionID;
            distribution = this.weedDistribution.Distribution;
            OnPropertyChanged("Distribution");
          
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                // Needs parentViewModel from WeedDistributionLoadData, and the parent is told
                // before the change notice is raised.
                parentViewModel.RefreshButtonIsEnabled();
                OnPropertyChanged("IsSelected");
            }
        }
        #endregion

        #region Private

        private WeedDistributionsView_ViewModel parentViewModel;
        private WeedDistribution weedDistribution;
        private string distribution;
        private bool isSelected;
        private Guid weedDistributionID = Guid.Empty;

        #endregion
               
    }



}
