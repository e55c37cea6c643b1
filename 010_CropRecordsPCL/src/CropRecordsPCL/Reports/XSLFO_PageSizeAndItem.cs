/*
 * Declares three page sizes and an item contract that requires ToString.
 */
namespace CropRecordsPCL.Reports {
	public enum XSLFO_PageSize
	{
		Letter,
		Legal,
		Tabloid
	}

	public interface XSLFO_Item
	{
		string ToString();
	}
}
