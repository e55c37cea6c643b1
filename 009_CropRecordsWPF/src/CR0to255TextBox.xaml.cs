/*
 * Provides a user control for a byte value, holding ValueByte and IsReadOnly as dependency
 * properties. Its key handler lets only the top-row digit keys and Backspace through unhandled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CropRecordsWPF
{
    /// <summary>
    /// Interaction logic for CR0to255TextBox.xaml
    /// </summary>
    public partial class CR0to255TextBox : UserControl
    {
        /// <summary>
        /// Registered under the name ValueByte with a default of 0. It binds two-way by default, so
        /// a binding on ValueByte writes back to its source without Mode=TwoWay.
        /// </summary>
        public static DependencyProperty ValueProperty =
            DependencyProperty.Register(
                nameof(ValueByte),
                typeof(byte),
                typeof(CR0to255TextBox),
                new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        public static DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(Boolean), typeof(CR0to255TextBox));

        public byte ValueByte
        {
            get => (byte)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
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

        public CR0to255TextBox()
        {
            this.InitializeComponent();
        }

        private void TextBox_TextChanged(Object sender, TextChangedEventArgs e)
        {
            
        }

        /// <summary>
        /// Key.D0 through Key.D9 are the top-row digit keys. Numeric keypad digits, Delete, Tab and
        /// the arrow keys are therefore marked handled along with letters.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            bool isNumber = e.Key >= Key.D0 && e.Key <= Key.D9;
            bool isBackKey = e.Key == Key.Back;

            if (!isNumber && !isBackKey)
                e.Handled = true;
        }
    }
}
