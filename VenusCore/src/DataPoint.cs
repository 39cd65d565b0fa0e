namespace VenusCore.Gears
{
    /// <summary>
    /// 時刻 X と値 Y の組
    /// </summary>
    public class DataPoint<TX, TY>
    {
        public DataPoint(TX x, TY y)
        {
            this.X = x;
            this.Y = y;
        }

        public TX X { get; private set; }
        public TY Y { get; private set; }
    }
}
