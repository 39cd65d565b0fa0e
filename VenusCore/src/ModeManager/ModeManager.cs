/*
 * Keeps one shared ModeManager per process that holds the current operation mode. The mode starts
 * as AS70Mode, and SetMode replaces it with a new mode object chosen by AS70ModeType.
 */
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

        /// <summary>
        /// Created once when the type initializes, so New always hands back this same object.
        /// </summary>
        private static readonly ModeManager instance = new ModeManager();

        /// <summary>プロセスで一つのモードマネージャを返す。</summary>
        public static ModeManager New()
        {
            return instance;
        }

        /// <summary>現在の動作モード（既定は通常モード）</summary>
        public IAS70Mode CurrentMode { get; private set; } = new AS70Mode();

        /// <summary>HASP キーから決まったモードに切り替える。</summary>
        public void SetMode(AS70ModeType type)
        {
            // Each call makes a fresh mode object, so a reference read from CurrentMode earlier
            // still points to the old mode.
            switch (type)
            {
                case AS70ModeType.TA1: CurrentMode = new TA1Mode(); break;
                case AS70ModeType.GVOnly: CurrentMode = new GVOnlyMode(); break;
                case AS70ModeType.AS70GV: CurrentMode = new AS70GVMode(); break;
                // Any unmatched value, including an undefined enum number, falls back to AS70Mode.
                default: CurrentMode = new AS70Mode(); break;
            }
        }
    }
}
