/*
 * Code-behind for a XAML user control that exposes Command and Text as dependency properties, so
 * the markup and callers can bind them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DalbeZo.WPF
{
	/// <summary>
	/// Interaction logic for CRSearchButton.xaml
	/// </summary>
	public partial class CRSearchButton : UserControl
	{
		public static DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CRSearchButton));
		public ICommand Command
		{
			get
			{
				return (ICommand)GetValue(CommandProperty);
			}
			set
			{
				SetValue(CommandProperty, value);
			}
		}

		/// <summary>
		/// The default is an empty string, so Text reads as "" rather than null until it is set.
		/// </summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(CRSearchButton), new PropertyMetadata(""));
		public string Text
		{
			get
			{
				return (string)GetValue(TextProperty);
			}
			set
			{
				SetValue(TextProperty, value);
			}
		}

		public CRSearchButton()
		{
			InitializeComponent();
		}
	}
}
