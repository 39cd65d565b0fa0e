namespace VenusCore.Gears.ModeManager
{
    /// <summary>
    /// Holds the value names used under the product's registry key.
    /// </summary>
    public class ModeManager
    {
        /// <summary>動作モード</summary>
        public const string MODE_KEY            = "OPERATION_MODE";
        /// <summary>バージョン</summary>
        public const string VERSION_KEY         = "VERSION";
    }
}
