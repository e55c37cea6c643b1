/*
 * Code-behind for a print button user control. It exposes Command, CommandParameter and Text as
 * dependency properties, so the view hosting it can bind the action, its argument and the caption.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace DalbeZo.Views.Reports
{
    public partial class PrintReport_View_PrintButton : UserControl
    {

        /// <summary>
        /// Command and CommandParameter default to null, and Text defaults to an empty string.
        /// </summary>
        public static DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(PrintReport_View_PrintButton));

        public static DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(PrintReport_View_PrintButton));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(String), typeof(PrintReport_View_PrintButton), new PropertyMetadata(""));

        public PrintReport_View_PrintButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain accessor over the dependency property. Bindings set the dependency property
        /// directly and bypass this wrapper.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }

        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }

        }


        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }




    }
}
