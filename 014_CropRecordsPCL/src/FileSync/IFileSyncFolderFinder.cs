/*
 * Asynchronously resolves the mobile app folder and the maps data folder for a field; note the
 * parameter order is field first, then farm.
 */
using System.Threading.Tasks;
using CropRecordsPCL.Models;

namespace CropRecordsPCL.FileSync;

public interface IFileSyncFolderFinder
{
    Task<string> GetMobileAppFolderAsync(IField field, IFarm farm);

    Task<string> GetMapsDataFolderAsync(IField field, IFarm farm);
}
