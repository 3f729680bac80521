/*
 * Shows an Android short-length Toast through JNI. The message and application context are stored
 * in static fields because the runnable posted to the activity's UI thread takes no arguments.
 */
using UnityEngine;

public class ToastMessage
{
	static string toastString;
    static AndroidJavaObject currentActivity;
    static AndroidJavaClass UnityPlayer;
    static AndroidJavaObject context;
 
    public static void ShowToast(string message)
    {
    	UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    	currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    	context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        toastString = message;
        // Toast is created and shown on the Android UI thread, not on Unity's thread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToastUiThread));
    }
 
    private static void showToastUiThread()
    {
        AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toastObject = toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, toast.GetStatic<int>("LENGTH_SHORT"));
        toastObject.Call("show");
    }
}
