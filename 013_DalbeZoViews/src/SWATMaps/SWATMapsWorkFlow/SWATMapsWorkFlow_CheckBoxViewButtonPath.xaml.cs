/*
 * Exposes a single bindable caption, CheckBoxContent, for this control's XAML. It has no default
 * metadata, so the caption is null until set. The registered name must match the CLR property for
 * bindings to resolve.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlow_CheckBoxViewButtonPath : UserControl
    {
        public SWATMapsWorkFlow_CheckBoxViewButtonPath()
        {
            InitializeComponent();
        }

        public string CheckBoxContent
        {
            get { return (string)GetValue(CheckBoxContentProperty); }
            set { SetValue(CheckBoxContentProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CheckBoxContent. This enables animation, styling, binding, etc...
        private static readonly DependencyProperty CheckBoxContentProperty =
            DependencyProperty.Register("CheckBoxContent", typeof(string),
                typeof(SWATMapsWorkFlow_CheckBoxViewButtonPath));


    }
}
