using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DalbeZo.Views.YieldPotentialProgram;

public class YieldPotentialProgramViewOnly_MultiYearStability_View : UserControl, IComponentConnector
{
	private bool _contentLoaded;

	public YieldPotentialProgramViewOnly_MultiYearStability_View()
	{
		InitializeComponent();
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
	public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			global::System.Uri resourceLocator = new global::System.Uri("/JalmeDor;component/views/yieldpotentialprogram/yieldpotentialprogramvo/yieldpotentialprogramviewonly_multiyearstability_view.xaml", global::System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
	internal global::System.Delegate _CreateDelegate(global::System.Type delegateType, string handler)
	{
		return global::System.Delegate.CreateDelegate(delegateType, this, handler);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IComponentConnector.Connect(int connectionId, object target)
	{
		_contentLoaded = true;
	}
}
