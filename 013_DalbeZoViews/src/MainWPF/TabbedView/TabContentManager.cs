/*
 * Shows the selected tab's content of a TabControl inside a separate Decorator, so the tab strip
 * and the tab body can sit in different places. Whenever the selection changes, the Decorator's
 * Child is set to that tab's ContentControl. The ContentControl is built on first use, cached on
 * the tab's item container through TabContent, and reused on later selections.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace DalbeZo.Views.MainWPF.TabbedView;

public class TabContentManager
{
    private TabControl tabControl;
    private Decorator border;

    public TabContentManager(TabControl tabControl, Decorator border)
    {
        this.tabControl = tabControl;
        this.border = border;

        this.tabControl.SelectionChanged += (sender, args) =>
        {
            UpdateSelectedTab();
        };
    }

    public void UpdateSelectedTab()
    {
        border.Child = GetCurrentContent();
    }

    /// <summary>
    /// The old Decorator's Child is cleared so the cached ContentControl can be parented elsewhere,
    /// since a WPF element can have only one logical parent; the new Decorator stays empty until
    /// UpdateSelectedTab runs.
    /// </summary>
    public void ReplaceContainer(Decorator newBorder)
    {
        if (border == newBorder)
        {
            return;
        }

        border.Child = null;
        border = newBorder;
    }

    private ContentControl GetCurrentContent()
    {
        var selectedTabItem = tabControl.SelectedItem;

        if (selectedTabItem is null)
        {
            return null;
        }

        // The container can be null when it has not been generated yet; the Decorator is then left
        // empty.
        var tabContainer = tabControl.ItemContainerGenerator.ContainerFromItem(selectedTabItem);

        if (tabContainer is null)
        {
            return null;
        }

        var content = TabContent.GetInternalCachedContent(tabContainer);

        if (content is null)
        {
            content = new ContentControl
            {
                DataContext = selectedTabItem,
                ContentTemplate = TabContent.GetTemplate(tabControl),
                ContentTemplateSelector = TabContent.GetTemplateSelector(tabControl),
            };
            // An empty Binding binds Content to the DataContext itself, the selected view model,
            // which the template or selector then renders.
            content.SetBinding(ContentControl.ContentProperty, new Binding());

            TabContent.SetInternalCachedContent(tabContainer, content);
        }

        return content;
    }
}
