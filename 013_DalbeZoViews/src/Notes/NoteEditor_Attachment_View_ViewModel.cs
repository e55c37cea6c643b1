/*
 * Represents one attachment of a note as a bindable item. SetNoteFile stores the attachment stub,
 * the database info and the user, and exposes the file name. The commands then use the stub's IDs
 * either to open the stored file in the system viewer through a temporary copy, or to delete the
 * note file after the user confirms. CompareTo sorts attachments by file name. Both commands read
 * the stub and DBInfo, so SetNoteFile must run first.
 */
using DalbeZo.Helper;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using System;
using System.Windows.Forms;
using System.Windows.Input;
namespace DalbeZo.Views.Notes; 
[SRDITransient]
public class NoteEditor_Attachment_View_ViewModel : ViewModelBase,IComparable<NoteEditor_Attachment_View_ViewModel>
{

    FileHelper _fileHelper;

    public NoteEditor_Attachment_View_ViewModel(FileHelper fileHelper):base()
    {
        _fileHelper = fileHelper;

        _noteFileId = Guid.Empty;
        _fileName = "";
    }


    ClientDeviceUser _clientDeviceUser;
    Guid _noteFileId;

    DBInfo _dbinfo;

    CropRecordsPCL.Models.NoteAttachmentStub noteAttachmentStub;

    string _fileName;

    public override Guid ID
    {
        get
        {
            return _noteFileId;
        }
    }

    
    public string FileName
    {
        get
        {
            return _fileName;
        }
        set
        {
            _fileName = value;
            RaisePropertyChanged("FileName");
        }
    }



    public void SetNoteFile(CropRecordsApp app, ClientDeviceUser clientDeviceUser, CropRecordsPCL.Models.NoteAttachmentStub noteAttachmentStub,DBInfo dbinfo)
    {
        App = app;
        _clientDeviceUser = clientDeviceUser;

        this.noteAttachmentStub = noteAttachmentStub;

        _noteFileId = noteAttachmentStub.NoteFileID;
        // The backing field is set directly, so the FileName change is raised once, below, after
        // DBInfo is stored.
        _fileName = noteAttachmentStub.FileName;

        _dbinfo = dbinfo;
        RaisePropertyChanged("FileName");
    }

    /// <summary>
    /// Empty: this item's data comes only from SetNoteFile.
    /// </summary>
    public override void Refresh()
    {
    }

    public ICommand RemoveAttachmentCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {
                // Uses a WinForms message box owned by App.MainForm. Only a Yes answer deletes,
                // and only if the note file still exists in the database.
                if (System.Windows.Forms.MessageBox.Show(App.MainForm, "Are you sure you want to remove this attachment?", "Confirm Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    NoteFile noteFile = new NoteFile(_dbinfo, noteAttachmentStub.NoteFileID);
                    if (noteFile.ExistsInDatabase)
                    {
                        noteFile.Delete();
                    }
                }
            });
        }
    }

    public ICommand AttachmentPressedCommand
    {
        get
        {
            return new DelegateCommand(() =>
            {

                FileReference fileReference = new FileReference(_dbinfo, noteAttachmentStub.FileReferenceID);

                // The stored file is first copied to a temporary file, and that path is what the
                // system viewer opens.
                string tempFile = fileReference.CopyToTemporaryFile();

                _fileHelper.LaunchFileWithSystemViewer(tempFile);

            });
        }
    }



    public override void Dispose()
    {
        base.Dispose();
    }

    /// <summary>
    /// string.CompareTo is culture-sensitive, so attachments sort alphabetically by file name in
    /// the current culture.
    /// </summary>
    public int CompareTo(NoteEditor_Attachment_View_ViewModel other)
    {
        return FileName.CompareTo(other.FileName);
    }
}
