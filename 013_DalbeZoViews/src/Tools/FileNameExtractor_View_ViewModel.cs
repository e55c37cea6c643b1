/*
 * Builds a CSV of GPS positions for the JPEG images in a user-chosen folder. The folder command
 * stores the path, and the CSV command runs the scan on a background task. Each .jpg is opened,
 * and its latitude and longitude are read from image property items and converted to signed
 * decimal degrees. The rows of name, latitude and longitude are saved as GoProFileInfo.csv in that
 * same folder and opened through the shell. The button flag is cleared while the scan runs and set
 * again on the UI thread afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Input;
using CropRecordsWPF;
using RenraTec.CSV;

namespace DalbeZo.Views.Tools
{
    public class FileNameExtractor_View_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(FileNameExtractor_View);
        }

        public FileNameExtractor_View_ViewModel()
        {
            HeaderText = "Get GoPro File Properties";
        }
        public string SourceDirectoryPath { get { return _sourceDirectoryPath; } set { _sourceDirectoryPath = value; RaisePropertyChanged("SourceDirectoryPath"); } }
        public bool GetCSVButtonEnabled { get { return _getCsvButtonEnabled; } set { _getCsvButtonEnabled = value; RaisePropertyChanged("GetCSVButtonEnabled"); } }

        private string _sourceDirectoryPath = "";
        private bool _getCsvButtonEnabled = true;

        public void SetApp(CropRecordsApp app)
        {
            App = app;
        }

        ICommand selectSourceDirectoryCommand;
        public ICommand SelectSourceDirectoryCommand
        {
            get
            {
                // The command is created once and cached, so every read of the property returns
                // the same instance.
                return selectSourceDirectoryCommand ?? (selectSourceDirectoryCommand = new DelegateCommand(SelectSourceDirectoryAction));
            }
        }
        private void SelectSourceDirectoryAction()
        {
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                // An empty SelectedPath opens the dialog at its default location rather than at
                // the previous choice. Cancelling leaves the path unchanged.
                dlg.SelectedPath = "";
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    SourceDirectoryPath = dlg.SelectedPath;
                }
            }
        }

        ICommand getCSVCommand;
        public ICommand GetCSVCommand
        {
            get
            {
                return getCSVCommand ?? (getCSVCommand = new DelegateCommand(GetCSVAction));
            }
        }
        private void GetCSVAction()
        {
            // The button is disabled before the background work starts so a second click cannot
            // start an overlapping scan. The continuation below re-enables it.
            GetCSVButtonEnabled = false;
            // FromCurrentSynchronizationContext is evaluated here, on the thread that ran the
            // command. The continuation that sets the flag back to true therefore runs on that
            // thread once the task ends.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    var csv = new CRCSV();
                    csv.AddHeadings(new List<string>
                    {
                        "filename",
                            "lat",
                            "lon"
                    });
                    var directory = new DirectoryInfo(_sourceDirectoryPath);
                    // A folder that does not exist produces no CSV and no message. An empty path
                    // instead makes the DirectoryInfo constructor throw, and the catch below
                    // reports that.
                    if (directory.Exists)
                    {
                        // Only the folder's top level is scanned, and only files whose extension
                        // is .jpg in any letter case.
                        foreach (var file in directory.EnumerateFiles().ToList())
                        {
                            if (file.Extension.ToLower() == ".jpg")
                            {
                                // The using declaration disposes the image at the end of each
                                // iteration, which releases the file before the next one opens.
                                using var img = Image.FromFile(file.FullName);
                                var lat = GetLatitude(img);
                                var lon = GetLongitude(img);
                                // A coordinate that is null because the image lacks the property
                                // items prints as an empty cell, since ToString on an empty
                                // nullable gives an empty string.
                                csv.AddRow(new List<string>
                                {
                                    file.Name,
                                    lat.ToString(),
                                    lon.ToString()
                                });
                            }
                        }
                        var csvPath = Path.Combine(_sourceDirectoryPath, "GoProFileInfo.csv");
                        csv.Save(csvPath);
                        var info = new ProcessStartInfo()
                        {
                            FileName = csvPath,
                            UseShellExecute = true
                        };
                        System.Diagnostics.Process.Start(info);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception, such as an unreadable image or a failed save, ends the whole
                    // scan. No partial CSV is written, because saving comes after the loop.
                    System.Windows.Forms.MessageBox.Show(ex.Message, HeaderText);
                }
            }).ContinueWith(t => GetCSVButtonEnabled = true, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Property item 1 is passed as the reference letter and item 2 as the coordinate value.
        /// GetPropertyItem throws ArgumentException when the image lacks an item, and that becomes
        /// null here.
        /// </summary>
        public static double? GetLatitude(Image targetImg)
        {
            try
            {
                PropertyItem propItemRef = targetImg.GetPropertyItem(1);
                PropertyItem propItem = targetImg.GetPropertyItem(2);

                return ExifGpsToDouble(propItemRef, propItem);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Works like GetLatitude, but with items 3 and 4.
        /// </summary>
        public static double? GetLongitude(Image targetImg)
        {
            try
            {
                PropertyItem propItemRef = targetImg.GetPropertyItem(3);
                PropertyItem propItem = targetImg.GetPropertyItem(4);

                return ExifGpsToDouble(propItemRef, propItem);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The value holds three unsigned rationals: degrees, minutes and seconds. Each is a 4-byte
        /// numerator followed by a 4-byte denominator, read in the machine's byte order. They
        /// combine as degrees + minutes/60 + seconds/3600. For example, 37/1, 30/1 and 3600/100
        /// give 37 + 0.5 + 0.01 = 37.51.
        /// </summary>
        private static double ExifGpsToDouble(PropertyItem propItemRef, PropertyItem propItem)
        {
            double degreesNumerator = BitConverter.ToUInt32(propItem.Value, 0);
            double degreesDenominator = BitConverter.ToUInt32(propItem.Value, 4);
            // The division is done in double, so a zero denominator yields NaN or infinity instead
            // of throwing.
            double degrees = degreesNumerator / degreesDenominator;

            double minutesNumerator = BitConverter.ToUInt32(propItem.Value, 8);
            double minutesDenominator = BitConverter.ToUInt32(propItem.Value, 12);
            double minutes = minutesNumerator / minutesDenominator;

            double secondsNumerator = BitConverter.ToUInt32(propItem.Value, 16);
            double secondsDenominator = BitConverter.ToUInt32(propItem.Value, 20);
            double seconds = secondsNumerator / secondsDenominator;

            double coorditate = degrees + (minutes / 60d) + (seconds / 3600d);
            // Only the first byte of the reference item is read. S or W flips the sign, so the
            // example above with reference S becomes -37.51; N, E or any other letter leaves it
            // positive.
            string gpsRef = System.Text.Encoding.ASCII.GetString(new byte[] { propItemRef.Value[0] });

            if (gpsRef == "S" || gpsRef == "W")
            {
                coorditate *= -1;
            }

            return coorditate;
        }
    }
}
