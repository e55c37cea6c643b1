/*
 * Base for a repository of file-sync filters: subclasses supply storage through GetByID, CreateNew
 * and FileSyncFileFilters, and this class builds preset sets of filters on top of them. Each
 * builder skips any filter whose Description already exists, saves the new ones, and passes only
 * those to FiltersChanged. FiltersChanged uses FindTopicsForFilters to pick the topics whose
 * company, farm and field IDs the filters cover, and sets FiltersChanged on each. The removal
 * methods flag the affected topics first and then delete the filters. FilterPriority settles
 * conflicts between filters.
 */
using Microsoft.Extensions.Caching.Memory;
using CropRecordsPCL.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CropRecordsPCL.Models.FileSync
{
    public abstract class FileSyncFileFilterRepositoryBase : IFileSyncFileFilterRepository
    {
        public abstract Task<IFileSyncFileFilter> GetByID(Guid id);

        public abstract IFileSyncFileFilter CreateNew();

        public abstract Task<List<IFileSyncFileFilter>> FileSyncFileFilters();


        /// <summary>
        /// Supplies the topics that filter changes are flagged on, and the topic that a sync file
        /// is looked up in.
        /// </summary>
        IFileSyncTopicRepository  _fileSyncTopicRepository;

        protected FileSyncFileFilterRepositoryBase(IFileSyncTopicRepository fileSyncTopicRepository)
        {
            _fileSyncTopicRepository = fileSyncTopicRepository;
           
            
        }

        #region Create Filters

        /// <summary>
        /// Deletes every stored filter, then flags all topics, not just the ones
        /// FindTopicsForFilters would pick.
        /// </summary>
        public async Task DeleteAllFilters()
        {
            var iffs = await FileSyncFileFilters().ConfigureAwait(false);
            foreach (var f in iffs)
            {
                await f.Delete().ConfigureAwait(false);
            }
            var topics = await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false);
            foreach (var fileSyncTopic in topics)
            {
                await fileSyncTopic.Reload().ConfigureAwait(false);
                fileSyncTopic.FiltersChanged = true;
                await fileSyncTopic.Save().ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Adds an Include "**" filter at priority 0 for each of the company, farm and field
        /// levels. This gives every level a lowest-priority default that any higher-priority filter
        /// overrides. A filter counts as existing by Description alone, so an edited filter that
        /// keeps that description is not replaced. Topics are flagged only if at least one filter
        /// was created.
        /// </summary>
        public async Task CreateDownloadEverythingFilters()
        {
            var ChangedFilters = new List<IFileSyncFileFilter>();


            var ExistingFilters = await FileSyncFileFilters().ConfigureAwait(false);

            if (!ExistingFilters.Any(t => t.Description == "Download All Company Directories"))
            {
                // Add the download stuff for the main company directories
                var filter1 = CreateNew();
                // MatchAnyGuid with a Guid.Empty farm and field aims this filter at company-level
                // topics: FindTopicsForFilters accepts any company but requires the topic's farm
                // and field IDs to equal Guid.Empty.
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = Guid.Empty;
                filter1.FieldID = Guid.Empty;
                filter1.FilterType = "Include";
                filter1.Filter = "**";
                filter1.Enabled = true;
                filter1.FilterPriority = 0;
                filter1.Description = "Download All Company Directories";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }

            if (!ExistingFilters.Any(t => t.Description == "Download All Farm Directories"))
            {
                var filter1 = CreateNew();
                // Farm level: accepts any company and any farm, but the topic's field ID must be
                // Guid.Empty.
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = FileSyncConstants.MatchAnyGuid;
                filter1.FieldID = Guid.Empty;
                filter1.FilterType = "Include";
                filter1.Filter = "**";
                filter1.Enabled = true;
                filter1.FilterPriority = 0;
                filter1.Description = "Download All Farm Directories";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }


            if (!ExistingFilters.Any(t => t.Description == "Download All Field Directories"))
            {
                // Field level: all three IDs are MatchAnyGuid, so FindTopicsForFilters accepts
                // every topic.
                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = FileSyncConstants.MatchAnyGuid;
                filter1.FieldID = FileSyncConstants.MatchAnyGuid;
                filter1.FilterType = "Include";
                filter1.Filter = "**";
                filter1.Enabled = true;
                filter1.FilterPriority = 0;
                filter1.Description = "Download All Field Directories";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }

            // When all three filters already exist, nothing is saved and no topic is flagged.
            if (ChangedFilters.Count > 0)
            {

                // Update the topics
                await FiltersChanged(ChangedFilters).ConfigureAwait(false);
            }


        }

        /// <summary>
        /// Same structure as CreateDownloadEverythingFilters, but with Exclude filters at the same
        /// priority 0. If both sets exist, each matching pair ties, and List.Sort does not keep any
        /// order among equal priorities.
        /// </summary>
        public async Task CreateDownloadNothingFilters()
        {
            var ChangedFilters = new List<IFileSyncFileFilter>();
            var ExistingFilters = await FileSyncFileFilters().ConfigureAwait(false);
            if (!ExistingFilters.Any(t => t.Description == "Download No Company Directories"))
            {
                // Add the download stuff for the main company directories
                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = Guid.Empty;
                filter1.FieldID = Guid.Empty;
                filter1.FilterType = "Exclude";
                filter1.Filter = "**";
                filter1.Enabled = true;
                filter1.FilterPriority = 0;
                filter1.Description = "Download No Company Directories";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }

            if (!ExistingFilters.Any(t => t.Description == "Download No Farm Directories"))
            {
                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = FileSyncConstants.MatchAnyGuid;
                filter1.FieldID = Guid.Empty;
                filter1.FilterType = "Exclude";
                filter1.Filter = "**";
                filter1.Enabled = true;
                filter1.FilterPriority = 0;
                filter1.Description = "Download No Farm Directories";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }


            if (!ExistingFilters.Any(t => t.Description == "Download No Field Directories"))
            {
                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = FileSyncConstants.MatchAnyGuid;
                filter1.FieldID = FileSyncConstants.MatchAnyGuid;
                filter1.FilterType = "Exclude";
                filter1.Filter = "**";
                filter1.Enabled = true;
                filter1.FilterPriority = 0;
                filter1.Description = "Download No Field Directories";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }

            if (ChangedFilters.Count > 0)
            {

                // Update the topics
                await FiltersChanged(ChangedFilters).ConfigureAwait(false);
            }

        }

        /// <summary>
        /// Priority 10 places these filters above the priority-0 defaults, so a matching path is
        /// excluded even when the download-everything set exists. Only company and farm levels get
        /// a filter, so FindTopicsForFilters never picks topics whose field ID is not Guid.Empty.
        /// </summary>
        public async Task CreateExcludeObvaTraRxFilesDirectory()
        {
            var ChangedFilters = new List<IFileSyncFileFilter>();

            var ExistingFilters = await FileSyncFileFilters().ConfigureAwait(false);

            if (!ExistingFilters.Any(t => t.Description == "Exclude Company Prescription Files"))
            {
                // Add the download stuff for the main company directories
                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = Guid.Empty;
                filter1.FieldID = Guid.Empty;
                filter1.FilterType = "Exclude";
                filter1.Filter = "**ObvaTra Rx Files**";
                filter1.Enabled = true;
                filter1.FilterPriority = 10;
                filter1.Description = "Exclude Company Prescription Files";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }



            if (!ExistingFilters.Any(t => t.Description == "Exclude Farm Prescription Files"))
            {

                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = FileSyncConstants.MatchAnyGuid;
                filter1.FieldID = Guid.Empty;
                filter1.FilterType = "Exclude";
                filter1.Filter = "**ObvaTra Rx Files**";
                filter1.Enabled = true;
                filter1.FilterPriority = 10;
                filter1.Description = "Exclude Farm Prescription Files";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }


            if (ChangedFilters.Count > 0)
            {

                // Update the topics
                await FiltersChanged(ChangedFilters).ConfigureAwait(false);
            }

        }

        /// <summary>
        /// Unlike the other builders, this sets no Description and checks for no existing filter,
        /// so each call saves one more identical Exclude filter and flags the matching topics.
        /// </summary>
        public async Task CreateTestFilters()
        {
            var ChangedFilters = new List<IFileSyncFileFilter>();

            var filter3 = CreateNew();
            filter3.CompanyID = FileSyncConstants.MatchAnyGuid;
            filter3.FarmID = FileSyncConstants.MatchAnyGuid;
            filter3.FieldID = FileSyncConstants.MatchAnyGuid;
            filter3.FilterType = "Exclude";
            filter3.Filter = "**omit.txt";
            filter3.Enabled = true;
            filter3.FilterPriority = 10;
            await filter3.Save().ConfigureAwait(false);
            ChangedFilters.Add(filter3);

            await FiltersChanged(ChangedFilters).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the flagged topics to the caller. Each topic is reloaded before the flag is set
        /// and saved, so the flag is written onto a freshly reloaded topic.
        /// </summary>
        public async Task<List<IFileSyncTopic>> FiltersChanged(List<IFileSyncFileFilter> fileSyncFileFilters)
        {
            // Find the topics that correspond to a given set of filters
            var affectedtopics = await FindTopicsForFilters(fileSyncFileFilters).ConfigureAwait(false);

            // Update affected the topics

            foreach (var fileSyncTopic in affectedtopics)
            {
                await fileSyncTopic.Reload().ConfigureAwait(false);
                fileSyncTopic.FiltersChanged = true;
                await fileSyncTopic.Save().ConfigureAwait(false);
            }
            return affectedtopics;
        }

        /// <summary>
        /// The existence check uses Description and farmID together, so each farm gets its own
        /// filter. With MatchAnyGuid company and field, FindTopicsForFilters picks every topic of
        /// that farm, for example farm F1 with field Empty or field X1. Priority 20 beats both the
        /// defaults and the prescription excludes.
        /// </summary>
        public async Task<List<IFileSyncTopic>> CreateExcludeFarmFilters(Guid farmID)
        {
            List<IFileSyncTopic> affectedTopics = new List<IFileSyncTopic>();

            var ChangedFilters = new List<IFileSyncFileFilter>();

            var fileFilters = await FileSyncFileFilters().ConfigureAwait(false);

            if (!fileFilters.Any(t => t.Description == "Exclude Farm Files" && t.FarmID == farmID))
            {
                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = farmID;
                filter1.FieldID = FileSyncConstants.MatchAnyGuid;
                filter1.FilterType = "Exclude";
                filter1.Filter = "**";
                filter1.Enabled = true;
                filter1.FilterPriority = 20;
                filter1.Description = "Exclude Farm Files";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);
            }

            if (ChangedFilters.Count > 0)
            {

                // Update the topics
                affectedTopics = await FiltersChanged(ChangedFilters).ConfigureAwait(false);
            }

            return affectedTopics;
        }

        /// <summary>
        /// Priority 30 puts this filter above the farm excludes. Once a filter with this
        /// Description exists, later calls create nothing and return an empty list.
        /// </summary>
        public async Task<List<IFileSyncTopic>> CreateExcludeModDataFilters()
        {
            List<IFileSyncTopic> affectedTopics = new List<IFileSyncTopic>();

            var ChangedFilters = new List<IFileSyncFileFilter>();

            var filters = await FileSyncFileFilters().ConfigureAwait(false);

            if (!filters.Any(t => t.Description == "Exclude ModData"))
            {
                var filter1 = CreateNew();
                filter1.CompanyID = FileSyncConstants.MatchAnyGuid;
                filter1.FarmID = FileSyncConstants.MatchAnyGuid;
                filter1.FieldID = FileSyncConstants.MatchAnyGuid;
                filter1.FilterType = "Exclude";
                filter1.Filter = "**ModData/**";
                filter1.Enabled = true;
                filter1.FilterPriority = 30;
                filter1.Description = "Exclude ModData";
                await filter1.Save().ConfigureAwait(false);
                ChangedFilters.Add(filter1);


                if (ChangedFilters.Count > 0)
                {
                    // Update the topics
                    affectedTopics = await FiltersChanged(ChangedFilters).ConfigureAwait(false);
                }
            }

            return affectedTopics;
        }

        /// <summary>
        /// Only the first filter with this Description is handled. Topics are flagged before the
        /// filter is deleted, so if Delete throws, the topics are already marked as changed.
        /// Returns an empty list when no such filter exists.
        /// </summary>
        public async Task<List<IFileSyncTopic>> RemoveExcludeModDataFilters()
        {
            List<IFileSyncTopic> affectedTopics = new List<IFileSyncTopic>();

            var ChangedFilters = new List<IFileSyncFileFilter>();
            var filters = await FileSyncFileFilters().ConfigureAwait(false);

            if (filters.Any(t => t.Description == "Exclude ModData"))
            {
                var filter1 = filters.FirstOrDefault(t => t.Description == "Exclude ModData");

                ChangedFilters.Add(filter1);


                // Update the topics
                affectedTopics = await FiltersChanged(ChangedFilters).ConfigureAwait(false);
                await filter1.Delete().ConfigureAwait(false);
            }

            return affectedTopics;
        }

        /// <summary>
        /// Checks by Description only, so a disabled filter with this name still makes this return
        /// true.
        /// </summary>
        public async Task<bool> ModDataExcluded()
        {

            var filters = await FileSyncFileFilters().ConfigureAwait(false);
            if (filters.Any(t => t.Description == "Exclude ModData"))

            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes every exclude filter for the farm, duplicates included, flagging topics before
        /// the deletes. Returns an empty list when the farm has none.
        /// </summary>
        public async Task<List<IFileSyncTopic>> DeleteExcludeFarmFilters(Guid farmID)
        {
            List<IFileSyncTopic> affectedTopics = new List<IFileSyncTopic>();

            List<IFileSyncFileFilter> fileFilters = await FileSyncFileFilters().ConfigureAwait(false);

            List<IFileSyncFileFilter> Matchingfilters = fileFilters.Where(t => t.Description == "Exclude Farm Files" && t.FarmID == farmID).ToList();

            if (Matchingfilters.Count > 0)
            {

                // Update the topics
                affectedTopics = await FiltersChanged(Matchingfilters).ConfigureAwait(false);

                foreach (var f in Matchingfilters)
                {
                    await f.Delete().ConfigureAwait(false);
                }

            }

            return affectedTopics;
        }

        /// <summary>
        /// A filter ID equal to MatchAnyGuid matches any topic value, Guid.Empty included. Any
        /// other value, Guid.Empty included, must equal the topic's ID exactly. Enabled is not
        /// consulted. Topics are fetched once, so the same object recurs across filters, and
        /// Contains drops the repeats while keeping first-match order.
        /// </summary>
        public async Task<List<IFileSyncTopic>> FindTopicsForFilters(List<IFileSyncFileFilter> fileSyncFileFilters)
        {
            var retval = new List<IFileSyncTopic>();
            var topics = await _fileSyncTopicRepository.FileSyncTopics().ConfigureAwait(false); 
            foreach (var f in fileSyncFileFilters)
            {

                var CompanyID = f.CompanyID;
                var FarmID = f.FarmID;
                var FieldID = f.FieldID;
                var AnyCompanyID = CompanyID == FileSyncConstants.MatchAnyGuid;
                var AnyFarmID = FarmID == FileSyncConstants.MatchAnyGuid;
                var AnyFieldID = FieldID == FileSyncConstants.MatchAnyGuid;

                var ft = topics.Where(t =>
                {
                    return (t.CompanyID == CompanyID || AnyCompanyID) && (t.FarmID == FarmID || AnyFarmID) && (t.FieldID == FieldID || AnyFieldID);
                }).ToList();
                foreach (var t in ft)
                {
                    if (!retval.Contains(t))
                    {
                        retval.Add(t);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Looks up the file's topic and tests the file's path against that topic's filters. If the
        /// highest-priority match excludes the file, or nothing matches (which FileExcludedFromSync
        /// also treats as excluded), a priority-300 Include filter for the exact relative path is
        /// saved and the topics it covers are flagged. Returns the new filter, or null when the
        /// file was already included.
        /// </summary>
        public async Task<IFileSyncFileFilter> CreateFilterToIncludeFileInFileSync(IFileSyncFile fileSyncFile, IClientDeviceUser clientDeviceUser, List<IFileSyncFileFilter> allFilters)
        {
            IFileSyncFileFilter retval = null;

            // The purpose of this method is to add a new filter to the filters in a topic that pertain to a given file. The point is to ensure that a given IFileSyncFile will be included in the FileSync
            var fileSyncTopic = await _fileSyncTopicRepository.GetByID(fileSyncFile.FileSyncTopicID).ConfigureAwait(false);

            var isExcluded = IFileSyncFileFilter_Manager.FileExcludedFromSync(await _fileSyncTopicRepository.FileSyncFileFiltersAsync(fileSyncTopic).ConfigureAwait(false), fileSyncFile.RelativePath);

            if (isExcluded)
            {
                await GetFiltersForFileSyncFile(fileSyncFile).ConfigureAwait(false);


                // Create an include filter to make sure this file will be downloaded - we need it to be an include filter, not a default
                var filter1 = CreateNew();
                // Copying the topic's exact IDs instead of MatchAnyGuid limits
                // FindTopicsForFilters to topics with those same three IDs.
                filter1.CompanyID = fileSyncTopic.CompanyID;
                filter1.Description = "Include Single File";
                filter1.Enabled = true;
                filter1.FarmID = fileSyncTopic.FarmID;
                filter1.FieldID = fileSyncTopic.FieldID;
                filter1.Filter = fileSyncFile.RelativePath.ToString();
                filter1.FilterPriority = 300; // This needs to be high because we're going to assume that this file shouldn't be filtered
                filter1.FilterType = "Include";
                await filter1.Save().ConfigureAwait(false);
                await FiltersChanged(new List<IFileSyncFileFilter> { filter1 }).ConfigureAwait(false);
                retval = filter1;
            }

            return retval;
        }

        /// <summary>
        /// Unlike FindTopicsForFilters, MatchAnyGuid here matches only where the topic's own ID is
        /// not Guid.Empty. For example, for a topic (C1, F1, Empty), a filter (Any, Any, Empty) is
        /// kept, but (Any, Any, Any) is not, because the field wildcard cannot match an empty
        /// field.
        /// </summary>
        public async Task<List<IFileSyncFileFilter>> GetFiltersForFileSyncFile(IFileSyncFile fsf)
        {

            var retval = new List<IFileSyncFileFilter>();
            var fileSyncTopic = await _fileSyncTopicRepository.GetByID(fsf.FileSyncTopicID).ConfigureAwait(false); 

            var filters = (await FileSyncFileFilters().ConfigureAwait(false)).Where(t =>
           (t.CompanyID == fileSyncTopic.CompanyID || (t.CompanyID == FileSyncConstants.MatchAnyGuid && fileSyncTopic.CompanyID != Guid.Empty)) &&
           (t.FarmID == fileSyncTopic.FarmID || (t.FarmID == FileSyncConstants.MatchAnyGuid && fileSyncTopic.FarmID != Guid.Empty)) &&
           (t.FieldID == fileSyncTopic.FieldID || (t.FieldID == FileSyncConstants.MatchAnyGuid && fileSyncTopic.FieldID != Guid.Empty))).ToList();


            // The kept filters are narrowed to those whose pattern matches the file's relative
            // path; Enabled is not checked.
            foreach (var f in filters)
            {
                var matches = FilePaths_Helper.CheckIfPatternMatches(f.Filter, fsf.RelativePath.ToString());

                if (matches)
                {
                    retval.Add(f);
                }
            }

            if (retval.Count > 0)
            {
                if (retval.Count > 1)
                {
                    // Ascending order puts the highest priority last, the same position
                    // FileExcludedFromSync reads its deciding filter from.
                    retval.Sort((filter1, filter2) =>
                   {
                       return filter1.FilterPriority.CompareTo(filter2.FilterPriority);
                   });
                }
            }

            return retval;

        }

        #endregion


    }
}
