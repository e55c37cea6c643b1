/*
 * Request carrying one image model, a start date and an end date, and farm and field identifiers,
 * on top of the common request base.
 */
using System;
using CropRecordsPCL.Models.ElnoRex;

namespace CropRecordsPCL.ServerConnection.ElnoRex.DataTransferObjects
{
    public class ElnoRexImagesRequestDTO : BaseRequestDTO
    {
        public ElnoRexImageModel ElnoRexImage;
        public DateTime StartDate;
        public DateTime EndDate;
        public Guid FarmId;
        public Guid FieldId;
    }
}
