/*
 * Tells which Platform the game runs on, from Application.platform and, for the iOS devices, from
 * the screen's size.
 */
using UnityEngine;


public static class Platforms
{
	public static Platform platform
	{
		get
		{
			switch( Application.platform )
			{
				case RuntimePlatform.IPhonePlayer:
					return iOSPlatform( Mathf.Max( Screen.width, Screen.height ) );
				case RuntimePlatform.Android:
					return Platform.Android;
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
					return Platform.WebPlayer;
				case RuntimePlatform.FlashPlayer:
					return Platform.FlashPlayer;
				case RuntimePlatform.NaCl:
					return Platform.NaCl;
				default:
					return Platform.Standalone;
			}
		}
	}


	// By the longer side: 480 iPhone, 960 iPhoneRetina, 1136 iPhone5, 1024 iPad, 2048 iPadRetina.
	static Platform iOSPlatform( int longSide )
	{
		switch( longSide )
		{
			case 960:
				return Platform.iPhoneRetina;
			case 1136:
				return Platform.iPhone5;
			case 1024:
				return Platform.iPad;
			case 2048:
				return Platform.iPadRetina;
			default:
				return Platform.iPhone;
		}
	}
}
