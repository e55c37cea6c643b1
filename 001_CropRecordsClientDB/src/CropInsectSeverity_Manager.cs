namespace CropRecordsClientDB
{
  public static class CropInsectSeverity_Manager
  {
    /// <summary>
    /// Swaps sort order with the sibling just above it in the pest's sortorder list and saves both.
    /// Returns false if the item is first or not in the list.
    /// </summary>
    public static bool MoveUp(this CropInsectSeverity cropInsectSeverity)
    {
      bool flag = false;
      CropInsectSeverity cropInsectSeverity2 = null;
      foreach (CropInsectSeverity cropInsectSeverity1 in cropInsectSeverity.CropInsect.CropInsectSeverities())
      {
        if (cropInsectSeverity1.CropInsectSeverityID == cropInsectSeverity.CropInsectSeverityID)
        {
          if (cropInsectSeverity2 != null)
          {
            long sortOrder1 = cropInsectSeverity2.SortOrder;
            long sortOrder2 = cropInsectSeverity.SortOrder;
            // When the two sort orders are equal, a plain swap would change nothing, so the item
            // moving down gets one more. For example, 5 and 5 become 5 for this item and 6 for the
            // one above.
            if (sortOrder1 == sortOrder2)
              ++sortOrder2;
            cropInsectSeverity.SortOrder = sortOrder1;
            cropInsectSeverity2.SortOrder = sortOrder2;
            cropInsectSeverity.Save();
            cropInsectSeverity2.Save();
            flag = true;
            break;
          }
          break;
        }
        cropInsectSeverity2 = cropInsectSeverity1;
      }
      return flag;
    }

    /// <summary>
    /// Swaps sort order with the sibling just below it. Returns false if the item is last or not
    /// found.
    /// </summary>
    public static bool MoveDown(this CropInsectSeverity cropInsectSeverity)
    {
      bool flag1 = false;
      bool flag2 = false;
      foreach (CropInsectSeverity cropInsectSeverity1 in cropInsectSeverity.CropInsect.CropInsectSeverities())
      {
        if (flag2)
        {
          long sortOrder1 = cropInsectSeverity1.SortOrder;
          long sortOrder2 = cropInsectSeverity.SortOrder;
          // Breaks a tie the same way: with 7 and 7, this item gets 8 and the one below keeps 7.
          if (sortOrder1 == sortOrder2)
            ++sortOrder1;
          cropInsectSeverity1.SortOrder = sortOrder2;
          cropInsectSeverity.SortOrder = sortOrder1;
          cropInsectSeverity1.Save();
          cropInsectSeverity.Save();
          flag1 = true;
          break;
        }
        if (cropInsectSeverity1.CropInsectSeverityID == cropInsectSeverity.CropInsectSeverityID)
          flag2 = true;
      }
      return flag1;
    }
  }
}
