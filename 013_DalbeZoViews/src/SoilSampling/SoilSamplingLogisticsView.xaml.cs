/*
 * Code-behind for a scrolling grid: two button handlers open and close a help popup, and a scroll
 * handler shifts margins by the scroll offsets so the headings and each row's floating controls
 * stay in view. Once the column headings load, the rows are pushed down by the headings' height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CropRecordsWPF;

namespace DalbeZo.Views.SoilSampling;

public partial class SoilSamplingLogisticsView : UserControl
{
  public SoilSamplingLogisticsView()
  {
    InitializeComponent();
  }

  private void PriorityHelpButton_Click( object sender , RoutedEventArgs e )
  {
    priorityHelpPopup.IsOpen = true;
  }
  
  private void PriorityHelpCloseButton_Click( object sender , RoutedEventArgs e )
  {
    priorityHelpPopup.IsOpen = false;
  }

  private void ScrollViewer_OnScrollChanged( object sender , ScrollChangedEventArgs e )
  {
    // The offsets come from GridScroll itself, not from the event args, so each update uses its
    // current position.
    var hOffset = GridScroll.HorizontalOffset;
    var vOffset = GridScroll.VerticalOffset;

    //	Update the column headings to be "stickied" relative to the user's scoll offset
    var fieldHeadingMargin = FieldHeading.Margin;
    // Setting the left margin to the horizontal offset cancels the sideways scroll: scrolled 120
    // px right, the heading sits 120 px in and stays at the visible left edge.
    fieldHeadingMargin.Left = hOffset;
    FieldHeading.Margin = fieldHeadingMargin;
    var columnHeadingsMargin = ColumnHeadings.Margin;
    columnHeadingsMargin.Top = vOffset;
    ColumnHeadings.Margin = columnHeadingsMargin;

    //	Update the floating stack panels in each row so its locked to the new left margin offset
    var fieldRowsItemsControl = FieldRows.ItemsControl;
    foreach( var fieldRow in fieldRowsItemsControl.Items )
    {
      if( fieldRow == null || !(fieldRow is SoilSamplingLogisticsView_Row_ViewModel) )
        continue;

      // Items with no generated container give null, and the type test skips them.
      var container = fieldRowsItemsControl.ItemContainerGenerator.ContainerFromItem( fieldRow );
      if( !(container is ContentPresenter fieldRowPresenter) )
        continue;

      // The row template's first visual child must be a StackPanel; rows with any other root are
      // left unchanged.
      var rowTemplateRoot = VisualTreeHelper.GetChild( fieldRowPresenter , 0 );
      if( !(rowTemplateRoot is StackPanel rowPanel) )
        continue;

      foreach( var rowControl in rowPanel.Children )
      {
        if( !(rowControl is ContentPresenter contentPresenter ) )
          continue;

        var rowUserControl = VisualTreeHelper.GetChild( contentPresenter , 0 );
        if( !(rowUserControl is SoilSamplingLogisticsView_Row rowViewUserControl) )
          continue;

        // FindName searches the row control's own namescope, and rows without
        // FloatingFieldControls are skipped.
        var controlObj = (rowViewUserControl).FindName( "FloatingFieldControls" );
        if( controlObj == null || !(controlObj is StackPanel floatingControlsPanel) )
          continue;
          
        var floatingMargin = floatingControlsPanel.Margin;
        floatingMargin.Left = hOffset;
        floatingControlsPanel.Margin = floatingMargin;
      }
    }
  }

  private void OnColumnHeadingsLoad( object sender , RoutedEventArgs e )
  {
    // This offsets the rows by the headings' measured height so the first row does not sit under
    // the headings.
    var height = ColumnHeadings.ActualHeight;
    RowPanel.Margin = new Thickness( 0, height, 0, 0 );
  }
}
