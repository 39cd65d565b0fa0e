
/*
 * Runs backward-compatibility conversion on a template read from XML, using the version string
 * taken from the file and a director built with one V1_4TemplateResolver.
 */
namespace VenusCore.Gears.Parameters.Resolver
{
	/// <summary>
	/// ParameterTemplate向けのVerResolverの起動器
	/// </summary>
	class CompatibilityResolver
	{

        /// <summary>
		/// xmlの読み込みの下位互換性のためのバージョン情報の変換処理起動
		/// </summary>
		/// <param name="self">変換対象</param>
		/// <param name="version">ファイルから読み込んだバージョン</param>
		public static void ResolveLoadXML(ITemplate self, string version)
        {
            new CompatibilityResolveDirector<ITemplate, string>
            (
                new V1_4TemplateResolver()
            ).Resolve(self, version);
		}
	}
}
