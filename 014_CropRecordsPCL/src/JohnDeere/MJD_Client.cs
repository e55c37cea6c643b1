/*
 * A JD resource carrying only a name, held in a public field.
 */
namespace CropRecordsPCL.JohnDeere
{
	public class MJD_Client : MJD_Resource
	{
		public string name = "";
	}

}
