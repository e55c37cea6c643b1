/*
 * Lets a user preview soil test point placement on a randomly chosen SWAT map. SetApp loads the
 * SWAT map files from the file sync repository. The random-map command then picks one, records its
 * path, resolves its file sync topic to farm and field names, and calls ReloadMap. ReloadMap turns
 * the map into a soil test point image, marks and labels each point, writes the bitmap to the
 * daily temp folder and publishes its path in OutputFilePath. The refresh command reuses the
 * current path and picks a random map only when none is set yet.
 */
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.GIS;
using CropRecordsPCL.ServerConnection;
using CropRecordsPCL.Models.FileSync;
using CropRecordsWPF;
using ReactiveUI;
using System;
using System.Reactive;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DalbeZo.Views.SoilSampling
{

    public partial class SoilSamplingPointsTestView : UserControl
    {
        public SoilSamplingPointsTestView()
        {
            InitializeComponent();
        }
    }


    [SRDITransient]
    public class SoilSamplingPointsTestView_ViewModel : ViewModelBase
    {
        DBInfo dbinfo;
        ClientDeviceUser _clientDeviceUser;
        /// <summary>
        /// Seeded from a fresh GUID's hash so each view model instance gets its own sequence of
        /// random map picks.
        /// </summary>
        Random rand = new Random(Guid.NewGuid().GetHashCode());

        public override Type WPFViewType()
        {
            return typeof(SoilSamplingPointsTestView);
        }

        // properties

        private string _swatMapPath = "";
        /// <summary>
        /// Path of the map file that ReloadMap reads. An empty string tells RefreshSwatMapAction
        /// that no map has been chosen yet.
        /// </summary>
        public string SwatMapPath {
            get => _swatMapPath;
            set
            {
                _swatMapPath = value;
                RaisePropertyChanged("SwatMapPath");
            }
        }

        private string _farmName = "";
        public string FarmName {
            get => _farmName;
            set
            {
                _farmName = value;
                RaisePropertyChanged("FarmName");
            }
        }

        private string? _fieldName = "";
        public string? FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        private string _outputFilePath = "";
        /// <summary>
        /// Path of the last bitmap written by ReloadMap, or null when the image step returned no
        /// PNG.
        /// </summary>
        public string OutputFilePath
        {
            get => _outputFilePath;
            set
            {
                _outputFilePath = value;
                RaisePropertyChanged("OutputFilePath");
            }
        }


        // services
        IFileSyncFileRepository _fileSyncFileRepository;
        IFileSyncTopicRepository _fileSyncTopicRepository;

        // data

        private List<CropRecordsPCL.Models.FileSync.IFileSyncFile> swatMaps;


        /// <summary>
        /// Dependencies arrive by injection. The database info comes from the device user's
        /// database and later serves the farm and field lookups and the temp folder for output
        /// images.
        /// </summary>
        public SoilSamplingPointsTestView_ViewModel(CropRecordsApp app, ClientDeviceUser clientDeviceUser, 
            IFileSyncFileRepository fileSyncFileRepository, IFileSyncTopicRepository fileSyncTopicRepository)
        {
            App = app;
            SourceScreen = System.Guid.NewGuid();
            _clientDeviceUser = clientDeviceUser;
            HeaderText = "Assign Soil Sample Points";

            this._fileSyncFileRepository = fileSyncFileRepository;
            _fileSyncTopicRepository = fileSyncTopicRepository;
            this.dbinfo = _clientDeviceUser.UserDB.dbinfo;
        }

        /// <summary>
        /// Must run before either command, because GetRandomSwapMapAction reads the swatMaps list
        /// that this fills.
        /// </summary>
        public void SetApp()

        {
            swatMaps = _fileSyncFileRepository.GetAllSwatMaps();
        }

        private ICommand getRandomSwapMapCommand;
        /// <summary>
        /// Created on first access and cached, so the binding gets the same command instance on
        /// every read.
        /// </summary>
        public ICommand GetRandomSwapMapCommand
        {
            get
            {
                return getRandomSwapMapCommand
                    ?? (getRandomSwapMapCommand = new DelegateCommand(GetRandomSwapMapAction));
            }
        }

        /// <summary>
        /// Does nothing when there are no maps. Otherwise Next(0, Count) returns an index from 0 to
        /// Count - 1, so with three maps the pick is 0, 1 or 2. SwatMapPath is set before the topic
        /// lookup, so when the topic is not in the database the path changes but the farm name,
        /// field name and image keep their old values.
        /// </summary>
        private async void GetRandomSwapMapAction()

        {
            if (swatMaps.Count > 0)
            {
                int index = rand.Next(0, swatMaps.Count);
                var randomSwatKmz = swatMaps[index];

                string? kmzPath = randomSwatKmz.FilePath?.ToString();

                SwatMapPath = kmzPath.ToString();

                var fileSyncTopic = await _fileSyncTopicRepository.GetByID(randomSwatKmz.FileSyncTopicID)
                    .ConfigureAwait(false);

                // A missing farm or field record clears the matching name rather than keeping the
                // previous map's name.
                if (fileSyncTopic.ExistsInDatabase)
                {
                    var farm = new Farm_Desktop(dbinfo, fileSyncTopic.FarmID);
                    if (farm.ExistsInDatabase)
                    {
                        FarmName = farm.FarmName;
                    }
                    else
                    {
                        FarmName = "";
                    }
                    var field = new Field(dbinfo, fileSyncTopic.FieldID);
                    if (field.ExistsInDatabase)
                    {
                        FieldName = field.FieldName;
                    }
                    else
                    {
                        FieldName = "";
                    }
                    ReloadMap();
                }
            }
        }

        ICommand refreshSwatMapCommand;
        public ICommand RefreshSwatMapCommand
        {
            get
            {
                return refreshSwatMapCommand
                    ?? (refreshSwatMapCommand = new DelegateCommand(RefreshSwatMapAction));
            }
        }

        /// <summary>
        /// An empty path means no map was picked yet, so a random one is chosen. Otherwise the
        /// current map is redrawn, which writes a new file because each save uses a new GUID name.
        /// </summary>
        private void RefreshSwatMapAction()
        {
            if (_swatMapPath == "")
            {
                GetRandomSwapMapAction();
            }
            else
            {
                ReloadMap();
            }
        }

        /// <summary>
        /// Reads the current map, asks SoilTestPoints_Manager for the image and soil test points,
        /// and turns the result into a bitmap on disk whose path goes to OutputFilePath.
        /// </summary>
        void ReloadMap()
        {
            CRKmz kmz = new CRKmz(_swatMapPath);
            var result = SoilTestPoints_Manager.CreateSoilTestPointsImage(kmz, 5);

            var png = result.PNG;
            if (png != null)
            {
                var bmp = new Bitmap(png.imageWidth, png.imageHeight);

                // Copies the image pixel by pixel. The outer loop walks rows (y), the inner loop
                // walks columns (x), and pixels is indexed [x, y].
                for (int i = 0; i < png.imageHeight; i++)
                {
                    for (int j = 0; j < png.imageWidth; j++)
                    {
                        var p = png.pixels[j, i];
                        bmp.SetPixel(j, i, System.Drawing.Color.FromArgb(
                            Convert.ToInt32(p.A), Convert.ToInt32(p.R), Convert.ToInt32(p.G), Convert.ToInt32(p.B))
                            );
                    }
                }

                var soilTestPoints = result.SoilTestPoints;


                if (soilTestPoints != null)
                {
                    // Each point of each zone gets a marker and the zone's name.
                    foreach (var soilTestPoint in soilTestPoints)
                    {
                        var name = soilTestPoint.ZoneName;

                        foreach (var t in soilTestPoint.points)
                        {
                            // Marks the point with a plus shape whose arms are two pixels long.
                            // Each arm pixel is drawn only when it lies inside the bitmap, so a
                            // point at x = 0 loses its two left pixels but keeps the rest.
                            var c = System.Drawing.Color.Black;
                            var x = t.Item1;
                            var y = t.Item2;
                            bmp.SetPixel(x, y, c);

                            if ((y - 1) >= 0)
                            {
                                bmp.SetPixel(x, y - 1, c);
                            }

                            if ((y - 2) >= 0)
                            {
                                bmp.SetPixel(x, y - 2, c);
                            }

                            if ((y + 1) < bmp.Height)
                            {
                                bmp.SetPixel(x, y + 1, c);
                            }

                            if ((y + 2) < bmp.Height)
                            {
                                bmp.SetPixel(x, y + 2, c);
                            }

                            if ((x - 1) >= 0)
                            {
                                bmp.SetPixel(x - 1, y, c);
                            }

                            if ((x - 2) >= 0)
                            {
                                bmp.SetPixel(x - 2, y, c);
                            }

                            if ((x + 1) < bmp.Width)
                            {
                                bmp.SetPixel(x + 1, y, c);
                            }

                            if ((x + 2) < bmp.Width)
                            {
                                bmp.SetPixel(x + 2, y, c);
                            }
                            // The zone name is drawn with its top-left corner at the point, on top
                            // of the marker.
                            var graphics = Graphics.FromImage(bmp);
                            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                            var xf = (float)x;
                            var yf = (float)y;

                            graphics.DrawString(name, new Font("Tahoma", 8f), Brushes.Black, xf, yf);
                            graphics.Flush();


                        }


                    }

                }

                // create path for bmp
                var folder = dbinfo.TempDirectoryDaily;
                // The daily temp folder is created on demand before the save.
                if (!System.IO.Directory.Exists(folder))
                {
                    System.IO.Directory.CreateDirectory(folder);
                }

                // save to file
                var guid = System.Guid.NewGuid();
                // A new GUID per save gives each redraw its own file name, so earlier outputs are
                // not overwritten.
                string outputPath = System.IO.Path.Combine(folder, guid.ToString() + ".bmp");
                bmp.Save(outputPath);
                OutputFilePath = outputPath;

            }
            else
            {
                // When no PNG comes back, no file is written and OutputFilePath is set to null.
                OutputFilePath = null;
            }

        }


    }
}
