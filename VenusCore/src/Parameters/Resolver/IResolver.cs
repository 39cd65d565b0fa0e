namespace VenusCore.Gears.Parameters.Resolver
{
    /// <summary>
    /// Each resolver claims the versions it handles through IsRole, and Resolve should only run on
    /// objects whose version it has claimed.
    /// </summary>
    public interface IResolver<T, T2>
    {
        /// <summary>
        /// 認識したverNo時にそのIResolverを制御するか
        /// </summary>
        /// <returns></returns>
        bool IsRole(T2 version);

        /// <summary>
        /// verNoに沿って、データオブジェクトに対して、数値操作、メタデータ改変のいずれかを行う
        /// </summary>
        /// <param name="obj">操作対象</param>
        void Resolve(T obj);
    }
}
