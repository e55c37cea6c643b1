/*
 * Defines note DTOs that bundle a note with its contact records and attached files, plus
 * conversions between note interfaces and NoteDto. NoteWithContactDto exposes concrete DTO
 * properties. Through explicit interface members it also accepts any interface implementation,
 * converting it with ToDto on assignment. NoteFileWithReferenceDto derives its file name, ID and
 * type flags from its FileReference.
 */
using CropRecordsPCL.Models.Files.FileReference;
using CropRecordsPCL.Models.Login;
using CropRecordsPCL.Models.Login.Contact;
using CropRecordsPCL.Models.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static CropRecordsPCL.SwatConstants;

namespace CropRecordsPCL.Models.Notes.Note
{
	public class NoteWithContactAndFileDto : NoteWithContactDto
	{
		/// <summary>
		/// Files starts as an empty list, so this is false until an entry is added.
		/// </summary>
		public bool HasFiles => Files.Count > 0;
		public List<NoteFileWithReferenceDto> Files { get; set; } = new();
	}
	public class NoteFileWithReferenceDto
	{
		public NoteFileDto NoteFile { get; set; }
		public FileReferenceDto FileReference { get; set; }

		/// <summary>
		/// These derived members read FileReference directly, so it must be set before any of them
		/// is used.
		/// </summary>
		public string FileName => FileReference.FileName;
		public Guid FileReferenceID => FileReference.FileReferenceID;
		public bool IsImage => IsImageExtension();
		/// <summary>
		/// Case-insensitive, so "scan.PDF" counts as a PDF.
		/// </summary>
		public bool IsPdf => FileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase);

		private bool IsImageExtension()
		{
			// Path.GetExtension returns an empty string for a name with no extension, which the
			// check below treats as not an image. Lowercasing makes case variants compare alike in
			// the lookup.
			var extension = Path.GetExtension(FileName)?.ToLowerInvariant(); // includes the dot, e.g. ".jpg"
			return !string.IsNullOrWhiteSpace(extension) && FileExtensions.Image.All.Contains(extension);
		}

	}
	public class NoteWithContactDto : INoteWithContactProperties, INoteWithContact<INoteProperties, IFarmContactProperties, IContactProperties>
	{
		public NoteDto Note { get; set; }
		public FarmContactDto FarmContact{ get; set; }
		public Login.Contact.ContactDto Contact { get; set; }

		/// <summary>
		/// Assigning through the interface stores the result of ToDto, so these properties always
		/// hold the concrete DTO types.
		/// </summary>
		INoteProperties INoteWithContact<INoteProperties, IFarmContactProperties, IContactProperties>.Note { get { return Note; } set { Note = value.ToDto(); } }
		IFarmContactProperties INoteWithContact<INoteProperties, IFarmContactProperties, IContactProperties>.FarmContact { get { return FarmContact; } set { FarmContact = value.ToDto(); } }
		IContactProperties INoteWithContact<INoteProperties, IFarmContactProperties, IContactProperties>.Contact { get { return Contact; } set { Contact = value.ToDto(); } }
	}
	public static class NotePropertiesExtensions
	{
		public static NoteDto ToDto(this INoteProperties that)
		{
			// Copies each note field into a new NoteDto.
			return new NoteDto
			{
				NoteID = that.NoteID,
				CompanyID = that.CompanyID,
				DateCreated = that.DateCreated,
				FarmContactID = that.FarmContactID,
				GPSLocationID = that.GPSLocationID,
				NoteCategory = that.NoteCategory,
				NoteText = that.NoteText,
				NoteType = that.NoteType,
				ParentRowID = that.ParentRowID,
			};
		}

		public static NoteWithContactDto ToDto(this INoteProperties that, IFarmContactProperties farmContact, IContactProperties contact)
		{
			return new NoteWithContactDto
			{
				Note = that.ToDto(),
				Contact = contact.ToDto(),
				FarmContact = farmContact.ToDto()
			};
		}
		public static NoteWithContactDto ToDto(this INoteWithContactProperties that)
		{
			return new NoteWithContactDto
			{
				Note = that.Note.ToDto(),
				Contact = that.Contact.ToDto(),
				FarmContact = that.FarmContact.ToDto()
			};
		}


		/// <summary>
		/// Copies every field except NoteID, which is copied only when includeId is true, so
		/// updating an existing note from a DTO keeps its identity by default.
		/// </summary>
		public static void FromDto(this INoteProperties that, INoteProperties dto, bool includeId = false)
		{
			that.DateCreated = dto.DateCreated;
			that.CompanyID = dto.CompanyID;
			that.FarmContactID = dto.FarmContactID;
			that.GPSLocationID = dto.GPSLocationID;
			that.NoteCategory = dto.NoteCategory;
			that.NoteText = dto.NoteText;
			that.NoteType = dto.NoteType;
			that.ParentRowID = dto.ParentRowID;
			if (includeId)
			{
				that.NoteID = dto.NoteID;
			}
		}
	}
}
