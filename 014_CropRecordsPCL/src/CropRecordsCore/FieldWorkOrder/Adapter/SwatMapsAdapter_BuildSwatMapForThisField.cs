/*
 * Turns SWAT map building for a field on or off for the season through the shared job loader.
 * Turning it on only ensures that a SWAT maps job exists. Turning it off deletes every SWAT maps
 * job the loader returns, tagging each delete with the source screen. The returned bool becomes
 * the new flag.
 */
using System;
using CropRecordsPCL.Models;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class SwatMapsAdapter_BuildSwatMapForThisField : ISwatMapsAdapter_BuildSwatMapForThisField
    {
        private IField _Field;
        private IFarm _Farm;
        private ICompany _Company;
        private IFarmContact _FarmContact;
        private string _Season;
        private readonly Guid _SourceScreen;

        private readonly ISwatMapsAdapter_SwatMapsJobLoader _SwatMapsJobLoader;

        public SwatMapsAdapter_BuildSwatMapForThisField(IField field, IFarm farm, ICompany company, IFarmContact farmContact, string season, Guid sourceScreen,
            ISwatMapsAdapter_SwatMapsJobLoader swatMapsJobLoader)
        {
            _Field = field;
            _Farm = farm;
            _Company = company;
            _FarmContact = farmContact;
            _Season = season;
            _SourceScreen = sourceScreen;
            _SwatMapsJobLoader = swatMapsJobLoader;
        }

        public bool SetBuildSwatMapForThisFieldChanged(bool value)
        {
            // The result follows the request, except when no job can be found or created; in that
            // case the flag stays false.
            return value ? SetBuildSwatMapForThisFieldTrue() : SetBuildSwatMapForThisFieldToFalse();
        }

        private bool SetBuildSwatMapForThisFieldTrue()
        {
            if (_SwatMapsJobLoader.GetSwatMapsJobOrCreateNew() == null)
                return false;

            // Don't create any build or read to build operations - that happens when those button are clicked as these are
            // assesment steps.
            return true;
        }

        private bool SetBuildSwatMapForThisFieldToFalse()
        {
            var swatMapsJobs = _SwatMapsJobLoader.GetAllSwatMapsJobs();

            foreach (var fieldWorkOrder in swatMapsJobs)
            {
                fieldWorkOrder.Delete(_SourceScreen);
            }
            // Always false, whether or not any jobs were found to delete.
            return false;
        }
    }
}
