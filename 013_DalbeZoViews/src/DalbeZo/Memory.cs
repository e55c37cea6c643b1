namespace DalbeZo
{
    /// <summary>
    /// The computer's installed memory.
    /// </summary>
    public static class Memory
    {
        /// <summary>
        /// Whole gigabytes of physical memory, rounded down.
        /// </summary>
        public static int GetGBOfComputerMemory()
        {
            return (int)(new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory / (1024UL * 1024 * 1024));
        }
    }
}
