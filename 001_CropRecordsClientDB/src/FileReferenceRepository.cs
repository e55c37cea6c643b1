/*
 * Hands out FileReference objects bound to the user database from the injected data context:
 * GetByID loads an existing row, and CreateNew returns an empty object that has not been saved.
 */
using CropRecordsPCL.Models;
using System;
using CropRecordsPCL;

namespace CropRecordsClientDB
{
  [SRDISingletonAsInterfaces]
  public class FileReferenceRepository : IFileReferenceRepository
  {
    private CRDataContext crDataContext;

    public FileReferenceRepository(CRDataContext dataContext)
    {
      crDataContext = dataContext;
    }



    public IFileReference GetByID(Guid id)
    {
      // An empty ID or an unknown ID gives a cleared object with an empty ID and not null.
      return new FileReference(this.crDataContext.UserDBInfo, id);
    }

    public IFileReference CreateNew()
    {
      return new FileReference(this.crDataContext.UserDBInfo);
    }
  }
}
