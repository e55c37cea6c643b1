using CropRecordsPCL;
using System;
using System.Drawing;



using System.IO;
using System.Threading;
using CropRecordsPCL.Models;
using Microsoft.Extensions.Logging;
using MigraDocCore.Rendering;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;

namespace CropRecordsClientDB
{
    [SRDISingleton]
    public partial class GeneralFarmReportXMLPrinter
    {

        private ILogger<GeneralFarmReportXMLPrinter> m_logger;
        public GeneralFarmReportXMLPrinter(ILogger<GeneralFarmReportXMLPrinter> logger)
        {
            m_logger = logger;

        }


        /// <summary>
        /// Returns the path of the written PDF, or "" when CreatePDF2 reports failure or when any
        /// exception is caught and logged.
        /// </summary>
        public string PrintPDF(GeneralFarmReportXML generalFarmReportXml)
        {
            string sOut = "";

            string basename = "GeneralFarmReport" + CropRecordsPCL.Reports.ReportsHelper.ShortDate();

            try
            {
                string directory = generalFarmReportXml.TempDirectoryPath;
                if (!Directory.Exists(directory))
                {
                    try
                    {
                        Directory.CreateDirectory(directory);
                        // This polls every 50 ms for as long as the directory is not visible. An
                        // exception from the create is swallowed, and the outer code goes on with
                        // the same path.
                        while (!Directory.Exists(directory))
                        {
                            Thread.Sleep(50); //Wait For Dropbox to create file
                        }
                    }
                    catch (Exception)
                    {
                        //We Tried
                    }
                }

                bool SearchingName = false;
                int DuplicatePrefix = 0;
                // Tries GeneralFarmReport<date>.pdf first, then "(1)", "(2)" and so on. A name is
                // skipped only when the file exists and is held open. An existing file that is not
                // locked is reused.
                while (SearchingName == false)
                {
                    string DuplicatePostfix = "";
                    if (DuplicatePrefix > 0) { DuplicatePostfix = "(" + DuplicatePrefix.ToString() + ")"; }

                    string candidatePath = Path.Combine(directory, basename + DuplicatePostfix + ".pdf");

                    bool InUse = false;
                    if (File.Exists(candidatePath))
                    {
                        if (IsFileOpen(candidatePath)) { InUse = true; }
                    }

                    // The counter is incremented before the check, so if base.pdf is locked the
                    // next pass builds base(1).pdf.
                    DuplicatePrefix++;

                    // The loop ends after the first unlocked name, whether or not CreatePDF2
                    // succeeds. A failed write is not retried under another name.
                    if (!InUse)
                    {
                        SearchingName = true;
                        if (CreatePDF2(generalFarmReportXml, candidatePath) == true)
                        {
                            sOut = candidatePath;
                        }
                    }

                }
            }
            catch (Exception e)
            {
                m_logger.LogError(e.ToString());
            }

            return sOut;

        }


        /// <summary>
        /// All five properties must match. The non-short-circuit &amp; evaluates every comparison,
        /// and both fonts must be non-null.
        /// </summary>
        private bool FontsAreTheSame(System.Drawing.Font font1, System.Drawing.Font font2)
        {
            bool AreTheSame = false;

            if ((((font1.Bold == font2.Bold) & (font1.Underline == font2.Underline)) & (font1.Italic == font2.Italic)) & (font1.Size == font2.Size) & (font1.Name == font2.Name))
            {
                AreTheSame = true;
            }

            return AreTheSame;
        }




        /// <summary>
        /// Maps a System.Drawing font and colour to a MigraDoc font. "Microsoft Sans Serif" is
        /// swapped for Calibri, bold and italic are copied, and underline is not carried over.
        /// </summary>
        private MigraDocCore.DocumentObjectModel.Font FontToPDFFont(System.Drawing.Font font, System.Drawing.Color fontcolor)
        {

            string FontName = font.FontFamily.Name;
            if (FontName == "Microsoft Sans Serif") { FontName = "Calibri"; }

            MigraDocCore.DocumentObjectModel.Font output = new MigraDocCore.DocumentObjectModel.Font(FontName, font.Size);
            output.Bold = font.Bold;
            output.Italic = font.Italic;
            // The colour's own alpha is carried over, so an opaque colour gives visible text.
            output.Color = new MigraDocCore.DocumentObjectModel.Color(fontcolor.A, fontcolor.R, fontcolor.G, fontcolor.B);



            return output.Clone();
        }








        //This Can Be Used to Search For File to See If Printer Is Done
        private bool IsFileOpen(string filePath)
        {
            // Opening for write and closing at once tests for a lock. An IOException such as a
            // sharing violation counts as open. Other exceptions, such as
            // UnauthorizedAccessException, reach the caller. A missing file would be created by
            // OpenWrite, which is why PrintPDF checks File.Exists first.
            bool result = false;
            try
            {
                File.OpenWrite(filePath).Close();
                // file opened - is ready
            }
            catch (System.IO.IOException)
            {
                // file is not ready
                result = true;
            }
            return result;
        }



    }
}
