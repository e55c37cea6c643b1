/*
 * Carries a single byte array in a settable property and holds no other state.
 */
namespace CropRecordsJohnDeereAPICore2
{
    public class JDResponseFullAgronomicDataAsZip
    {
        public byte[] byteArray { get; set; }
    }
}
