using System.Windows;
using System.Windows.Controls;

namespace DalbeZo.Views.ElnoRex.ElnoRexConnect
{
    /// <summary>
    /// Picks the row template from the Archived flag; anything that is not a ElnoRexRowViewModel
    /// gets the regular template.
    /// </summary>
    public class ElnoRexRowTemplateSelector : DataTemplateSelector
    {

        public DataTemplate RegularTemplate { get; set; }
        public DataTemplate ArchivedTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var row = item as ElnoRexRowViewModel;
            if (row != null && row.Archived)
            {
                return ArchivedTemplate;
            }
            return RegularTemplate;
        }
    }
}
