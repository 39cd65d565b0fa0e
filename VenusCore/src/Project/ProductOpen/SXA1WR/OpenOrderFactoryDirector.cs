/*
 * Keeps the builder passed to the constructor, and Build returns whatever that builder's Build
 * produces, without adding any steps of its own.
 */
namespace VenusCore.Gears.Project.ProductOpen.SXA1WR
{
    /// <summary>
    ///     構築順序のディレクター
    /// </summary>
    public class OpenOrderFactoryDirector : IOpenOrderFactoryDirector
    {
        private IOpenOrderFactoryBuilder builder;

        // 引数に構築方法のBuilder（組み立て器）を渡す
        public OpenOrderFactoryDirector(IOpenOrderFactoryBuilder builder)
        {
            this.builder = builder;
        }

        public IOpenOrderFactory<string> Build() { return this.builder.Build(); }
    }
}
