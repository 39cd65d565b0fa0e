namespace VenusCore.Gears.Modules.AxisValues
{
    /// <summary>
    /// 表示値 vv と実値 rv の組
    /// </summary>
    public class dt<TView, TReal>
    {
        public dt(TView vv, TReal rv)
        {
            this.vv = vv;
            this.rv = rv;
        }

        public TView vv { get; private set; }
        public TReal rv { get; private set; }
    }
}
