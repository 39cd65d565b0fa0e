/*
 * Z through KB take the values 0 to 10. Hv is 255 and Flat is 256, which is outside the byte
 * range, so the underlying type must stay int.
 */
namespace VenusCore.Gears.Parameters
{
    public enum DispFrequencyWeighting
    {
          Z
        , A
        , C
        , CtoA
        , G
        , LvH
        , LvV
        , Wb
        , Wd
        , Wm
        , KB
        , Hv = 255
        , Flat = 256
    }
}
