using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;

namespace DalbeZo.Views.YieldPotentialProgram;

/// <summary>
/// Interaction logic for YieldPotentialProgramViewOnlyImage_View.xaml
/// </summary>
public class YieldPotentialProgramViewOnlyImage_View : UserControl, IComponentConnector
{
	private bool _contentLoaded;

	public YieldPotentialProgramViewOnlyImage_View()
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
			global::System.Uri resourceLocator = new global::System.Uri("/JalmeDor;component/views/yieldpotentialprogram/yieldpotentialprogramvo/yieldpotentialprogramviewonlyimage_view.xaml", global::System.UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "9.0.15.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IComponentConnector.Connect(int connectionId, object target)
	{
		_contentLoaded = true;
	}
}
