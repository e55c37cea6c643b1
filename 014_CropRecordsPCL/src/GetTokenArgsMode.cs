/*
 * Token request modes: silent, or requesting with manual or automatic OTP sending.
 */
namespace CropRecordsPCL;

public enum GetTokenArgsMode
{
    Silent,
    RequestTokenButMakeUserPressSendOTP,
    RequestTokenAndAutomaticallySendOTP
}
