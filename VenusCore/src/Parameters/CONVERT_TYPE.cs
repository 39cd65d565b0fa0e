namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// Keep the member order, because the default numbering follows it.
    /// </summary>
    public enum CONVERT_TYPE
    {
        /// <summary>
        /// 簡易プロット測定
        /// </summary>
        TYPE_SIMPLE,
        /// <summary>
        /// 詳細プロット測定
        /// </summary>
        TYPE_DETAIL,
        /// <summary>
        /// RTA測定
        /// </summary>
        TYPE_SIMPLE2
    }
}
