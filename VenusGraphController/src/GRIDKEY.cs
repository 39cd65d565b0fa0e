/*
 * Keys for the grid's axis kind (time or frequency) and the three tabs.
 */
namespace VenusGraphController.UserControllers
{
    public enum GRIDKEY
    {
        NONE,
        TIME,
        FREQ
    }

   public enum TABKEY
   {
        CURSOR = 0,
        CALC = 1,
        MARKER = 2
   }
}
