/*
 * Detects at Awake whether the app runs on the iPhone player and on an iPad-sized screen, and
 * computes static width and height scale factors that other code reads; until Awake runs, those
 * statics keep their initial values. ResolutionHalf tests a hardware code against a fixed set, and
 * Language maps the system language to 0 for Japanese and 1 otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class DeviceInfo : MonoBehaviour
{
	public static int iPad;
	public static float ResolutionWidth = 1;
	public static float ResolutionHeight = 1;
	public static int iPhoneApp = 1;

	public virtual bool ResolutionHalf(int hardtype)
	{
		bool ret = false;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Any other hardware code, or any platform other than the iPhone player, returns
			// false.
			if( hardtype == iOSHard.DEVICE_IPHONE4 ||
			    hardtype == iOSHard.DEVICE_IPHONE4S ||
			    hardtype == iOSHard.DEVICE_IPHONE5 ||
			    hardtype == iOSHard.DEVICE_IPHONE5S ||
			    hardtype == iOSHard.DEVICE_IPHONE_ANOTHER ||
			    hardtype == iOSHard.DEVICE_TOUCH4 ||
			    hardtype == iOSHard.DEVICE_TOUCH5 ||
			    hardtype == iOSHard.DEVICE_TOUCH_ANOTHER ||
			    hardtype == iOSHard.DEVICE_IPAD3 ||
			    hardtype == iOSHard.DEVICE_IPAD4 ||
			    hardtype == iOSHard.DEVICE_IPAD_ANOTHER	)	 ret = true;
		}
		
		return ret;
	}

	public virtual void Awake()
	{
		iPhoneApp = 0;
		iPad      = 0;
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			iPhoneApp = 1;
		}	
		
		if(iPhoneApp == 1)
		{
			// 766 rather than 768 leaves a small margin for iPad-sized screens.
			if(Screen.width >= 766 && Screen.height >=1024)	iPad = 1;
		}

		// Scale factors against a 320x480 base screen.
		ResolutionWidth = Screen.width / 320.0f;
		ResolutionHeight = Screen.height / 480.0f;

		float scale_diff = ResolutionWidth - ResolutionHeight;
		// This is the absolute difference; 640x1136 gives 2 and 2.37, a gap of 0.37, so both
		// become 2, while 768x1024 gives 2.4 and 2.13 and keeps both.
		if(scale_diff < 0) scale_diff = -scale_diff;
		// When the axis scales differ by more than 0.3, both use the smaller one to keep the
		// aspect ratio.
		if(scale_diff > 0.3f)
		{	
			if( ResolutionWidth < ResolutionHeight ) ResolutionHeight = ResolutionWidth;
			else										ResolutionWidth = ResolutionHeight;
		}

	}

	public virtual void Update()
	{
	}

	public static int Language()
	{
		int lang;
		if( Application.systemLanguage == SystemLanguage.Japanese ) 		lang = 0;
		else							lang = 1;
		return lang;
	}

	public virtual void Main(){}
}
