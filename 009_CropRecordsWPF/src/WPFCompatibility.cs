/*
 * Makes sure an Application object exists, creating one and merging a resource dictionary loaded
 * from a component URI when none does; an existing Application is left untouched.
 */
using System;
using System.Windows;

namespace CropRecordsWPF
{
    public static class WPFCompatibility
    {
        public static void EnsureApplicationResources()
        {
            if (Application.Current == null)
            {
                // create the Application object
                new Application();

                // The Application constructor sets Application.Current, which this line reads. The
                // dictionary is merged only on the call that creates the Application.
                Application.Current.Resources.MergedDictionaries.Add(
                Application.LoadComponent(
                    new Uri("/CropRecordsWPF;component/Views/Controls/WPF/HeaderedSeparator/HeaderedSeparator.xaml",
                            UriKind.Relative))
                as ResourceDictionary);
            }
        }
    }
}
