using CropRecordsWPF;
using NetTopologySuite.Geometries;
using System;
using System.Windows;
using System.Windows.Controls;
using CropRecordsClientDB;

namespace DalbeZo.Views.BayMaps.BayMapObservationMainView
{
    /// <summary>
    /// List entry for one bay map, shown as a button labelled with its creation date.
    /// </summary>
    public class BayMapListViewModel : ViewModelBase, IComparable<BayMapListViewModel>
    {
        #region Properties
        /// <summary>Farm that the Bay map is associated to.</summary>
        private Farm_Desktop farm;
        /// <summary>BayMap being displayed in the selection list.</summary>
        private BayMap bayMap;
        public BayMap BayMap
        {
            get { return this.bayMap; }
        }
        ///<summary>The ID of the baymap.</summary>
        public System.Guid bayMapID = System.Guid.Empty;
        /// <summary>The ID of the baymap.</summary>
        public override Guid ID
        {
            get { return this.bayMapID; }
        }
        /// <summary>The clientDeviceUser that contains this point.</summary>
        private ClientDeviceUser clientDeviceUser;
        /// <summary>Text displayed on the button to select the BayMap.</summary>
        private string bayMapButtonText;
        /// <summary>Text displayed on the button to select the BayMap.</summary>
        public string BayMapButtonText
        {
            get
            {
                return this.bayMapButtonText;
            }
            set
            {
                this.bayMapButtonText = value;
                this.OnPropertyChanged("BayMapButtonText");
            }
        }
        /// <summary>Indicates if the point is selected.</summary>
        private bool selected;
        /// <summary>Indicates if the point is selected.</summary>
        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
                this.OnPropertyChanged("Selected");
            }
        }
        #endregion

        #region Constructor
        /// <summary>Initializes a new instance of the BayMapListViewModel class.</summary>
        /// <remarks>Default constructor.</remarks>
        public BayMapListViewModel()
        {

        }
        #endregion

        #region Methods
        public void SetBayMap(CropRecordsApp app, ClientDeviceUser clientDeviceUser, Farm_Desktop farm, BayMap baymap)
        {
            this.bayMap = baymap;
            // Read before any null check, so a null baymap throws here even though later lines
            // allow for null.
            this.bayMapID = this.bayMap.BayMapID;
            this.clientDeviceUser = clientDeviceUser;
            this.farm = farm;
            this.App = app;
            var createdTicks = baymap?.DateCreatedTicks ?? 0;
            // DateCreatedTicks is stored as UTC ticks and converted to the farm's local time for
            // the label.
            var createdDateUtc = new DateTime(createdTicks, DateTimeKind.Utc);
            var createdDateLocal = CropRecordsPCL.Models.IFarm_Manager.ToFarmLocalTime(createdDateUtc, farm);
            // The label shows only the date, so maps created on the same day show the same text.
            this.BayMapButtonText = createdDateLocal.ToString("MMM dd yyyy");
        }

        public override void Refresh()
        {
            // Reloads the map before rebuilding the label, so the text reflects the stored
            // creation date.
            this.bayMap.Reload();
            this.SetBayMap(App, this.clientDeviceUser, this.farm, this.bayMap);
        }
       
        /// <summary>Compares the properties of this instance to a specified BayMapListView and returns an integer that indicates whether this instance precedes, follows, or appears in the same position as the other value in the sort order.</summary>
        /// <param name="other">A BayMap list to compare to the current instance.</param>
        /// <returns>A signed number indicating the relative positions of this instance and the BayMap list.</returns>
        public int CompareTo(BayMapListViewModel other)
        {
			// Arguments are reversed so sorting puts the newest maps first.
			return other.BayMap.DateCreatedTicks.CompareTo(this.BayMap.DateCreatedTicks);
        }
        #endregion
    }
}
