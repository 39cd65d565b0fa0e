namespace VenusCore.Gears.Parameters
{
    /// <summary>
    /// マーカー種別
    /// </summary>
    public enum MarkerType
    {
        /// <summary>
        /// ユーザーマーカー1
        /// </summary>
        UserMarker01 = 1,

        /// <summary>
        /// ユーザーマーカー2
        /// </summary>
        UserMarker02,

        /// <summary>
        /// ユーザーマーカー3
        /// </summary>
        UserMarker03,

        /// <summary>
        /// ユーザーマーカー4
        /// </summary>
        UserMarker04,

        /// <summary>
        /// ユーザーマーカー5
        /// </summary>
        UserMarker05,

        /// <summary>
        /// ユーザーマーカー6
        /// </summary>
        UserMarker06,

        /// <summary>
        /// ユーザーマーカー7
        /// </summary>
        UserMarker07,

        /// <summary>
        /// ユーザーマーカー8
        /// </summary>
        UserMarker08,

        /// <summary>
        /// ユーザーマーカー9
        /// </summary>
        UserMarker09,

        /// <summary>
        /// ユーザーマーカー10
        /// </summary>
        UserMarker10,

        /// <summary>
        /// オーバーランマーカー
        /// </summary>
        OverMarker,

        /// <summary>
        /// アンダーランマーカー
        /// </summary>
        UnderMarker,

        /// <summary>
        /// 記録データマーカー1
        /// </summary>
        StoreDataMarker1,

        /// <summary>
        /// 記録データマーカー2
        /// </summary>
        StoreDataMarker2,

        /// <summary>
        /// 記録データマーカー3
        /// </summary>
        StoreDataMarker3,

        /// <summary>
        /// 記録データマーカー4
        /// </summary>
        StoreDataMarker4,

        /// <summary>
        /// ボイスメモマーカー
        /// </summary>
        VoiceMemo,
    }
}
