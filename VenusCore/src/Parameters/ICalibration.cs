namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Conversion values from raw sample counts to physical values for one channel; VoltPerBit,
    /// WaveMin and DynamicRange have only getters, so they are meant to be derived from the
    /// settable values such as Bit.
    /// </summary>
    public interface ICalibration
    {
        /// <summary>
        /// １[bit]辺りの物理値換算
        /// </summary>
        double ValuePerBit { get; set; }

        /// <summary>
        /// 1[Volt]辺りの物理値換算
        /// </summary>
        double ValuePerVolt { get; set; }

        /// <summary>
        /// 1[Volt]辺りのbitカウント
        /// </summary>
        double VoltPerBit { get; }

        /// <summary>
        /// センサー出力に加算する電圧
        /// </summary>
        double OffsetVolt { get; set; }
        
        /// <summary>
        /// オフセットする物理値
        /// </summary>
        double OffsetValue { get; set; }

        /// <summary>
        /// 物理値の単位
        /// </summary>
        string Unit { get; set; }

        /// <summary>
        /// デジベルの基準値
        /// </summary>
        double DBRef { get; set; }
        
        /// <summary>
        /// ビット数
        /// </summary>
        int Bit { get; set; }

        /// <summary>
        /// 波形系データ量の最小値
        /// </summary>
        double WaveMin { get; }
        
        /// <summary>
        /// Fft分析値系データ量の最大値
        /// </summary>
        double DynamicRange { get; }

        /// <summary>
        /// いずれかの値がモデル生成されているならtrue
        /// </summary>
        bool isNotEmpty { get; set; }

        /// <summary>
        /// すべてがモデル生成されていないならtrue
        /// </summary>
        bool IsEmpty { get; }
    }
}
