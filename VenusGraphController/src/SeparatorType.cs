/*
 * Choice of dot or comma as a separator character.
 */
namespace VenusGraphController.UserControllers
{
    public enum SeparatorType
    {
        Dot,
        Comma,
    }
}
