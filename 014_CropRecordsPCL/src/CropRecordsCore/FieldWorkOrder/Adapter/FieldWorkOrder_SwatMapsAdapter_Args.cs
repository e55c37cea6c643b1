/*
 * Immutable bundle of the company, farm, field, contact, season and source screen that the SWAT
 * maps adapter loads from. It is passed whole to the job loader and read field by field when the
 * step helpers are built.
 */
using System;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    public class FieldWorkOrder_SwatMapsAdapter_Args
    {
        public readonly ICompany Company;
        public readonly IFarm Farm;
        public readonly IField Field;
        public readonly IFarmContact FarmContact;
        public readonly string Season;
        public readonly Guid SourceScreen;
        /// <summary>
        /// Defaults to false; it is carried in the args for the job loader.
        /// </summary>
        public readonly bool CompleteWorkOrderIfNotExists;

        public FieldWorkOrder_SwatMapsAdapter_Args(ICompany company, IFarm farm, IField field, IFarmContact farmContact,
            string season, Guid sourceScreen, bool completeWorkOrderIfNotExists = false)
        {
            Company = company;
            Farm = farm;
            Field = field;
            FarmContact = farmContact;
            Season = season;
            SourceScreen = sourceScreen;
            CompleteWorkOrderIfNotExists = completeWorkOrderIfNotExists;
        }
    }
}
