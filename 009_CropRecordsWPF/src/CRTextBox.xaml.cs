/*
 * Wraps text input in a user control whose text, read-only state, focus flag, text kind and tab
 * command are dependency properties; the text and focus flag bind two-way by default. While the
 * user types, the TextChanged handler re-runs validation on the inner TextBox's Text binding
 * without pushing the value to its source. CRTextBoxTypeValue wraps a single CRTextBoxType in a
 * dependency object of its own.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CropRecordsWPF
{
    /// <summary>
    /// Interaction logic for CRTextBox.xaml
    /// </summary>
    public partial class CRTextBox : UserControl
    {
        /// <summary>
        /// The default is null, not an empty string. Binding two-way by default lets changes to
        /// Text reach a bound source without Mode=TwoWay.
        /// </summary>
        public static DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(String), typeof(CRTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        /// <summary>
        /// Registered without metadata, so its default is false.
        /// </summary>
        public static DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(Boolean), typeof(CRTextBox));
        /// <summary>
        /// Two-way by default, so a bound source can both read and set the focus flag;
        /// OnIsFocusedChanged runs each time the value changes.
        /// </summary>
        public static DependencyProperty IsTextBoxFocusedProperty = DependencyProperty.Register("IsTextBoxFocused", typeof(bool), typeof(CRTextBox), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsFocusedChanged));
        /// <summary>
        /// New instances start as CRTextBoxType.Text unless a caller sets another type.
        /// </summary>
        public static DependencyProperty CRTextBoxTypeProperty = DependencyProperty.Register("CRTextBoxType", typeof(CRTextBoxType), typeof(CRTextBox), new FrameworkPropertyMetadata(CRTextBoxType.Text));

        public String Text
        {
            get
            {
                return (String)this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        public Boolean IsReadOnly
        {
            get
            {
                return (Boolean)this.GetValue(IsReadOnlyProperty);
            }
            set
            {
                this.SetValue(IsReadOnlyProperty, value);
            }
        }

        public bool IsTextBoxFocused
        {
            get
            {
                return (bool)this.GetValue(IsTextBoxFocusedProperty);
            }
            set
            {
                this.SetValue(IsTextBoxFocusedProperty, value);
            }
        }

        public static void OnIsFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = (Boolean)e.NewValue;
        }

        public CRTextBoxType CRTextBoxType
        {
            get
            {
                return (CRTextBoxType)this.GetValue(CRTextBoxTypeProperty);
            }
            set
            {
                this.SetValue(CRTextBoxTypeProperty, value);
            }
        }


        public CRTextBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Requires the sender to be a TextBox whose Text property has a binding.
        /// ValidateWithoutUpdate runs that binding's validation rules on the proposed value without
        /// writing to the source, so errors can show while typing even when the source is updated
        /// later.
        /// </summary>
        private void TextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            var bindingExpression = (sender as TextBox).GetBindingExpression(TextBox.TextProperty);
            bindingExpression.ValidateWithoutUpdate();
        }

        public ICommand TabCommand
        {
            get
            {
                return (ICommand)this.GetValue(TabCommandProperty);
            }
            set
            {
                this.SetValue(TabCommandProperty, value);
            }
        }

        /// <summary>
        /// Static fields initialize in declaration order, but this one is read only by the instance
        /// accessors above. It is therefore set before any instance exists, and its place after
        /// them does not matter.
        /// </summary>
        public static DependencyProperty TabCommandProperty = DependencyProperty.Register("TabCommand", typeof(ICommand), typeof(CRTextBox));
    }



    /// <summary>
    /// Holds one CRTextBoxType in a dependency property with default Text, giving that value the
    /// binding and change-notification support of the dependency property system.
    /// </summary>
    public class CRTextBoxTypeValue : DependencyObject
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value),
                                                                                              typeof(CRTextBoxType),
                                                                                              typeof(CRTextBoxTypeValue),
                                                                                              new PropertyMetadata(
                                                                                                  CRTextBoxType.Text));

        public CRTextBoxType Value
        {
            get { return (CRTextBoxType)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }
    }
}
