/*
 * Fetches, creates and saves farm field settings; Save reports success as bool.
 */
using System;

namespace CropRecordsPCL.Models;

public interface IFarmFieldSettingsRepository
{
    IFarmFieldSetting GetById(Guid id);

    IFarmFieldSetting CreateNew();

    bool Save(IFarmFieldSetting farmFieldSetting);
}
