/*
 * A user control that exposes two bindable strings, CheckBoxContent and EntryUnits, each backed by
 * a dependency property registered without metadata, so both stay null until a parent sets or
 * binds them. The registered names must match the CLR property names, because XAML and bindings go
 * through the dependency property system directly rather than through these get and set wrappers.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlow_CheckBoxEntryViewButton : UserControl
    {
        public SWATMapsWorkFlow_CheckBoxEntryViewButton()
        {
            InitializeComponent();

        }

        public string CheckBoxContent
        {
            get { return (string)GetValue(CheckBoxContentProperty); }
            set { SetValue(CheckBoxContentProperty, value); }
        }

        public string EntryUnits
        {
            get { return (string)GetValue(EntryUnitsProperty); }
            set { SetValue(EntryUnitsProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CheckBoxContent and EntryUnits. This enables animation, styling, binding, etc...
        private static readonly DependencyProperty CheckBoxContentProperty =
            DependencyProperty.Register("CheckBoxContent", typeof(string),
                typeof(SWATMapsWorkFlow_CheckBoxEntryViewButton));

        private static readonly DependencyProperty EntryUnitsProperty =
            DependencyProperty.Register("EntryUnits", typeof(string),
                typeof(SWATMapsWorkFlow_CheckBoxEntryViewButton));
    }
}
