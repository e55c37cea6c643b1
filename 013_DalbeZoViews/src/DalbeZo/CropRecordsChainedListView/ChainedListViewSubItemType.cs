namespace DalbeZo.CropRecordsChainedListView
{
  /// <summary>
  /// The first box of a chain (Root) or one of the boxes linked after it (Link).
  /// </summary>
  public enum ChainedListViewSubItemType
  {
    Root,
    Link
  }
}
