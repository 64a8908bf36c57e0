/*
 * Values equal Android Gravity constants; CENTER 17 is CENTER_VERTICAL 16 plus CENTER_HORIZONTAL
 * 1.
 */
using UnityEngine;
namespace VELMENEX.DevKit.Game.AD
{
	//枚举对应设备的gravity
	public enum Place
	{
			LEFT=3,
			RIGHT=5,
			CENTER=17,
			TOP=48,
			BOTTOM=80,
	}

}
