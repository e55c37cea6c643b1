using System.ComponentModel;

namespace CropRecordsWPF
{
	/// <summary>
	/// The BindingList the screens fill once and bind (ElnoRex diagnostics' years).
	/// </summary>
	public class SuspendableBindingList<T> : BindingList<T>
	{
	}
}
