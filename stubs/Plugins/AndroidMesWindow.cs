// Stand-in for the native Android message dialog plug-in: SetMessage logs the message and
// shows it (a label drawn by a hidden object kept across scene loads) until the next tap,
// which the window takes as a native dialog does, closes it; CheckMessageEnd is 1 while no
// message is open.
using UnityEngine;

public class AndroidMesWindow : MonoBehaviour
{
	static AndroidMesWindow s_Window = null;	// 表示用の隠しオブジェクト
	static string s_Text = null;
	static bool s_Open = false;
	static GUIStyle s_Style = new GUIStyle();

	public static void SetMessage( string title, string mes )
	{
		Debug.Log( "AndroidMesWindow: " + title + " / " + mes );
		s_Text = title + "\n\n" + mes;
		s_Open = true;
		Input.nativeWindowOpen = () => s_Open;
		if( s_Window != null ) return;
		GameObject go = new GameObject( "AndroidMesWindow" );
		DontDestroyOnLoad( go );
		s_Window = go.AddComponent<AndroidMesWindow>();
	}

	// メッセージ終了なら 1
	public static int CheckMessageEnd()
	{
		return s_Open ? 0 : 1;
	}

	void Update()
	{
		if( s_Open && Input.TakeNativeTap() ) s_Open = false;
	}

	void OnGUI()
	{
		if( !s_Open ) return;
		GUI.depth = -2000;
		GUI.Label( new Rect( Screen.width * 0.1f, Screen.height * 0.3f, Screen.width * 0.8f, Screen.height * 0.4f ), s_Text, s_Style );
	}
}
