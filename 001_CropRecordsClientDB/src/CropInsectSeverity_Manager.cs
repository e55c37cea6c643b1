/*
 * Extension methods that move a severity one place up or down among its parent insect's
 * non-deleted severities. A move swaps the sortorder values with the neighbouring entry and saves
 * both rows. The sibling list comes from CropInsectSeverities, which orders rows by sortorder, so
 * "previous" and "next" follow that order.
 */
namespace CropRecordsClientDB
{
  public static class CropInsectSeverity_Manager
  {
    public static bool MoveUp(this CropInsectSeverity cropInsectSeverity)
    {
      bool moved = false;
      CropInsectSeverity previousSeverity = null;
      // Returns false when this severity is first in the list or is not found in it.
      foreach (CropInsectSeverity sibling in cropInsectSeverity.CropInsect.CropInsectSeverities())
      {
        if (sibling.CropInsectSeverityID == cropInsectSeverity.CropInsectSeverityID)
        {
          if (previousSeverity != null)
          {
            long sortOrder1 = previousSeverity.SortOrder;
            long sortOrder2 = cropInsectSeverity.SortOrder;
            // If the two values were equal, the swap would change nothing; bumping one of them
            // breaks the tie. For example, previous 5 and this 5 give this 5 and previous 6, while
            // previous 3 and this 7 simply trade places.
            if (sortOrder1 == sortOrder2)
              ++sortOrder2;
            cropInsectSeverity.SortOrder = sortOrder1;
            previousSeverity.SortOrder = sortOrder2;
            cropInsectSeverity.Save();
            previousSeverity.Save();
            moved = true;
            break;
          }
          break;
        }
        previousSeverity = sibling;
      }
      return moved;
    }

    public static bool MoveDown(this CropInsectSeverity cropInsectSeverity)
    {
      bool moved = false;
      bool foundThis = false;
      // Returns false when this severity is last in the list or is not found in it.
      foreach (CropInsectSeverity sibling in cropInsectSeverity.CropInsect.CropInsectSeverities())
      {
        if (foundThis)
        {
          long sortOrder1 = sibling.SortOrder;
          long sortOrder2 = cropInsectSeverity.SortOrder;
          // For example, this 4 and next 4 give next 4 and this 5, which moves this severity below
          // it; this 4 and next 9 simply trade places.
          if (sortOrder1 == sortOrder2)
            ++sortOrder1;
          sibling.SortOrder = sortOrder2;
          cropInsectSeverity.SortOrder = sortOrder1;
          sibling.Save();
          cropInsectSeverity.Save();
          moved = true;
          break;
        }
        if (sibling.CropInsectSeverityID == cropInsectSeverity.CropInsectSeverityID)
          foundThis = true;
      }
      return moved;
    }
  }
}
