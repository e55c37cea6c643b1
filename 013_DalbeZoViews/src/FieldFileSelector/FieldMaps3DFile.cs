using System;
using System.Windows.Input;
using CropRecordsWPF;

namespace DalbeZo.Views.FieldFileSelector
{
    /// <summary>
    /// One map layer file in the selector. Sorting orders layers by name keyword so the SWAT map
    /// comes first.
    /// </summary>
    public class FieldMaps3DFile : ViewModelBase, IComparable<FieldMaps3DFile>
    {
        private string fileName = "";
        private bool apply;
        private uint opacity = 100;

        public event EventHandler SelectionChanged;

        protected virtual void RaiseSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null) SelectionChanged(this, e);
        }

        #region methods

        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value;
                RaisePropertyChanged("FileName");
            }
        }

        public string FilePath { get; set; }

        /// <summary>
        /// Setting Apply raises SelectionChanged on every set, even when the value is unchanged,
        /// and raises no PropertyChanged.
        /// </summary>
        public bool Apply
        {
            get => apply;
            set
            {
                apply = value;

                RaiseSelectionChanged(new EventArgs());
            }
        }

        public uint Opacity
        {
            get => opacity;
            set
            {
                opacity = value;

                RaisePropertyChanged("Opacity");
            }
        }

        /// <summary>
        /// Each get returns a new command. Running it only clears Apply, which fires
        /// SelectionChanged.
        /// </summary>
        public ICommand RemoveLayerCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    Apply = false;
                });
            }
        }

        #endregion

        public override void Dispose()
        {
            base.Dispose();
        }

        #region IComparable
        /// <summary>
        /// this custom sort function provides the sorting logic for various
        /// FieldMaps3D filenames
        ///
        /// This function ensures that files are sorted so that the SWAT Map
        /// is the first file selected into the Mapping Dataset. We want this
        /// because it also ensures that the basemap is correctly applied to
        /// FieldID 1
        /// </summary>
        /// <param name="that"></param>
        /// <returns></returns>
        public int CompareTo(FieldMaps3DFile that)
        {

            // order files.
            // SWAT Maps will be sorted to be first--this establishes the
            // correct base-map generation for FieldID1
            //
            // "Conduct" Maps will be sorted second to maintain priority of
            // generating FieldID 2
            //
            // VERIS MAPS will be sorted third
            //
            // Zone Maps will be sorted fourth
            // Elevation maps will be sorted fifth
            // Drainage maps will be sorted sixth
            // any other layers will be sorted last

            int thisPriority = GetSortPriority(this);
            // Ties are equal, so files with the same keyword keep no fixed order among themselves
            // under an unstable sort.
            int thatPriority = GetSortPriority(that);

            return thisPriority.CompareTo(thatPriority);

        }

        /// <summary>
        /// True when the name contains "swat" in any case, because that keyword is checked first
        /// and gets priority 0.
        /// </summary>
        public bool IsSWATMap()
        {
            return GetSortPriority(this) == 0;
        }


        /// <summary>
        /// The first keyword matched wins, in the order checked. For example, "swat_zone.tif" gets
        /// 0, not 3. Names with no keyword get int.MaxValue and sort last. Names containing "main"
        /// get 100 and sort just ahead of them. The gaps between 3, 10, 20 and 100 leave room for
        /// new tiers.
        /// </summary>
        private int GetSortPriority(FieldMaps3DFile value)
        {
            int priority = int.MaxValue;
            // fileName starts as "" but can be set to null, which would throw here.
            var n = value.fileName.ToLower();
            if (n.Contains("swat"))
            {
                priority = 0;
            }
            else if (n.Contains("conduct"))
            {
                priority = 1;
            }
            else if (n.Contains("veris"))
            {
                priority = 2;
            }
            else if (n.Contains("zone"))
            {
                priority = 3;
            }
            else if (n.Contains("elevation"))
            {
                priority = 10;
            }
            else if (n.Contains("drainage"))
            {
                priority = 20;
            }
            else if (n.Contains("main"))
            {
                priority = 100; 
            }


            return priority;

        }
        #endregion

    }
}
