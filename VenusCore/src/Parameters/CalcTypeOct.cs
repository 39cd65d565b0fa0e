namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// オクターブ解析時の算出タイプ
    /// </summary>
    public enum CalcTypeOct
    {
        /// <summary>
        /// The default numbering follows this order, so insert new members only at the end.
        /// </summary>
        Lp, 
        Leq, 
        LE, 
        Lmax, 
        Lmin,
        /// <summary>
        /// レベル統計
        /// </summary>
        LN1,
        /// <summary>
        /// レベル統計
        /// </summary>
        LN2, 
        /// <summary>
        /// レベル統計
        /// </summary>
        LN3, 
        /// <summary>
        /// レベル統計
        /// </summary>
        LN4,
        /// <summary>
        /// レベル統計
        /// </summary>
        LN5
    }
}
