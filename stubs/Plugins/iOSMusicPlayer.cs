// Stand-in for the native iOS music player query: this is the Android build, where no
// device music player plays under the game, so IsMusicPlay answers 0.
public class iOSMusicPlayer
{
	// 端末の音楽プレイヤーが再生中なら 1
	public static int IsMusicPlay()
	{
		return 0;
	}
}
