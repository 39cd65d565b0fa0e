/*
 * Order of year, month and day used when formatting dates.
 */
namespace VenusGraphController.UserControllers
{
    public enum DateFormatType
    {
        Ymd,
        Dmy,
        mdY,
    }
}
