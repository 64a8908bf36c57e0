/*
 * Two-valued connection outcome; SUCCESS is zero, so it is the default.
 */
using UnityEngine;

namespace BelviNia.TJIOS
{
	public enum ConnectResult
	{
			SUCCESS,
			FAIL
	}
}
