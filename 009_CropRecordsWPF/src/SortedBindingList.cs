using System.ComponentModel;
using CropRecordsWPF.Helper;

namespace CropRecordsWPF
{
	/// <summary>
	/// A BindingList that sorts itself in its items' own order (BindingListHelper.Sort).
	/// </summary>
	public class SortedBindingList<T> : BindingList<T>
	{
		public void Sort()
		{
			BindingListHelper.Sort(this);
		}
	}
}
