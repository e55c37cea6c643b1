/*
 * Pairs a field with its farm-field setting so the two can be handled together, and orders these
 * pairs by comparing only their fields.
 */
using System;

namespace DalbeZo.Views.FarmView.Fields
{
    class FarmFieldSettingAndField : IComparable<FarmFieldSettingAndField>
    {
        private CropRecordsClientDB.Field _Field;
        public CropRecordsClientDB.Field Field { get => _Field; set => _Field = value; }
        private CropRecordsClientDB.FarmFieldSetting_Desktop _farmFieldSettingDesktop;
        public CropRecordsClientDB.FarmFieldSetting_Desktop FarmFieldSettingDesktop { get => _farmFieldSettingDesktop; set => _farmFieldSettingDesktop = value; }

        public int CompareTo(FarmFieldSettingAndField farmfieldsettingandfield2)
        {
            // The comparison is passed to the field's own CompareTo, and a null Field on this
            // instance throws here.
            return Field.CompareTo(farmfieldsettingandfield2.Field);
        }
    }
}
