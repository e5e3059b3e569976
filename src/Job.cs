/*
 * Tiles a pattern's RGB over every dress pixel whose alpha is non-zero, keeping alpha. Both arrays
 * are flat and run row by row.
 */
using UnityEngine;

public class Job : ThreadedJob
{
	#region Public Members
	public Color[] DressColor;
	public Color[] PatternColor;
	public int texWidth;
	public int texHeight;
	public int patternWidth;
	public int patternHeight;
	#endregion

	#region ThreadedMethods
	protected override void ThreadFunction()
	{
		Debug.Log("starting new work");
		for (int i = 0; i < DressColor.Length; i++)
		{
			// With texWidth 4, patternWidth 2 and patternHeight 2, pixel 5 gives y = 1 and x = 1 +
			// 2 = 3.
			int y = ((i / texWidth) % patternHeight);
			int x = ((i % patternWidth)) + (y * patternWidth);
			if (DressColor[i].a != 0)
			{
				DressColor[i].r = PatternColor[x].r;
				DressColor[i].g = PatternColor[x].g;
				DressColor[i].b = PatternColor[x].b;
			}
		}
	}

	protected override void OnFinished()
	{
	}

	#endregion
}
