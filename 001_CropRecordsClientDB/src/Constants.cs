namespace CropRecordsPCL
{
    /// <summary>
    /// Table and sync object names used by the equipment machine controller rows.
    /// </summary>
    public static class Constants
    {
        public static class TableNames
        {
            public const string EquipmentMachineControllers = "equipmentmachinecontrollers";
        }

        public static class Sync_Object_Names
        {
            public const string EquipmentMachineController = "equipmentmachinecontroller";
            public const string EquipmentMachineControllerPlural = "equipmentmachinecontrollers";
        }
    }
}
