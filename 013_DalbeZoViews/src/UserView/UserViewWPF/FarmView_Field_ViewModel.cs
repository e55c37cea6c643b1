/*
 * Holds one field's row in a farm's field list: its name and visibility raise change notifications
 * so bound views update, Filter hides or shows the row by loosely matching search text, and
 * CompareTo lets rows sort by name.
 */
using System;
using CropRecordsClientDB;
using CropRecordsPCL.Helper;
using ReactiveUI;

// ReSharper disable once StringLiteralTypo
namespace DalbeZo.Views.UserView.UserViewWPF 
{
	/// <summary>
	/// A single field entry in a farm's list of fields.
	/// </summary>
	public class FarmView_Field_ViewModel : ViewModelBase, IComparable<FarmView_Field_ViewModel>
	{
        private Field field;
		/// <summary>
		/// Stays Guid.Empty until assigned, and ID reports this value.
		/// </summary>
		public Guid FieldID = Guid.Empty;

		public override Guid ID => FieldID;

        private string _fieldName;
        private bool _isVisible = true;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                RaisePropertyChanged(nameof(FieldName));
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged(nameof(IsVisible));
            }
        }

		public FarmView_Field_ViewModel()
		{
		}

		public void SetField(CropRecordsApp app)
		{
            App = app;
        }

        public override void Refresh()
		{
		}

		public override void Dispose()
		{
            base.Dispose();
        }

		public int CompareTo(FarmView_Field_ViewModel other)
		{
			// Orders rows by the stored name using string's culture-sensitive comparison.
			return _fieldName.CompareTo(other.FieldName);
		}

		internal void Filter(string fieldsSearchText)
		{
            var setTo = StringSearch.LooseCompare(_fieldName, fieldsSearchText);
            // Assigning only on change avoids a needless IsVisible notification while the search
            // text changes.
            if (_isVisible != setTo)
                IsVisible = setTo;
		}
	}
}
