// Stand-in for the Melletia banner ad SDK's rotation settings (MelletiaAdConf): the ad types
// and one entry of the rotation; MelletiaAd holds a local list instead of the server's.
public class MelletiaAdConf
{
	public enum eAdType
	{
		iad,
		admob,
		propead,	// Melletia 自社広告
	}

	public class AdType
	{
		public eAdType ad_type;
		public float time_sec;		// 表示時間(秒)

		public AdType( eAdType ad_type, float time_sec )
		{
			this.ad_type = ad_type;
			this.time_sec = time_sec;
		}
	}
}
