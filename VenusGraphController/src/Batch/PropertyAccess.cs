/*
 * Reads and writes a public property by name through reflection on the target's runtime type; an
 * unknown name makes GetProperty return null, so the call ends in a NullReferenceException.
 */
namespace VenusGraphController.UserControllers.Batch
{
    /// <summary>
    /// 一括設定で、変更されたプロパティを名前で読み書きする
    /// </summary>
    internal static class PropertyAccess
    {
        public static object GetProp(this object target, string name)
        {
            return target.GetType().GetProperty(name).GetValue(target, null);
        }

        public static void SetProp(this object target, string name, object value)
        {
            target.GetType().GetProperty(name).SetValue(target, value, null);
        }
    }
}
