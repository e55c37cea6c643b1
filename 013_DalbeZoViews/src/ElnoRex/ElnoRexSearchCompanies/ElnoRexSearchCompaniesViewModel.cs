/*
 * Filters a company dictionary for a type-ahead search box. Assigning the dictionary builds a
 * prefix index and fills FilteredCompanies. Each SearchText edit restarts a 300 ms timer whose
 * tick refilters once typing pauses. Choosing a company writes its name into the text, and typing
 * something the name no longer starts with clears the choice. The index is rebuilt only when a new
 * dictionary instance is assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CropRecordsClientDB;
using CropRecordsPCL;
using CropRecordsPCL.Models;
using CropRecordsWPF;
using DynamicData;

namespace DalbeZo.Views.ElnoRex.ElnoRexSearchCompanies
{
    [SRDITransient]
    public class ElnoRexSearchCompaniesViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound controls keep this one readonly instance, which is cleared and refilled in place
        /// rather than replaced.
        /// </summary>
        private readonly ObservableCollection<CompanySummary> _filteredCompanies = [];
        private ObservableDictionary<Guid, CompanySummary> _companiesFullCollection;
        private Dictionary<string, List<CompanySummary>> _searchIndex;
        private string _searchText = string.Empty;
        private CompanySummary _selectedCompany;
        private readonly DispatcherTimer _debounceTimer;

        public ElnoRexSearchCompaniesViewModel() {
            // The tick stops the timer, so typing "a", "ab", "abc" within 300 ms gives one filter
            // run 300 ms after the last key.
            _debounceTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
            _debounceTimer.Tick += (s, e) => {
                _debounceTimer.Stop();
                UpdateFilteredResults();
            };
        }

        public ObservableCollection<CompanySummary> FilteredCompanies => _filteredCompanies;

        public void Initialize(ObservableDictionary<Guid, CompanySummary> companies,
            Guid? selectedCompanyId = null) {
            CompaniesFullCollection = companies;

            // This runs after the assignment. While the text is empty the filtered list holds
            // every company, so it contains the company the setter looks up.
            if (selectedCompanyId.HasValue &&
                companies.TryGetValue(selectedCompanyId.Value, out CompanySummary? company)) {
                SelectedCompany = company;
            }
        }

        public ObservableDictionary<Guid, CompanySummary> CompaniesFullCollection {
            get => _companiesFullCollection!;
            set {
                if (_companiesFullCollection == value)
                    return;

                _companiesFullCollection = value;
                BuildSearchIndex();
                UpdateFilteredResults();

                _ = SetProperty(ref _companiesFullCollection, value);
                RaisePropertyChanged(nameof(FilteredCompanies));
            }
        }

        public CompanySummary? SelectedCompany {
            get => _selectedCompany!;
            set {
                // Null is ignored; only the SearchText setter clears the selection.
                if (value == null || _selectedCompany == value)
                    return;

                // Stores the filtered list's entry with the same CompanyID. If none is listed, the
                // selection becomes null and the text empty.
                CompanySummary? matchingCompany = _filteredCompanies.FirstOrDefault(x => x.CompanyID == value.CompanyID);
                // Writing the field skips the timer, so the list is not refiltered.
                _searchText = matchingCompany?.CompanyName ?? "";
                _ = SetProperty(ref _selectedCompany, matchingCompany);
                OnPropertyChanged(nameof(SearchText));
            }
        }

        public string SearchText {
            get => _searchText;
            set {
                if (_searchText != value) {
                    _searchText = value;
                    OnPropertyChanged(nameof(SearchText));
                    _debounceTimer.Stop();
                    _debounceTimer.Start();

                    // With "Big Oak Farm" selected, "big o" keeps the selection and "bog" clears
                    // it; empty text keeps it.
                    if (_selectedCompany is not null && !string.IsNullOrEmpty(value) &&
                        !_selectedCompany.CompanyName.StartsWith(value, StringComparison.OrdinalIgnoreCase)) {
                        _ = SetProperty(ref _selectedCompany, null!, nameof(SelectedCompany));
                    }
                }
            }
        }

        /// <summary>
        /// "Big Oak Farm" gives keys "B" through "Big Oak Farm", plus "word:B" to "word:Big",
        /// "word:O" to "word:Oak" and "word:F" to "word:Farm". Words of two characters or fewer add
        /// no word keys.
        /// </summary>
        private void BuildSearchIndex() {
            if (_companiesFullCollection == null) return;

            _searchIndex = new Dictionary<string, List<CompanySummary>>(StringComparer.OrdinalIgnoreCase);
            foreach (var company in _companiesFullCollection.Values) {
                if (string.IsNullOrEmpty(company.CompanyName)) continue;
                var name = company.CompanyName;

                // Generate prefixes
                for (int j = 1; j <= name.Length; j++) {
                    string prefix = name[..j];
                    if (!_searchIndex.ContainsKey(prefix))
                        _searchIndex[prefix] = [];
                    _searchIndex[prefix].Add(company);
                }

                // Word parts
                var words = name.Split([' ', '-', ',', '.', '&'], StringSplitOptions.RemoveEmptyEntries);
                foreach (string word in words) {
                    if (word.Length > 2) {
                        for (int k = 1; k <= word.Length; k++) {
                            string prefix = word[..k];
                            string key = "word:" + prefix;
                            if (!_searchIndex.ContainsKey(key))
                                _searchIndex[key] = [];
                            // Two words sharing a prefix add the company twice here; the HashSet
                            // at lookup removes the repeat.
                            _searchIndex[key].Add(company);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For "Big Oak Farm" and "Green Acres": "big" hits a full-name key, "oak green" unites
        /// both through word keys, and "reen" falls through to the substring test.
        /// </summary>
        private void UpdateFilteredResults() {
            _filteredCompanies.Clear();
            if (_companiesFullCollection == null) return;

            IEnumerable<CompanySummary> filtered;
            if (string.IsNullOrEmpty(_searchText)) {
                filtered = _companiesFullCollection.Values;
            } else {
                // Whitespace-only text trims to "", which has no key, so the substring test keeps
                // every named company.
                string query = _searchText.Trim();
                if (_searchIndex.TryGetValue(query, out List<CompanySummary>? indexMatches)) {
                    filtered = indexMatches.OrderBy(c => c.CompanyName);
                } else {
                    var wordMatches = new HashSet<CompanySummary>();
                    var queryWords = query.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    foreach (string word in queryWords) {
                        string key = "word:" + word;
                        if (_searchIndex.TryGetValue(key, out List<CompanySummary>? matches)) {
                            foreach (var m in matches) wordMatches.Add(m);
                        }
                    }
                    if (wordMatches.Any())
                        filtered = wordMatches.OrderBy(c => c.CompanyName);
                    else
                        filtered = _companiesFullCollection.Values.Where(c => c.CompanyName != null && c.CompanyName.Contains(query, StringComparison.OrdinalIgnoreCase)).OrderBy(c => c.CompanyName);
                }
            }
            
            _filteredCompanies.AddRange(filtered);
            OnPropertyChanged(nameof(FilteredCompanies));
        }
    }
}
