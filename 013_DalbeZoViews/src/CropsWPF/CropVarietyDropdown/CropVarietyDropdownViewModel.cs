/*
 * Drives a searchable crop variety combo box over a CropVarietyDropdownCache. Text of three or
 * more characters starts a search delayed by 300 ms that filters the cached items by label;
 * shorter text shows only the placeholder. Choosing a real item stores it and calls the optional
 * onUpdate callback, while picking the placeholder is ignored. Items is replaced rather than
 * edited in place, and each replacement raises a change notification for it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DalbeZo.Views.CropsWPF.CropVarietyDropdown;

public class CropVarietyDropdownViewModel : ViewModelBase
{
    public override Type WPFViewType() => typeof(CropVarietyDropdown);

    /// <summary>
    /// One placeholder instance per view model, so short text always lists this same object.
    /// </summary>
    private readonly CropVarietyDropdownItem _placeHolder = CropVarietyDropdownItem.PlaceHolder;
    private readonly Action? _onUpdate;
    private readonly CropVarietyDropdownCache _cache;
    private CropVarietyDropdownItem? _selected;
    private ObservableCollection<CropVarietyDropdownItem> _items;
    private string _searchText;
    private CancellationTokenSource? _searchCancellation;

    public string SearchText
    {
        get => _searchText;
        set
        {
            if (_searchText == value)
            {
                return;
            }

            SetProperty(ref _searchText, value);

            // Blank text, or fewer than three characters such as "ab", resets the list; "abc"
            // starts a search.
            if (string.IsNullOrWhiteSpace(_searchText) || _searchText.Length < 3)
            {
                // if search text is too short, reset items and cancel current search
                _searchCancellation?.Cancel();
                _items = new ObservableCollection<CropVarietyDropdownItem> {_placeHolder};
                RaisePropertyChanged(nameof(Items));
            }
            else
            {
                // Each change cancels the pending search, so filtering only happens once the text
                // has stayed unchanged for 300 ms.
                _searchCancellation?.Cancel();
                _searchCancellation = new CancellationTokenSource();
                // Captured locally because the next keystroke may replace _searchCancellation
                // before this delay ends.
                var localCts = _searchCancellation;
                _ = Task.Run(async () =>
                {
                    try
                    {
                        await Task.Delay(300, localCts.Token);
                        // Runs on a thread-pool thread and reads _searchText at that moment, not
                        // the text that started this search.
                        UpdateItems();
                    }
                    catch (TaskCanceledException)
                    {
                        // Ignore cancellation exceptions
                    }
                }, localCts.Token);
            }
        }
    }

    public CropVarietyDropdownItem? Selected
    {
        get => _selected;
        set
        {
            // The placeholder can show in the list but can never become the selection.
            if (value != null && value.IsPlacerHolder)
            {
                return;
            }

            if (value == _selected)
            {
                return;
            }

            SetProperty(ref _selected, value);
            _onUpdate?.Invoke();
        }
    }

    public ObservableCollection<CropVarietyDropdownItem> Items
    {
        get => _items;
        set => SetProperty(ref _items, value);
    }

    public CropVarietyDropdownViewModel(CropVarietyDropdownCache cache)
    {
        _cache = cache;
        _items = new ObservableCollection<CropVarietyDropdownItem> {_placeHolder};
    }

    public CropVarietyDropdownViewModel(CropVarietyDropdownCache cache, Action onUpdate,
        CropVarietyDropdownItem selected)
    {
        _cache = cache;
        // Starts with only the preselected item in the list and its label as the search text, so
        // the box shows the current choice without searching.
        _items = new ObservableCollection<CropVarietyDropdownItem> {selected};
        _selected = selected;
        _searchText = selected.Label;
        _onUpdate = onUpdate;
    }

    public void Reset()
    {
        // Going through the setter calls onUpdate if something was selected before.
        Selected = null;
        Items = [];
    }

    public bool HasSelectedValues()
    {
        return Selected != null;
    }

    private void UpdateItems()
    {
        // The text is trimmed and matched against Label case-insensitively as a substring, and the
        // results are sorted by Label; no matches gives an empty list rather than the placeholder.
        var trimmedSearch = _searchText?.Trim() ?? string.Empty;

        // Filter based on search text
        var filteredItems = _cache.Items
            .Where(item => item.Label.Contains(trimmedSearch, StringComparison.OrdinalIgnoreCase))
            .OrderBy(item => item.Label)
            .ToList();
        _items = new ObservableCollection<CropVarietyDropdownItem>(filteredItems);
        RaisePropertyChanged(nameof(Items));
    }
}
