/*
 * Accumulates elapsed time under string keys for the whole process. Start finds or creates a
 * TimingAnalyzerEntry for the key and returns a running TimingAnalyzerTimer. Calling Stop on that
 * timer adds its elapsed milliseconds to the entry. Results prints the totals, and Reset discards
 * all keys.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;


namespace CropRecordsPCL.Timing
{
    public static class TimingAnalyzer
    {

        private static readonly ConcurrentDictionary<string, TimingAnalyzerEntry> dictionary = new();

        public static void Reset()
        {
            // A timer started before Reset still adds its time to the removed entry, so that time
            // never appears in later Results.
            dictionary.Clear();
        }


        public static TimingAnalyzerTimer Start(string key)
        {
            return GetEntry(key).Start();
        }

        private static TimingAnalyzerEntry GetEntry(string key)
        {
            TimingAnalyzerEntry entry = null;
            if (dictionary.ContainsKey(key))
            {
                entry = dictionary[key];
            }

            if (entry == null)
            {
                entry = new TimingAnalyzerEntry();
                dictionary.TryAdd(key, entry);
            }

            return entry;
        }


        public static string Results()
        {
            string retval = "";

            var keys = dictionary.Keys.ToList();
            keys.Sort();

            foreach (var key in keys)
            {
                var entry = dictionary[key];
                // Example: keys Save and Load with totals 3 and 12.5 give "Load - 12.5 ms", a
                // newline, then "Save - 3 ms".
                if (retval != "")
                    retval += Environment.NewLine;

                retval += $"{key} - {entry.TotalMilliseconds} ms";
            }

            return retval;
        }

    }









}
