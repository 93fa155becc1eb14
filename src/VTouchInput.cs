/*
 * Declares aspect-ratio and platform enumerations; each aspect value joins its ratio's two
 * numbers, so 16:9 is 169.
 */
using UnityEngine;

public enum AspectRatio
{
	Aspect4by3 	= 43,
	Aspect3by2	= 32,
	Aspect16by9	= 169,
	Aspect16by10	= 1610
}

public enum Platform
{
	iPhone			= 1,
	WebPlayer		= 2,
	iPad			= 3,
	iPhoneRetina	= 4,
	Standalone		= 5,
	Android			= 6,
	FlashPlayer		= 7,
	NaCl			= 8,
	iPadRetina		= 9,
	iPhone5			= 10
}
