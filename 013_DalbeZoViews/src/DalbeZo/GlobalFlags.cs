/*
 * Reports whether debug mode is on; the answer is always false.
 */
namespace DalbeZo
{
    public static class GlobalFlags
    {
        public static bool IsDebug()
        {
            return false;
        }
    }
}
