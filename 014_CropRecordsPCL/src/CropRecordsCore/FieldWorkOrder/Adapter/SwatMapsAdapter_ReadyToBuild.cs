/*
 * Sets or clears consultant approval on every SWAT maps job of the field, company and season,
 * re-reading the jobs from the repository on each call. The loader reads that approval back as
 * ReadyToBuildSwatMap, and the returned bool simply echoes the requested value.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class SwatMapsAdapter_ReadyToBuild : ISwatMapsAdapter_ReadyToBuild
    {
        private readonly IField _Field;
        private readonly ICompany _Company;
        private readonly string _Season;
        private readonly Guid _SourceScreen;
        private IFieldRepository _fieldRepository;

        public SwatMapsAdapter_ReadyToBuild(Guid sourceScreen, IField field, ICompany company, string season, IFieldRepository fieldRepository)
        {
            _fieldRepository = fieldRepository;
            _Field = field;
            _Company = company;
            _Season = season;
            _SourceScreen = sourceScreen;
        }

        public bool ReadyToBuildSwatMapChanged(bool newValue)
        {
            return newValue ? ReadyToBuildSwatMapSetToTrue() : ReadyToBuildSwatMapSetToFalse();
        }

        private bool ReadyToBuildSwatMapSetToTrue()
        {
            var swatMapsJobs = _fieldRepository.SwatMapsJobs(_Field, _Company, _Season);

            // No job is created here; even with no stored jobs, the method still reports true.
            IFieldWorkOrderManager.SetAllToApprovedByConsultant(swatMapsJobs, _SourceScreen);

            return true;
        }

        private bool ReadyToBuildSwatMapSetToFalse()
        {
            var swatMapsJobs = _fieldRepository.SwatMapsJobs(_Field, _Company, _Season);

            IFieldWorkOrderManager.SetAllToNotApprovedByConsultant(swatMapsJobs, _SourceScreen);

            return false;
        }
    }
}
