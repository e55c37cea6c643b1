using System;
using System.Collections.Generic;

namespace CropRecordsClientDB
{
    /// <summary>
    /// Holds the result of importing with one CSV layout: the raw line dictionaries, the mapped
    /// tissue tests, and views derived from them.
    /// </summary>
    public class TissueTestRawImportResult
    {
        public bool Success = false;
        /// <summary>
        /// Set only by the ProblematicTissueTests getter.
        /// </summary>
        public bool HasBadTestList = false;
        public List<Dictionary<String, string>> RawImportLines;
     
        public List<TissueTestImportResult> ImportedTissueTests;

       
        /// <summary>
        /// Counts parsed non-empty lines, so it can be lower than the validation's SampleCount; 0
        /// before any lines are set.
        /// </summary>
        public int SampleCount
        {
            get
            {
                int answer = 0;
                if (RawImportLines != null)
                {
                    answer = RawImportLines.Count;
                }
                return answer;
            }
        }

        private List<TissueTest> _problematicTissueTests = new List<TissueTest>();
        /// <summary>
        /// The list is rebuilt on every get, so reading it twice lists each test once.
        /// </summary>
        public List<TissueTest> ProblematicTissueTests
        {
            get
            {
                _problematicTissueTests.Clear();
                // Lists tests with no assignment result or with a match count of zero or less,
                // which are the tests SaveImport does not save.
                if (ImportedTissueTests != null)
                {
                    foreach (var r in ImportedTissueTests)
                    {
                        if (r.AssignFieldResult != null)
                        {
                            if (r.AssignFieldResult.MatchCount <= 0)
                            {
                                _problematicTissueTests.Add(r.TissueTest);
                            }
                        }
                        else
                        {
                            _problematicTissueTests.Add(r.TissueTest);
                        }
                    }
                }
                else
                {
                    // Reading this property with no test list sets HasBadTestList as a side effect
                    // and returns an empty list.
                    HasBadTestList = true;
                }
                return _problematicTissueTests;
            }
        }
        
    }
}
