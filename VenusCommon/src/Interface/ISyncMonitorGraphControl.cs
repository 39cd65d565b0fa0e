namespace VenusCommon.Interface
{
	/// <summary>
	/// モニタグラフの同期インターフェイス
	/// </summary>
	public interface ISyncMonitorGraphControl : ISyncGraphControl
	{
	}
}
