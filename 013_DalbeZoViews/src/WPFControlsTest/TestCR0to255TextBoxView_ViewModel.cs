/*
 * View model for the 0-to-255 text box test view. WPFViewType pairs it with that view, and it
 * exposes one byte value that starts at 255.
 */
using CropRecordsClientDB;
using System;
using System.Windows;

namespace DalbeZo.Views.WPFControlsTest
{
    public class TestCR0to255TextBoxView_ViewModel : ViewModelBase
    {
        public override Type WPFViewType()
        {
            return typeof(TestCR0to255TextBoxView);
        }
        /// <summary>
        /// The byte type limits the value to 0 through 255. The setter raises no change
        /// notification.
        /// </summary>
        public byte TheByte
        {
            get
            {
                return this.theByte;
            }
            set
            {
                this.theByte = value;
            }
        }

        private byte theByte = 255;

        public TestCR0to255TextBoxView_ViewModel()
        {
            HeaderText = "Test CR0to255TextBox";
        }
        public void SetApp(CropRecordsApp app)
        {
            this.App = app;
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
