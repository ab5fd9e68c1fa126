/*
 * Bridges to a Java cross-promotion class through Unity's Android JNI wrappers. Each call looks up
 * the current activity and, for calls that touch the UI, posts the work to the Android UI thread
 * with runOnUiThread. On other platforms the calls return without doing anything.
 * InitZYCrossPromotion sets the Java context and requests the pop-up and exit windows that the
 * other calls show.
 */
using UnityEngine;

public class ZyManager : MonoBehaviour {

	private static string ZYCPClassName = "com.jcyggame.crosspromotion.ZYCrossPromotion";

	/// <summary>
	/// Limits ShowPopWindow to one call per run; it is set even off Android, where nothing is
	/// shown.
	/// </summary>
	private static bool isWindowPoped = false;


	/// <summary>
	/// 初始化服务
	/// </summary>
	public static void InitZYCrossPromotion()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;
		AndroidJavaClass playerClass = new
			AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass logEx = new AndroidJavaClass("com.jcyggame.crosspromotion.LogEx");
		
		// The lambda captures the activity and Java classes made on the calling thread and uses
		// them later on the UI thread.
		activity.Call("runOnUiThread", new AndroidJavaRunnable( () => {
			logEx.CallStatic("setDebug",false);
			AndroidJavaClass cp = new AndroidJavaClass("com.jcyggame.crosspromotion.ZYCrossPromotion");
			cp.CallStatic("setCurrentContext", activity);
			cp.CallStatic("init");
			cp.CallStatic("requestExitCP");
			cp.CallStatic("requestNewPopWindow");

		}));
	}


	/// <summary>
	/// 显示弹出式广告
	/// </summary>
	public static void ShowPopWindow()
	{
		if(!isWindowPoped)
		{
			CallStaticAndroid(ZYCPClassName,"showPopWindow");
			isWindowPoped = true;
		}
	}


	/// <summary>
	/// 请求退出推荐
	/// </summary>
	public static void RequestExitCP()
	{
		CallStaticAndroid(ZYCPClassName, "requestExitCP");
	}


	/// <summary>
	/// 退出推荐或者退出应用
	/// </summary>
	public static void CallAppExit()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		AndroidJavaClass playerClass = new
			AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaClass cp = new AndroidJavaClass("com.jcyggame.crosspromotion.ZYCrossPromotion");

		activity.Call("runOnUiThread", new AndroidJavaRunnable( () => {
			// When the Java side's onBackPressed returns false, the exit promotion window is
			// shown.
			if (!cp.CallStatic<bool>("onBackPressed"))
				cp.CallStatic("showExitCP");
			
		})); 
	}

	/// <summary>
	/// 调用AndroidStatic方法
	/// </summary>
	/// <param name="className"></param>
	/// <param name="methodName"></param>
	/// <param name="args"></param>
	private static void CallStaticAndroid(string className, string methodName,object[] args = null)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass playerClass = new
				AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass javaClass = new AndroidJavaClass(className);

			activity.Call("runOnUiThread", new AndroidJavaRunnable( () => {
				// With no args the zero-argument form is called, so a null array never reaches the
				// Java method lookup.
				if(args != null)
				{
					javaClass.CallStatic(methodName,args);
				}
				else
				{
					javaClass.CallStatic(methodName);
				}
			}));
		}
	}


	/// <summary>
	/// 调用AndroidStatic的方法，带返回值
	/// </summary>
	/// <param name="className">Class name.</param>
	/// <param name="methodName">Method name.</param>
	/// <param name="args">Arguments.</param>
	/// <typeparam name="T">The 1st type(返回值类型必须先指定，不可用object,如果为参数类型不限制).</typeparam>
	/// <returns>The static android.</returns>
	private static T CallStaticAndroid<T>(string className, string methodName,object[] args = null)
	{
		// Off Android this returns default(T), such as null, 0 or false; unlike the other
		// overload, the call runs on the calling thread, since its result is needed before
		// returning.
		T t = default(T);

		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass playerClass = new
				AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass javaClass = new AndroidJavaClass(className);

			if(args != null)
			{
				 t = javaClass.CallStatic<T>(methodName,args);
			}
			else
			{
				 t = javaClass.CallStatic<T>(methodName);
			}
		}
		return t;
	}



}
