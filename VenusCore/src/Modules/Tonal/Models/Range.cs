namespace VenusCore.Gears.Modules.Tonal.Models
{
    /// <summary>範囲（From から To まで）</summary>
    public class Range<T> : IRange<T>
    {
        public T From { get; set; }
        public T To { get; set; }
    }
}
