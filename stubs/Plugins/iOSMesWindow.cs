// Stand-in for the native iOS message window plug-in: this is the Android build, where that
// window does not exist. Nothing opens it, so CheckMessageEnd always answers "ended" (1);
// the other calls close whatever the window would hold.
public class iOSMesWindow
{
	static bool s_Open = false;		// iOS のウィンドウ表示中 (Android では開かない)

	public static void Initialize()
	{
		s_Open = false;
	}

	public static void MesRelease()
	{
		s_Open = false;
	}

	public static void MessageClr()
	{
		s_Open = false;
	}

	public static void EndWaitMessage()
	{
		s_Open = false;
	}

	// メッセージ終了なら 1
	public static int CheckMessageEnd()
	{
		return s_Open ? 0 : 1;
	}
}
