/*
 * Wraps one PartCategory record as an editable, selectable row in the part category list.
 * PartCategoryLoadData must run first, because it binds the record and the parent view model that
 * both setters use. Edits to Category are written back to the record and saved at once. Selection
 * changes make the parent recompute whether its delete button is enabled.
 */
using System;
using CropRecordsClientDB;
using CropRecordsWPF;

namespace DalbeZo.Views.EditDropDowns.PartCategories;

public class PartCategoriesView_Row_ViewModel : ViewModelBase
{
    private PartCategoriesView_ViewModel _parentViewModel;
    private PartCategory _partCategory;
    private string _category;
    private bool _isSelected;
    private Guid _partCategoryId = Guid.Empty;

    public PartCategoriesView_Row_ViewModel()
    {

    }

    public PartCategory PartCategory => _partCategory;

    public Guid PartCategoryID => _partCategoryId;

    public string Category
    {
        get { return _category; }
        set
        {
            _category = value;
            OnPropertyChanged("Category");
            // Saves only when the text differs from the record; retyping the same name raises the
            // change but writes nothing.
            if (_partCategory.Category != _category)
            {
                _partCategory.Category = _category;
                _partCategory.Save();
            }
        }
    }

    public void PartCategoryLoadData(PartCategory partCategory, PartCategoriesView_ViewModel parentViewModel)
    {
        _parentViewModel = parentViewModel;
        _partCategory = partCategory;
        _partCategoryId = _partCategory.PartCategoryID;
        _category = _partCategory.Category;
        OnPropertyChanged("Category");
    }

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            _parentViewModel.RefreshButtonIsEnabled();
            OnPropertyChanged("IsSelected");
        }
    }
}
