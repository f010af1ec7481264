/*
 * Declares static entry points into a native library named jni, each bound by its given
 * entry-point name and returning an int; only GetEnv takes an argument, an int version.
 */
using System.Runtime.InteropServices;

public class JavaVM
{
	[DllImport ("jni", EntryPoint="DestroyJavaVM")]
    public static extern int DestroyJavaVM ();

    [DllImport ("jni", EntryPoint="AttachCurrentThread")]
    public static extern int AttachCurrentThread ();

    [DllImport ("jni", EntryPoint="DetachCurrentThread")]
    public static extern int DetachCurrentThread ();

    [DllImport ("jni", EntryPoint="GetEnv")]
    public static extern int GetEnv (int version);

    [DllImport ("jni", EntryPoint="AttachCurrentThreadAsDaemon")]
    public static extern int AttachCurrentThreadAsDaemon ();
}
