namespace VenusCore.Gears.ContextMaker.Main.Interface
{
    /// <summary>演算結果コンテキストの共通型</summary>
    public interface ICalcContext
    {
    }
}
