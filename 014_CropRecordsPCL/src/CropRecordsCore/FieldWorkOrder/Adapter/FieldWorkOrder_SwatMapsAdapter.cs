/*
 * Drives the SWAT map checklist for one field, farm, contact and season, and keeps a status
 * snapshot in step with the stored work orders. SetData must run first. It builds a shared job
 * loader, creates one helper per checklist step around that loader, loads the status snapshot from
 * the repository and binds a ground-truthing adapter. Each property setter hands the change to its
 * step helper, which writes work orders or operations, and stores the returned flag in the
 * snapshot. The three made steps then recompute ground-truth readiness and mirror it onto the SWAT
 * maps job.
 */
using System;
using System.Linq;
using CropRecordsPCL;
using CropRecordsPCL.Helper;
using CropRecordsPCL.Models;
using CropRecordsPCL.Models.FieldWorkOrder.FieldOperation;
using CropRecordsPCL.Models.FieldWorkOrder.FieldWorkOrder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using NLog.Targets;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [SRDITransient]
    public class FieldWorkOrder_SwatMapsAdapter
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly IFieldRepository fieldRepository;

        public FieldWorkOrder_SwatMapsAdapter(IServiceProvider serviceProvider,
                                                IFieldRepository fieldRepository,
                                                SwatMapsAdapter_FieldWorkOrderLoader swatMapsAdapter_FieldWorkOrderLoader)
        {
            this._serviceProvider = serviceProvider;
            this.fieldRepository = fieldRepository;
            _swatMapsAdapter_FieldWorkOrderLoader = swatMapsAdapter_FieldWorkOrderLoader;
            // An empty snapshot lets the getters answer before SetData. The step helpers, job
            // loader and ground-truthing adapter stay null until then, so the setters and
            // UpdateReadyToGroundTruth need SetData first.
            _SwatMapsStatusForSeason = new SwatMapsAdapter_SwatMapStatusForSeason();
        }

        private FieldWorkOrder_SwatMapsAdapter_Args _Args;

        private FieldWorkOrder_GroundTruthingAdapter _GroundTruthingAdapter;

        private readonly SwatMapsAdapter_FieldWorkOrderLoader _swatMapsAdapter_FieldWorkOrderLoader;

        /// <summary>
        /// Season status snapshot. LoadSwatMapsStatusForSeason replaces the whole object, so keep
        /// no outside reference to an older one.
        /// </summary>
        private SwatMapsAdapter_SwatMapStatusForSeason _SwatMapsStatusForSeason;

        private ISwatMapsAdapter_SwatMapsMade _SwatMapsAdapter_SwatMapsMade;

        private ISwatMapsAdapter_ReadyToBuild _SwatMapsAdapter_ReadyToBuild;

        private ISwatMapsAdapter_BuildSwatMapForThisField _SwatMapsAdapter_BuildSwatMapForThisField;
        private ISwatMapsAdapter_GroundTruthKMZsMade _SwatMapsAdapter_GroundTruthKMZsMade;
        private ISwatMapsAdapter_SetBordersAndLayersMade _SwatMapsAdapter_SetBordersAndLayersMade;
        private ISwatMapsAdapter_SwatMapsJobLoader _SwatMapsJobLoader;

        public bool BuildSwatMapForThisField
        {
            get { return _SwatMapsStatusForSeason.BuildSwatMapForThisField; }
            set
            {
                if (_SwatMapsStatusForSeason.BuildSwatMapForThisField == value) return;
                _SwatMapsStatusForSeason.BuildSwatMapForThisField = _SwatMapsAdapter_BuildSwatMapForThisField.SetBuildSwatMapForThisFieldChanged(value);
                // Reloading rebuilds every flag and name list from the stored jobs, so turning the
                // field off also clears the step flags of the jobs the helper just deleted.
                LoadSwatMapsStatusForSeason();
            }
        }

        public bool ReadyToBuildSwatMap
        {
            get { return _SwatMapsStatusForSeason.ReadyToBuildSwatMap; }
            set
            {
                if (_SwatMapsStatusForSeason.ReadyToBuildSwatMap == value) return;
                // Only approval is changed here; unlike the made steps, this does not recompute
                // ground-truth readiness.
                _SwatMapsStatusForSeason.ReadyToBuildSwatMap = _SwatMapsAdapter_ReadyToBuild.ReadyToBuildSwatMapChanged(value);
            }
        }

        /// <summary>
        /// This is the initial value. To set use the SetBordersAndLayersMade
        /// </summary>
        public bool BordersAndLayersMade
        {
            get { return _SwatMapsStatusForSeason.BordersAndLayersMade; }
            set
            {
                // Passing zero acres means a plain toggle only reaches the helper when the flag
                // really changes.
                SetBordersAndLayersMade(value, 0, 0, 0, 0);
            }
        }

        public void SetBordersAndLayersMade(bool value, double previousAcres, double newAcres, double billableAcres, double demoAcres)
        {
            // Any non-zero previous, new or billable acreage counts as fresh data from the SWAT
            // maps side; demo acres alone do not. For example, (true, 10, 12, 12, 0) with the flag
            // already true still calls the helper, which remakes the operation with the new acres.
            // By contrast, (true, 0, 0, 0, 5) with the flag already true does nothing.
            var valueChanged = (previousAcres != 0 || newAcres != 0 || billableAcres != 0);

            if (_SwatMapsStatusForSeason.BordersAndLayersMade != value || valueChanged)
            {
                _SwatMapsStatusForSeason.BordersAndLayersMade = _SwatMapsAdapter_SetBordersAndLayersMade.SetBordersAndLayerMadeChanged(value,
                    previousAcres, newAcres, billableAcres, demoAcres, valueChanged, _SwatMapsStatusForSeason);
            }
            // Runs even when nothing changed, so readiness and the job's Completed state are
            // rechecked on every call.
            UpdateReadyToGroundTruth();
        }

        public string BordersAndLayersMadeBy 
        {
            get
            {
                // Comma-separated contact names; an empty list gives an empty string.
                return string.Join(",", _SwatMapsStatusForSeason.BordersAndLayersByList.ToArray());
            }
        }

        public bool GroundTruthKMZsMade
        {
            get { return _SwatMapsStatusForSeason.GroundTruthKMZsMade; }
            set
            {
                if(_SwatMapsStatusForSeason.GroundTruthKMZsMade != value)
                {
                    _SwatMapsStatusForSeason.GroundTruthKMZsMade = _SwatMapsAdapter_GroundTruthKMZsMade.GroundTruthKMZsChanged(value, _SwatMapsStatusForSeason);
                }
                UpdateReadyToGroundTruth();
            }
        }

        public string GroundTruthKMZsMadeBy
        {
            get
            {
                return string.Join(",", _SwatMapsStatusForSeason.GroundTruthKMZsMadeByList.ToArray());
            }
        }

        public bool SWATMapsMade
        {
            get { return _SwatMapsStatusForSeason.SwatMapsMade;}
            set
            {
                if (_SwatMapsStatusForSeason.SwatMapsMade != value)
                    _SwatMapsStatusForSeason.SwatMapsMade = _SwatMapsAdapter_SwatMapsMade.SwatMapsMadeChanged(_SwatMapsStatusForSeason, value);
                UpdateReadyToGroundTruth();
            }
        }

        public void UpdateReadyToGroundTruth()
        {
            // Ground truthing is ready only when borders and layers, SWAT maps and GT KMZs are all
            // made. For example, true, true, false gives false.
            var newGTValue = (BordersAndLayersMade && SWATMapsMade && GroundTruthKMZsMade);

            if(_GroundTruthingAdapter.ReadyToGroundTruth != newGTValue)
                _GroundTruthingAdapter.ReadyToGroundTruth = newGTValue;

            // Uses GetSwatMapsJob, not the create variant, so a missing job stays missing and no
            // Completed state is written. An existing job is saved only when its value actually
            // differs.
            var swatMapJob = _SwatMapsJobLoader.GetSwatMapsJob();
            if (swatMapJob != null && swatMapJob.Completed != newGTValue)
            {
                swatMapJob.Completed = newGTValue;
                swatMapJob.Save();
            }
        }

        public string SWATMapsMadeBy
        {
            get { return string.Join(",", _SwatMapsStatusForSeason.SwatMapsByList.ToArray());}
        }

        public IFieldOperationSwatMapsData SwatMapsData => _SwatMapsStatusForSeason.SwatMapsData;

        public void SetData(ICompany company, IFarm farm, IField field, IFarmContact farmContact,  string season,
            Guid sourceScreen, bool completeWorkOrderIfNotExists = false)
        {
            LoadFromArgs(new FieldWorkOrder_SwatMapsAdapter_Args(company, farm, field, farmContact, season, sourceScreen, completeWorkOrderIfNotExists), true);
        }

        private void LoadFromArgs(FieldWorkOrder_SwatMapsAdapter_Args args, bool loadAdapters)
        {
            // Stored before the status load below, which reads the field, company and season from
            // it.
            _Args = args;

            if (loadAdapters)
            {
                // One loader instance is handed to every step helper, so they all find or create
                // the same SWAT maps job for these args.
                var swatMapsAdapterLoader = _serviceProvider.GetRequiredService<SwatMapsAdapter_SwatMapsJobLoader>();

                swatMapsAdapterLoader.SetArgs(args);

                _SwatMapsJobLoader = swatMapsAdapterLoader;

                _SwatMapsAdapter_SwatMapsMade = new SwatMapsAdapter_SwatMapsMade(args.SourceScreen, _Args.FarmContact, _SwatMapsJobLoader);
                _SwatMapsAdapter_ReadyToBuild = new SwatMapsAdapter_ReadyToBuild(_Args.SourceScreen, _Args.Field, _Args.Company, _Args.Season, fieldRepository);
                _SwatMapsAdapter_GroundTruthKMZsMade = new SwatMapsAdapter_GroundTruthKMZsMade(fieldRepository);
                _SwatMapsAdapter_GroundTruthKMZsMade.SetField(_Args.FarmContact, _Args.Company, _Args.Field, _SwatMapsJobLoader, _Args.SourceScreen, _Args.Season);
                _SwatMapsAdapter_SetBordersAndLayersMade = new SwatMapsAdapter_SetBordersAndLayersMade(
                    _Args.FarmContact, _Args.SourceScreen, _SwatMapsJobLoader);
                _SwatMapsAdapter_BuildSwatMapForThisField = new SwatMapsAdapter_BuildSwatMapForThisField(
                    _Args.Field, _Args.Farm, _Args.Company, _Args.FarmContact, _Args.Season, _Args.SourceScreen, _SwatMapsJobLoader);
            }

            LoadSwatMapsStatusForSeason();

            LoadGroundTruthingAdapter(args.Company, args.Farm, args.Field, args.FarmContact, args.Season);
        }

        private void LoadGroundTruthingAdapter(ICompany company, IFarm farm, IField field, IFarmContact farmContact, string season)
        {
            // Resolved afresh on every load and bound to the current field and season.
            // UpdateReadyToGroundTruth writes readiness into this instance.
            _GroundTruthingAdapter = _serviceProvider
                .GetRequiredService<FieldWorkOrder_GroundTruthingAdapter>();

            _GroundTruthingAdapter.SetField(company, farm, field, farmContact, season, _Args.SourceScreen);
        }

        private void LoadSwatMapsStatusForSeason()
        {
            _SwatMapsStatusForSeason = _swatMapsAdapter_FieldWorkOrderLoader.LoadSwatMapsStatusForSeason(_Args.Field, _Args.Company, _Args.Season);
        }
    }
}
