namespace VenusDialogController
{
    /// <summary>
    /// Key strings for the tree's root nodes.
    /// </summary>
    public class TreeKey
    {
        /// <summary>
        /// Treeのルート:ﾏｲｺﾝﾋﾟｭｰﾀ
        /// </summary>
        public const string MyComputer = "MyComputer";

        /// <summary>
        /// Treeのルート:ﾃﾞｽｸﾄｯﾌﾟ
        /// </summary>
        public const string Desktop = "Desktop";
    }
}
