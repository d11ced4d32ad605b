using UnityEngine;
using System;
using System.Security.Cryptography;

/// <summary>
/// Aspect ratio.
/// </summary>
public static class AspectRatio {
	/// <summary>
	/// Gets the aspect ratio.
	/// </summary>
	/// <returns>The aspect ratio.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public static Vector2 GetAspectRatio(int x, int y) {
		// Tries multipliers 1, 2, 3, … until ratio*mul rounds to a whole number at two decimals.
		// 1920x1080: ratio 1.777…, mul 9 gives 16.0, so 16:9.
		float ratio = ((float)x / (float)y);
		int mul = 0;
		
		// Has no upper bound on mul; a zero height gives a ratio that never meets the test, so its
		// size is returned as it is (x:0).
		if (y == 0) {
			return new Vector2(x, y);
		}
		while (true) {
			mul++;
			if (Math.Round((ratio*mul), 2) == Mathf.RoundToInt(ratio*mul)) {
				break;
			}
		}
		
		// x is rounded to two decimals, y is the multiplier.
		return new Vector2((float)Math.Round((ratio*mul), 2), mul);
	}


	/// <summary>
	/// Gets the aspect ratio.
	/// </summary>
	/// <returns>The aspect ratio.</returns>
	/// <param name="xy">The xy value in Vector2 format.</param>
	public static Vector2 GetAspectRatio (Vector2 xy) {
		// Same search, for a Vector2 size.
		float ratio = (xy.x / xy.y);
		int mul = 0;

		if (xy.y == 0) {
			return xy;
		}
		while (true) {
			mul++;
			if (Math.Round((ratio*mul), 2) == Mathf.RoundToInt(ratio*mul)) {
				break;
			}
		}

		return new Vector2((float)Math.Round((ratio*mul), 2), mul);
	}

	/// <summary>
	/// Gets the aspect ratio.
	/// </summary>
	/// <returns>The aspect ratio.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="debug">If debugging mode is on.</param>
	public static Vector2 GetAspectRatio(int x, int y, bool debug) {
		// Same search, with an optional log line.
		float ratio = ((float)x / (float)y);
		int mul = 0;
		
		if (y == 0) {
			return new Vector2(x, y);
		}
		while (true) {
			mul++;
			if (Math.Round((ratio*mul), 2) == Mathf.RoundToInt(ratio*mul)) {
				break;
			}
		}
		
		if (debug) {
			Debug.Log("Aspect ratio is " + ratio*mul + ":" + mul + " (Resolution: " + x + "x" + y + ")");	
		}
		
		return new Vector2((float)Math.Round((ratio*mul), 2), mul);
	}

	/// <summary>
	/// Gets the aspect ratio.
	/// </summary>
	/// <returns>The aspect ratio.</returns>
	/// <param name="xy">The xy coordinate in Vcector2 format.</param>
	/// <param name="debug">If debugging mode is on.</param>
	public static Vector2 GetAspectRatio (Vector2 xy, bool debug) {
		// Same search for a Vector2 size, with an optional log line.
		float ratio = (xy.x / xy.y);
		int mul = 0;

		if (xy.y == 0) {
			return xy;
		}
		while (true) {
			mul++;
			if (Math.Round((ratio*mul), 2) == Mathf.RoundToInt(ratio*mul)) {
				break;
			}
		}

		if (debug) {
			Debug.Log("Aspect ratio is " + ratio*mul + ":" + mul + " (Resolution: " + xy.x + "x" + xy.y + ")");	
		}

		return new Vector2((float)Math.Round((ratio*mul), 2), mul);
	}
}
