/*
 * Enumerates ad kinds, display styles and link target kinds for mini ads.
 */
using UnityEngine;

namespace BelviNia.TJAndroid.TJMiniAd
{
	public enum ADTYPE
	{
			icon,
			insert
	}

	public enum SHOWSTYLE
	{
			icon,
			floating
	}

	public enum URLTYPE
	{
			app,
			h5,
			scheme
	}
}
