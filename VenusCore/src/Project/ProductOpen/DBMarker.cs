/*
 * Mutable marker records read from the marker database. VoiceMemoMarker adds the path of its memo
 * audio file and can be used wherever a DBMarker or IMarker is expected.
 */
using MarkerDB.Model;

namespace VenusCore.Gears.Project.ProductOpen
{
    /// <summary>
    /// マーカーDBから読み込んだマーカー（時刻は DateTime の Ticks）
    /// </summary>
    public class DBMarker : IMarker
    {
        public string Name { get; set; }
        public long StartTime { get; set; }
        public long EndTime { get; set; }
        public string Comment { get; set; }
        public ICategory Category { get; set; }
    }

    /// <summary>
    /// 音声メモのマーカー（メモの音声ファイルのパスを持つ）
    /// </summary>
    public class VoiceMemoMarker : DBMarker, IVoiceMemoMarker
    {
        public string VoiceMemoFilePath { get; set; }
    }
}
