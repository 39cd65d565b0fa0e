/*
 * Two immutable generic pairs, used in place of tuples with named fields. di holds a control and a
 * state, and dl holds a flag and an info value. Each field is readonly and is set only by the
 * constructor.
 */
namespace Venus.Views
{
    /// <summary>
    /// コントロールと保存済み設定の状態の組 (SettingDialog の文字色判定)
    /// </summary>
    internal class di<TControl, TState>
    {
        public readonly TControl radio;
        public readonly TState state;

        public di(TControl radio, TState state)
        {
            this.radio = radio;
            this.state = state;
        }
    }

    /// <summary>
    /// 差分グラフかどうかとグラフ情報の組 (OverwriteGraphDialog の POA 判定)
    /// </summary>
    internal class dl<TFlag, TInfo>
    {
        public readonly TFlag isDiff;
        public readonly TInfo gi;

        public dl(TFlag isDiff, TInfo gi)
        {
            this.isDiff = isDiff;
            this.gi = gi;
        }
    }
}
