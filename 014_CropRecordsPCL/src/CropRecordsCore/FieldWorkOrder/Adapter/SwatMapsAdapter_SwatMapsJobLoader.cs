/*
 * Finds or creates the SWAT maps work order for the field, company and season passed to SetArgs.
 * SetArgs must be called first, because every method reads those args. The lookup takes a
 * completed job in the season first, then any job, and finally an uncompleted job from the
 * previous season, which it moves into the current season and saves. GetSwatMapsJobOrCreateNew
 * adds a job when none is found, gives the company's default map builder a role on it, and can
 * mark it completed.
 */
using CropRecordsPCL.Models;
using CropRecordsPCL;
using CropRecordsPCL.Enums;
using CropRecordsPCL.Helper;

namespace CropRecordsCore.FieldWorkOrder.Adapter
{
    [SRDITransient]
    public class SwatMapsAdapter_SwatMapsJobLoader : ISwatMapsAdapter_SwatMapsJobLoader
    {
        private IFarmRepository _FarmRepository;
        private IFieldRepository _FieldRepository;
        /// <summary>
        /// This stays null until SetArgs is called; any method called before then throws.
        /// </summary>
        private FieldWorkOrder_SwatMapsAdapter_Args _args;

        public SwatMapsAdapter_SwatMapsJobLoader(IFarmRepository farmRepository, IFieldRepository fieldRepository)
        {
            _FarmRepository = farmRepository;
            _FieldRepository = fieldRepository;
        }

        public void SetArgs(FieldWorkOrder_SwatMapsAdapter_Args args)
        {
            _args = args;
        }

        public IFieldWorkOrder GetSwatMapsJob()
        {
            var jobsSwatMaps = _FieldRepository.SwatMapsJobs(_args.Field, _args.Company, _args.Season);
            // A completed job is preferred; otherwise the first job of the season is used.
            var jobFirstCompleted = jobsSwatMaps.FirstOrDefault(x => x.Completed);

            if (jobFirstCompleted == null)
            {
                jobFirstCompleted = jobsSwatMaps.FirstOrDefault();
            }

            if (jobFirstCompleted == null)
            {
                // Completed jobs from the previous season are ignored, so the result can still be
                // null.
                var prevSeasonAndYear = SeasonHelper.GetPreviousSeasonAndYear(_args.Season);
                var jobsFromPreviousSeason = _FieldRepository.SwatMapsJobs(_args.Field, _args.Company, prevSeasonAndYear);

                var jobNotCompletedFromPrevSeason = jobsFromPreviousSeason.FirstOrDefault(x => !x.Completed);
                if (jobNotCompletedFromPrevSeason != null)
                {
                    // This lookup has a side effect: it moves the old job into the current season
                    // and saves it.
                    jobNotCompletedFromPrevSeason.Season = _args.Season;
                    jobNotCompletedFromPrevSeason.Save();

                    jobFirstCompleted = jobNotCompletedFromPrevSeason;
                }
            }

            return jobFirstCompleted;
        }

        public List<IFieldWorkOrder> GetAllSwatMapsJobs()
        {
            // This applies no preference and no previous-season fallback.
            return _FieldRepository.SwatMapsJobs(_args.Field, _args.Company, _args.Season);
        }

        public IFieldWorkOrder GetSwatMapsJobOrCreateNew()
        {
            var job = GetSwatMapsJob();
            if (job != null)
            {
                return job;
            }

            IFieldWorkOrder newWorkOrder = _FieldRepository.AddSwatMapsJob(_args.Field, _args.Company, _args.FarmContact, _args.Season, _args.SourceScreen);
            var defaultMapBuilder = _args.Company.DefaultMapBuilder();
            // The role is added only when the default builder is stored and is also a contact of
            // this farm.
            if (defaultMapBuilder != null && defaultMapBuilder.ExistsInDatabase)
            {
                var farmContact = _FarmRepository.GetFarmContactById(_args.Farm, defaultMapBuilder.IContact.ContactID);
                if (farmContact != null)
                {
                    newWorkOrder.AddWorkOrderRole(farmContact.FarmContactID, "SwatMapBuilder");
                }
            }

            // The new job is saved as completed only when the args ask for it.
            if (_args.CompleteWorkOrderIfNotExists)
            {
                newWorkOrder.Completed = true;
                newWorkOrder.Save();
            }

            return newWorkOrder;
        }
    }
}
