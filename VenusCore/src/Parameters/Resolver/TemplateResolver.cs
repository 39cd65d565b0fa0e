namespace VenusCore.Gears.Parameters.Resolver
{
	/// <summary>
	/// テンプレートリゾルバ
	/// </summary>
	public abstract class TemplateResolver : IResolver<ITemplate, string>
	{
		/// <summary>
		/// この解決器がバージョンに対して使用できるのかどうかを返す
		/// </summary>
		/// <param name="version">前機種のバージョン</param>
		/// <returns></returns>
        public abstract bool IsRole(string version);

		/// <summary>
		/// バージョンに合わせて内容を置き換える
		/// </summary>
		/// <param name="obj"></param>
        public abstract void Resolve(ITemplate obj);
	}

	/// <summary>
	/// AS-70用のテンプレートリゾルバ
	/// </summary>
	public class V1_4TemplateResolver : TemplateResolver
	{
		/// <summary>
		/// この解決器がバージョン情報に対して使用できるのかどうかを返す
		/// </summary>
		/// <param name="version">DA-20のバージョン</param>
		/// <returns></returns>
		public override bool IsRole(string version)
		{
			// Used only for templates with a null or empty version string.
			return string.IsNullOrEmpty(version);
		}

		/// <summary>
		/// バージョンに合わせて内容を置き換える
		/// </summary>
		/// <param name="self"></param>
		public override void Resolve(ITemplate self)
		{
			// The version is cleared, so IsRole still accepts the template after it has been
			// resolved.
			self.Version = "";

			if (self.Analysis.TimeAnalysisType == TimeAnalysisType.Level &&
				self.Axis.TimeAxisYScale == AxisScale.Manual)
			{
				// Makes a manual level axis symmetric around zero, for example a maximum of 20
				// gives a minimum of -20. The previous minimum is lost.
				self.Axis.TimeAxisYMin = -self.Axis.TimeAxisYMax;
			}
		}
	}
}
