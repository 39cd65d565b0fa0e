/*
 * Builds a marker store from a connection string: it creates a MarkerContext on the string, loads
 * it, and wraps it in a MarkerStore.
 */
namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    public class MarkerStoreFactory : IMarkerStoreFactory<string>
    {
        /// <summary>
        /// IMarkerStoreの作成
        /// </summary>
        /// <param name="connectionObject"></param>
        /// <returns></returns>
        public MarkerDB.IMarkerStore Make(string connectionObject)
        {
            MarkerDB.MarkerContext context = new MarkerDB.MarkerContext(connectionObject);

            // Loading happens before the store is created, so the store receives a loaded context.
            context.Load();

            return new MarkerDB.MarkerStore(context);
        }
    }
}
