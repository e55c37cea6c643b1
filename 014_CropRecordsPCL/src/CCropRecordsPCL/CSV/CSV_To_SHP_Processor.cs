/*
 * Converts a gzipped CSV point file into a zipped shapefile bundle and reports the outcome on a
 * download status object. Callers set SourceFilePath, DestinationFilePath and optionally
 * Add_EC_GKTVAF before Process, which decompresses beside the source, builds the .shp, optionally
 * writes a PELDANEX_VAF file, and zips the results to the destination. Each outcome sets Status to
 * Done or Errors and raises the changed event.
 */
using CropRecordsPCL;
using CropRecordsPCL.FileDownloads;
using CropRecordsPCL.GIS;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CCropRecordsPCL.CSV
{
	[SRDITransient]
	public class CSV_To_SHP_Processor : CRFileDownloadProcessor
	{
		ICRIO _crIO;
		PELDANEX_VAF_Manager _peldanexVAFManager;
		CRGIS _crgis;
		public FilePathApp SourceFilePath;
		public FilePathApp DestinationFilePath;

		/// <summary>
		/// When true, a standard EC PELDANEX_VAF file is generated and added to the zip.
		/// </summary>
		public bool Add_EC_GKTVAF = false;
		public CSV_To_SHP_Processor(ICRIO crIO, PELDANEX_VAF_Manager peldanexVAFManager, CRGIS crgis)
		{
			_crIO = crIO;
			_peldanexVAFManager = peldanexVAFManager;
			_crgis = crgis;
			SourceFilePath = new FilePathApp("");
			DestinationFilePath = new FilePathApp("");
		}

		public override void Process(CRFileDownloadStatus crFileDownloadStatus)
		{
			if (_crIO.File.Exists(SourceFilePath))
			{
				try
				{

					// Paths are derived by text replacement: for example fieldA.csv.gz unzips to
					// fieldA.csv, which yields fieldA.shp.
					var tempFilepath = SourceFilePath.Replace(".gz", "");
					_crIO.File.GUnzip(SourceFilePath, tempFilepath);

					FilePathApp shapeFilepathForms = tempFilepath.Replace(".csv", ".shp");


					_crgis.CSV_To_ShapeFile(tempFilepath, shapeFilepathForms, minPointSpacing: 3);

					var FinalFilesOnDisk = new List<FileInfo>();

					// A shapefile needs its .shx index and .dbf attribute table beside the .shp,
					// so all three go into the archive.
					FinalFilesOnDisk.Add(new FileInfo(_crIO.File.GetFilePathOnDisk(shapeFilepathForms).ToString()));
					FinalFilesOnDisk.Add(new FileInfo(_crIO.File.GetFilePathOnDisk(shapeFilepathForms.Replace(".shp", ".shx")).ToString()));
					FinalFilesOnDisk.Add(new FileInfo(_crIO.File.GetFilePathOnDisk(shapeFilepathForms.Replace(".shp", ".dbf")).ToString()));

					if (Add_EC_GKTVAF)
					{
						FilePathApp EC_GKTVAFPath = shapeFilepathForms.Replace(".shp", ".PELDANEX_VAF");
						var EC_GKTVAFFilePath = _crIO.File.GetFilePathOnDisk(EC_GKTVAFPath).ToString();
						_peldanexVAFManager.SaveStandard_EC_PELDANEX_VAF(EC_GKTVAFFilePath); //dased on default EC data
						FinalFilesOnDisk.Add(new FileInfo(EC_GKTVAFFilePath));
					}

					if (_crIO.File.Exists(DestinationFilePath))
					{
						_crIO.File.Delete(DestinationFilePath);
					}

					var ZipFileInfo = CropRecordsPCL.Helper.CropRecordsZip.ZipFiles(FinalFilesOnDisk, _crIO.File.GetFilePathOnDisk(DestinationFilePath).ToString());
					if (ZipFileInfo.Exists)
					{
						crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Done;
						crFileDownloadStatus.RaiseChangedEvent();
					}
					else
					{
						crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Errors;
						crFileDownloadStatus.RaiseChangedEvent();
					}

				}
				catch (Exception)
				{
					// Any failure in decompression, conversion or zipping is reported only as
					// Errors; the exception itself is discarded.
					crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Errors;
					crFileDownloadStatus.RaiseChangedEvent();
				}
			}
			else
			{
				// A missing source is reported as Errors without touching the destination.
				crFileDownloadStatus.Status = CRFileDownloadStatusEnum.Errors;
				crFileDownloadStatus.RaiseChangedEvent();
			}
		}

		string LoadTextFromResource(string resourcePath)
		{
			string result = "";
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath))
			{
				using (StreamReader reader = new StreamReader(stream))
				{
					result = reader.ReadToEnd();
				}
			}
			return result;
		}

	}
}
