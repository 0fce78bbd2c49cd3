/*
 * Bridges managed code to native platform code: the extern declarations bind to functions linked
 * into the iOS player under "__Internal", while the wrapper methods call static Java methods on an
 * Android helper class through JNI, usually passing the current Unity activity. On Android,
 * initUIBinding must run before any wrapper that uses utilClass or _activity, since it is the only
 * place they are set and they stay null until then. The loading dialog calls share one counter, so
 * nested show and hide requests stay balanced.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class UIBinding
{
	/// <summary>
	/// Both entries return an int and pass back a native pointer through the out parameter; the
	/// managed GetGreeThumnail below does not call this extern and goes to Java instead.
	/// </summary>
	[DllImportAttribute("__Internal",EntryPoint="_MyFunction")]
	public static extern int _MyFunction(string str,out System.IntPtr p);
	[DllImportAttribute("__Internal",EntryPoint="_GetGreeThumnail")]
	public static extern int _GetGreeThumnail(string url,out System.IntPtr p);
	
	
	[DllImportAttribute("__Internal",EntryPoint="_StartWebViewPos")]
	public static extern void _StartWebViewPos(string url,int wid,int hei,int pos);
	
	[DllImportAttribute("__Internal",EntryPoint="_StartLoading")]
	public static extern void _StartLoading();
	[DllImportAttribute("__Internal",EntryPoint="_StopLoading")]
	public static extern void _StopLoading();
	
	

	[DllImportAttribute("__Internal",EntryPoint="_getLocaleCode")]
	public static extern string _getLocaleCode();
	
	[DllImportAttribute("__Internal",EntryPoint="_iosDoNotBackup")]
	public static extern void _iosDoNotBackup(string folderName);

	[DllImportAttribute("__Internal",EntryPoint="_GetNotificationRunOptionApplicationKey")]
	public static extern string _GetNotificationRunOptionApplicationKey();
	[DllImportAttribute("__Internal",EntryPoint="_GetNotificationRunOptionURLKey")]
	public static extern string _GetNotificationRunOptionURLKey();

	[DllImportAttribute("__Internal",EntryPoint="_GetDeviceName")]
	public static extern int _GetDeviceName();

	[DllImportAttribute("__Internal",EntryPoint="_getDeviceID")]
	public static extern string _getDeviceID();

	[DllImportAttribute("__Internal",EntryPoint="_getPhoneNumber")]
	public static extern string _getPhoneNumber();

	/// <summary>
	/// Set only by initUIBinding on Android and null on every other platform.
	/// </summary>
	static AndroidJavaObject _activity;
	static AndroidJavaClass utilClass;

	static char divCode = (char)11;
	/// <summary>
	/// Reads the running activity from UnityPlayer's static currentActivity field and loads the
	/// helper class once; the other platforms skip this entirely.
	/// </summary>
	public static void initUIBinding()
	{

		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			_activity =   jc.GetStatic<AndroidJavaObject>("currentActivity");
			utilClass = new AndroidJavaClass("kr.co.solvilor.util.AndroidUtil");
		}
		
	}
	
	public static byte[] StringToImage(string str)
	{
		
		return utilClass.CallStatic<byte[]>("string2image", _activity, str);
	}
	/// <summary>
	/// Only Android fetches image bytes from the URL; every other platform gets null.
	/// </summary>
	public static byte[] GetGreeThumnail(string str)
	{
		
		if(Application.platform == RuntimePlatform.Android)
			return utilClass.CallStatic<byte[]>("url2image", str);
		
		return null;
	}
	
	
	/// <summary>
	/// scrollPos is not forwarded to Java, and this overload has no platform check, so it only
	/// works once initUIBinding has run on Android.
	/// </summary>
	public static void StartWebView(string url, int wid, int hei,int scrollPos)
	{
		utilClass.CallStatic("showWebView", _activity, url, wid, hei) ;
		
	}

	/// <summary>
	/// Counts nested StartLoading calls. The dialog is shown when the count goes from 0 to 1 and
	/// hidden when it falls back to 0.
	/// </summary>
	public static int m_nLoadingCnt = 0;
	public static void StartWebView(string url, int wid, int hei)
	{
		if( GLS.Inst.IsIPhone( ) )
		{
			_StartWebViewPos(url,wid,hei,0);
		}
		else if( GLS.Inst.IsAndroid() )
		{
			utilClass.CallStatic("showWebView", _activity, url, wid, hei) ;
			
		}
		else
		{
			// On other platforms, such as the web player, JavaScript is evaluated to open the URL
			// in a new browser window.
			Application.ExternalEval( "window.open('" + url + "')" );
		}
	}

	/// <summary>
	/// Example: two StartLoading calls followed by one StopLoading leave the count at 1 with the
	/// dialog still shown; a second StopLoading hides it.
	/// </summary>
	public static void StartLoading()
	{
		if( m_nLoadingCnt == 0 )
		{
			utilClass.CallStatic("ShowDialog", _activity, string.Empty, "Loading") ;
		}
		
		m_nLoadingCnt++;		
	}

	public static void StopLoading()
	{
		// The count is decremented first and then clamped, so an extra StopLoading at 0 drops it
		// to -1, resets it to 0 and still sends HideDialog.
		if( (--m_nLoadingCnt) <= 0 )
		{
			m_nLoadingCnt = 0;
			
			utilClass.CallStatic("HideDialog", _activity) ;
		}
	}

	/// <summary>
	/// Counts the same way as StopLoading, but the dialog is hidden only when bFinishConnect is
	/// true; with false the count reaches 0 while the dialog stays up.
	/// </summary>
	public static void StopNetConnectLoading( bool bFinishConnect )
	{
		if( (--m_nLoadingCnt) <= 0 )
		{
			m_nLoadingCnt = 0;
			if( bFinishConnect )
			{
				utilClass.CallStatic("HideDialog", _activity) ;
			}
		}
	}

	public static string getLocaleCode()
	{
		
		// The Java method name here is "getLocalCode", and there is no platform check.
		return utilClass.CallStatic<string>("getLocalCode", _activity);
		
	}
	
	public static void iosDoNotBackup(string folderName)
	{
		_iosDoNotBackup(folderName);
	}

	public static string GetNotificationRunOptionApplicationKey()
	{
		return _GetNotificationRunOptionApplicationKey();
	}
	
	public static string GetNotificationRunOptionURLKey( )
	{
		return _GetNotificationRunOptionURLKey();
	}

	public static void onAppQuitDialog(string msg)
	{
	 
		utilClass.CallStatic("onAppQuitDialog", _activity, msg) ;
	}
	
	public static bool GetDeviceIphone6()
	{
		// Returns false on every platform.
		return false;
	}

	public static string getDeviceID()
	{
		return utilClass.CallStatic<string>("getDeviceID", _activity);
	}

	public static string getPhoneNumber()
	{
		if( Application.platform == RuntimePlatform.Android )
		{
			return utilClass.CallStatic<string>("getPhoneNumber", _activity);
		}

		// Non-Android platforms get a fixed string of eleven zeros.
		return "00000000000";
	}
}
