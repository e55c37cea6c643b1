/*
 * Wraps a WPF WebBrowser as the content of a control so that the page address can be set through a
 * dependency property and bindings. Each change to that property navigates the inner browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace CropRecordsWPF
{
    /// <summary>
    /// A web browser whose page is bound: setting BindableSource navigates to that address.
    /// </summary>
    public class BindableWebBrowser : ContentControl
    {
        public static readonly DependencyProperty BindableSourceProperty =
            DependencyProperty.Register(nameof(BindableSource), typeof(string), typeof(BindableWebBrowser), new PropertyMetadata(null, BindableSourceChanged));

        private readonly WebBrowser _webBrowser = new WebBrowser();

        public BindableWebBrowser()
        {
            Content = _webBrowser;
        }

        public string BindableSource
        {
            get { return (string)GetValue(BindableSourceProperty); }
            set { SetValue(BindableSourceProperty, value); }
        }

        private static void BindableSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Null or empty text clears the page by setting Source to null. Any other text must be
            // an absolute address, because new Uri(string) throws on a relative one.
            var url = e.NewValue as string;
            ((BindableWebBrowser)d)._webBrowser.Source = string.IsNullOrEmpty(url) ? null : new Uri(url);
        }
    }
}
