/*
 * A user control that holds the caption text for five check boxes. Each caption is a string
 * dependency property with its own default supplied through FrameworkPropertyMetadata, so the
 * control shows those labels even when a parent sets none. A parent can override any caption by
 * setting or binding the matching property, and clearing a local value falls back to the
 * registered default rather than to null. FillFillCheckBoxContent differs from the others by
 * defaulting to an empty string, so anything bound to it shows no text until a parent supplies
 * some.
 */
using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.SWATMaps.SWATMapsWorkFlow
{
    public partial class SWATMapsWorkFlow_RemoveHomogenizeFillSave : UserControl
    {
        public SWATMapsWorkFlow_RemoveHomogenizeFillSave()
        {
            InitializeComponent();
        }

        public string RemoveCheckBoxContent
        {
            get { return (string)GetValue(RemoveCheckBoxContentProperty); }
            set { SetValue(RemoveCheckBoxContentProperty, value); }
        }

        public string HomogenizeCheckBoxContent
        {
            get { return (string)GetValue(HomogenizeCheckBoxContentProperty); }
            set { SetValue(HomogenizeCheckBoxContentProperty, value); }
        }

        public string FillCheckBoxContent
        {
            get { return (string)GetValue(FillCheckBoxContentProperty); }
            set { SetValue(FillCheckBoxContentProperty, value); }
        }

        public string FillFillCheckBoxContent
        {
            get { return (string)GetValue(FillFillCheckBoxContentProperty); }
            set { SetValue(FillFillCheckBoxContentProperty, value); }
        }



        public string SaveCheckBoxContent
        {
            get { return (string)GetValue(SaveCheckBoxContentProperty); }
            set { SetValue(SaveCheckBoxContentProperty, value); }
        }

        // Using a DependencyProperty as the backing store for the check box contents. This enables animation, styling, binding, etc...
        private static readonly DependencyProperty RemoveCheckBoxContentProperty =
            DependencyProperty.Register("RemoveCheckBoxContent", typeof(string),
                typeof(SWATMapsWorkFlow_RemoveHomogenizeFillSave),
                new FrameworkPropertyMetadata("Remove Pixels >"));

        /// <summary>
        /// A default registered here is shared by every instance of the control, so changing this
        /// text changes the caption everywhere the property is not set locally.
        /// </summary>
        private static readonly DependencyProperty HomogenizeCheckBoxContentProperty =
            DependencyProperty.Register("HomogenizeCheckBoxContent", typeof(string),
                typeof(SWATMapsWorkFlow_RemoveHomogenizeFillSave),
                new FrameworkPropertyMetadata("Change all pixels to"));

        private static readonly DependencyProperty FillCheckBoxContentProperty =
            DependencyProperty.Register("FillCheckBoxContent", typeof(string),
                typeof(SWATMapsWorkFlow_RemoveHomogenizeFillSave),
                new FrameworkPropertyMetadata("Fill, diameter ="));

        private static readonly DependencyProperty FillFillCheckBoxContentProperty =
            DependencyProperty.Register("FillFillCheckBoxContent", typeof(string),
                typeof(SWATMapsWorkFlow_RemoveHomogenizeFillSave),
                new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// A parent that binds SaveCheckBoxContent replaces this whole caption, so any text it
        /// supplies must include the wording shown here.
        /// </summary>
        private static readonly DependencyProperty SaveCheckBoxContentProperty =
            DependencyProperty.Register("SaveCheckBoxContent", typeof(string),
                typeof(SWATMapsWorkFlow_RemoveHomogenizeFillSave),
                new FrameworkPropertyMetadata("Yes, Save Fill grid to:"));


    }
}
