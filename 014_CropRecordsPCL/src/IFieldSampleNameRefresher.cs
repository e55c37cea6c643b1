/*
 * Asynchronously refreshes a field's sample names, given its farm and device user.
 */
using CropRecordsPCL.Models;

namespace CropRecordsPCL;

public interface IFieldSampleNameRefresher
{
    Task RefreshSampleNames(IField iField, IFarm iFarm, IClientDeviceUser clientDeviceUser);
}
