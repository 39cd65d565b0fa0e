/*
 * Gives the program one shared ProgressCluster, created on the first read of Cluster and returned
 * on every later read.
 */
namespace VenusCore.Gears.Contexts
{
    using System.Diagnostics.Contracts;

    /// <summary>
    /// 待機中の状態を管理するクラスです
    /// </summary>
    public class WaitEventManager
    {
        private static ProgressCluster cluster;

        /// <summary>
        /// ProgressCluster を取得します
        /// </summary>
        public static ProgressCluster Cluster
        {
            get
            {
                if (cluster == null)
                {
                    cluster = new ProgressCluster();
                }

                return cluster;
            }
        }
    }
}
