/*
 * Builds one FieldReportField, the per-field section of a scouting report, from a report field
 * record and its weed observation. Load copies the field and crop details and converts the
 * scouting date to farm local time. It splits the observation notes into comment lines and copies
 * the field map and note photos into the temp folder, using a placeholder JPG when no file
 * results. GetCropInfo and GetCropNamesFromPlantingID add the crop rows, and GetWeeds groups weeds
 * by type. Image paths are stored with forward slashes.
 */
using RenraTec;
using RenraTec.Models;
using System;
using System.Collections.Generic;
using System.IO;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsPCL.Reports;
using CropRecordsPCL.Helper;

#nullable disable
namespace RenraTec.Reports
{
  [SRDISingleton]
  public class FieldReportFieldLoader
  {
    private IFileReferenceRepository _fileReferenceRepository;
    private ReportsHelper _reportsHelper;

    public FieldReportFieldLoader(
      IFileReferenceRepository fileReferenceRepository,
      ReportsHelper reportsHelper)
    {
      this._fileReferenceRepository = fileReferenceRepository;
      this._reportsHelper = reportsHelper;
    }

    /// <summary>
    /// Requires fieldscoutingreportfield to have non-null IField, IWeedObservation and
    /// ICropPlanting, since each is dereferenced without a check. Copied images go into
    /// tempDirectoryPath.
    /// </summary>
    public FieldReportField Load(
      IFieldScoutingReport fieldscoutingreport,
      IFarm farm,
      IFieldScoutingReportField fieldscoutingreportfield,
      bool includeNotes,
      string tempDirectoryPath)
    {
      FieldReportField fieldReportField = new FieldReportField();
      IField ifield = fieldscoutingreportfield.IField;
      fieldReportField.FieldName = ifield.FieldName;
      fieldReportField.Acres = ifield.AcresNominal.ToString();
      fieldReportField.AcresGPS = ifield.AcresGPS.ToString();
      fieldReportField.AcresUnitHeading = AcresConverter.AcresUnitHeading(ifield.AcresUnit);
      fieldReportField.LandLocation = ifield.LandLocation;
      IWeedObservation iweedObservation = fieldscoutingreportfield.IWeedObservation;
      ICropPlanting icropPlanting = fieldscoutingreportfield.ICropPlanting;
      FieldReportFieldLoader.GetCropInfo(fieldReportField, icropPlanting, iweedObservation);
      // The DateTime is kept next to the formatted string because FieldScoutingReportXMLLoader
      // sorts fields by it when not sorting by field.
      fieldReportField.DateScoutedDateTime = IFarm_Manager.ToFarmLocalTime(iweedObservation.ObservationDate, farm);
      fieldReportField.DateScouted = fieldReportField.DateScoutedDateTime.ToString("dd/MM/yyyy");
      fieldReportField.WeedRating = iweedObservation.Severity;
      // A rating entry is added only when the severity is not "", so the list holds zero or one
      // entry. A null severity still adds an entry, because string.Compare(null, "") is not zero.
      if (string.Compare(fieldReportField.WeedRating, "") != 0)
        fieldReportField.FieldWeedRatings.Add(new FieldWeedRating()
        {
          FieldWeedRatingName = fieldReportField.WeedRating
        });
      fieldReportField.VolunteerRating = iweedObservation.FieldVolunteerRating;
      if (string.Compare(fieldReportField.VolunteerRating, "") != 0)
        fieldReportField.FieldVolunteerRatings.Add(new FieldVolunteerRating()
        {
          FieldVolunteerRatingName = fieldReportField.VolunteerRating
        });
      string notes = iweedObservation.Notes;
      // "\r\n" is listed first so that a Windows line ending counts as one break, not as a break
      // plus an empty line.
      string[] strArray1 = new string[3]{ "\r\n", "\n", "\r" };
      if (notes != null)
      {
        string[] strArray2 = notes.Split(strArray1, StringSplitOptions.None);
        // An empty note splits into a single "" and adds no comment lines. Otherwise every line
        // becomes a FieldComment, blank ones included: "a\n\nb" gives "a", "", "b".
        if (strArray2.Length != 1 || !(strArray2[0] == ""))
        {
          for (int index = 0; index < strArray2.Length; ++index)
            fieldReportField.FieldComments.Add(new FieldComment()
            {
              CommentLine = strArray2[index]
            });
        }
      }
      IFileReference observationFileReference = iweedObservation.IFieldMapFileReference;
      // The map is copied only when its reference exists in the database. Whenever no file exists
      // at FieldMapPath afterwards, the placeholder image is used.
      if (observationFileReference != null && observationFileReference.ExistsInDatabase)
        fieldReportField.FieldMapPath = observationFileReference.CopyToTemporaryFile(tempDirectoryPath);
      if (!File.Exists(fieldReportField.FieldMapPath))
        fieldReportField.FieldMapPath = this._reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
      fieldReportField.FieldMapPath = fieldReportField.FieldMapPath.Replace("\\", "/");
      this.GetWeeds(fieldReportField, iweedObservation);
      // Disease, insect and crop-health details are each copied one to one, in the order the
      // observation returns them.
      foreach (IDiseaseObservationDetail observationDetail in iweedObservation.IDiseaseObservationDetails())
      {
        FieldScoutingReportDisease scoutingReportDisease = new FieldScoutingReportDisease();
        scoutingReportDisease.DiseaseName = observationDetail.DiseaseName;
        scoutingReportDisease.Distribution = observationDetail.Distribution;
        scoutingReportDisease.Severity = observationDetail.Severity;
        fieldReportField.Diseases.Add(scoutingReportDisease);
      }
      foreach (IInsectObservationDetail observationDetail in iweedObservation.IInsectObservationDetails())
      {
        FieldScoutingReportInsect scoutingReportInsect = new FieldScoutingReportInsect();
        scoutingReportInsect.InsectName = observationDetail.InsectName;
        scoutingReportInsect.Distribution = observationDetail.Distribution;
        scoutingReportInsect.Severity = observationDetail.Severity;
        fieldReportField.Insects.Add(scoutingReportInsect);
      }
      foreach (ICropHealthObservationDetail observationDetail in iweedObservation.ICropHealthObservationDetails())
      {
        FieldScoutingReportCropHealth scoutingReportCropHealth = new FieldScoutingReportCropHealth();
        scoutingReportCropHealth.CropHealthName = observationDetail.CropHealthName;
        scoutingReportCropHealth.Distribution = observationDetail.Distribution;
        scoutingReportCropHealth.Severity = observationDetail.Severity;
        fieldReportField.CropHealths.Add(scoutingReportCropHealth);
      }
      List<INote> inoteList = iweedObservation.INotes();
      // When includeNotes is false, the notes section stays empty and no attachment images are
      // copied.
      if (includeNotes)
      {
        foreach (INote note1 in inoteList)
        {
          FieldScoutingReportNote scoutingReportNote = new FieldScoutingReportNote();
          // Each note must have a farm contact with a contact record. The creation date is shown
          // as the month name and day, without a year.
          scoutingReportNote.CreatedBy = note1.IFarmContact.IContact.FullName;
          scoutingReportNote.DateCreated = IFarm_Manager.ToFarmLocalTime(note1.DateCreated, farm).ToString("MMMM d");
          scoutingReportNote.NoteText = note1.NoteText;
          fieldReportField.FieldScoutingReportNotes.Add(scoutingReportNote);
          foreach (NoteAttachmentStub iAttachment in note1.IAttachments())
          {
            // Attachments are kept when their lower-cased file name contains "jpg" or "jpeg"
            // anywhere; all others are skipped.
            if (iAttachment.FileName.ToLower().Contains("jpg") || iAttachment.FileName.ToLower().Contains("jpeg"))
            {
              string resizedImagePath = IFileReference_Manager.CopyToTemporaryFileResized2(this._fileReferenceRepository.GetByID(iAttachment.FileReferenceID), tempDirectoryPath, ReportsHelper.getFOPImageSize(150.0, 80.0, 96.0), CRImageResizeMode.Uniform);
              // Because of the placeholder fallback, every kept attachment adds exactly one image
              // entry to the note.
              if (!File.Exists(resizedImagePath))
                resizedImagePath = this._reportsHelper.GetPlaceholderJPG(new FilePathApp(tempDirectoryPath));
              string imagePath = resizedImagePath.Replace("\\", "/");
              FieldScoutingReportNoteFile scoutingReportNoteFile = new FieldScoutingReportNoteFile()
              {
                ImagePath = imagePath
              };
              scoutingReportNote.FieldScoutingReportNoteFiles.Add(scoutingReportNoteFile);
            }
          }
        }
      }
      return fieldReportField;
    }

    /// <summary>
    /// Copies the neighbouring crops and adds one crop row per variety. A planting description is
    /// appended to the first crop's name only: "Canola" with description "north block" becomes
    /// "Canola - north block".
    /// </summary>
    public static void GetCropInfo(
      FieldReportField fieldReportField,
      ICropPlanting cropPlanting,
      IWeedObservation weedObservation)
    {
      cropPlanting.CropYear.ToString();
      fieldReportField.CropToNorth = cropPlanting.CropToNorth;
      fieldReportField.CropToSouth = cropPlanting.CropToSouth;
      fieldReportField.CropToEast = cropPlanting.CropToEast;
      fieldReportField.CropToWest = cropPlanting.CropToWest;
      FieldReportFieldLoader.GetCropNamesFromPlantingID(fieldReportField, cropPlanting, weedObservation);
      if (!string.IsNullOrEmpty(cropPlanting.PlantingDescription) && fieldReportField.Crops.Count > 0)
      {
        FieldScoutingReportCropStages crop = fieldReportField.Crops[0];
        crop.CropName = $"{crop.CropName} - {cropPlanting.PlantingDescription}";
      }
    }

    /// <summary>
    /// Rows follow the order of IVarieties. IGetCropStageForCropPlantingVariety must return a
    /// non-null stage for every variety.
    /// </summary>
    private static void GetCropNamesFromPlantingID(
      FieldReportField fieldReportField,
      ICropPlanting cropPlanting,
      IWeedObservation weedObservation)
    {
      foreach (ICropPlantingVariety variety in cropPlanting.IVarieties())
      {
        FieldScoutingReportCropStages scoutingReportCropStages = new FieldScoutingReportCropStages();
        _ = variety.ICropVariety;
        scoutingReportCropStages.CropName = variety.CropAndVarietyPlantedString;
        scoutingReportCropStages.CropStage = weedObservation.IGetCropStageForCropPlantingVariety(variety.CropPlantingVarietyID).CropStage;
        fieldReportField.Crops.Add(scoutingReportCropStages);
      }
    }

    /// <summary>
    /// Starts a new group whenever WeedType differs from the previous detail's, so each type forms
    /// a single group only when the input is sorted by type. Tracing the types "", "", "Broadleaf",
    /// "Grass" gives the groups "", "Broadleaf" and "Grass". The leading empty types are caught by
    /// the else-if branch, because the first comparison against "" returns zero.
    /// </summary>
    private void GetWeeds(FieldReportField fieldReportField, IWeedObservation weedObservation)
    {
      string b = "";
      FieldScoutingReportWeedGroup scoutingReportWeedGroup = null;
      FieldScoutingReportWeed scoutingReportWeed = null;
      fieldReportField.WeedGroups = new List<FieldScoutingReportWeedGroup>();
      foreach (IWeedObservationDetail detailsSortedByWeedType in weedObservation.IWeedObservationDetailsSortedByWeedType())
      {
        if (string.Compare(detailsSortedByWeedType.WeedType, b) != 0)
        {
          b = detailsSortedByWeedType.WeedType;
          scoutingReportWeedGroup = null;
          scoutingReportWeedGroup = new FieldScoutingReportWeedGroup();
          fieldReportField.WeedGroups.Add(scoutingReportWeedGroup);
          scoutingReportWeedGroup.WeedGroupName = detailsSortedByWeedType.WeedType;
          scoutingReportWeedGroup.Weeds = new List<FieldScoutingReportWeed>();
        }
        else if (scoutingReportWeedGroup == null && b == "")
        {
          b = "";
          scoutingReportWeedGroup = null;
          scoutingReportWeedGroup = new FieldScoutingReportWeedGroup();
          fieldReportField.WeedGroups.Add(scoutingReportWeedGroup);
          scoutingReportWeedGroup.WeedGroupName = "";
          scoutingReportWeedGroup.Weeds = new List<FieldScoutingReportWeed>();
        }
        scoutingReportWeed = null;
        scoutingReportWeed = new FieldScoutingReportWeed();
        scoutingReportWeed.Severity = detailsSortedByWeedType.Severity;
        scoutingReportWeed.Stage = detailsSortedByWeedType.WeedStage;
        scoutingReportWeed.WeedName = detailsSortedByWeedType.WeedName;
        scoutingReportWeed.Distribution = detailsSortedByWeedType.Distribution;
        scoutingReportWeedGroup.Weeds.Add(scoutingReportWeed);
      }
    }
  }
}
