// Stand-in for the TouchKit gesture library (TouchKit, TKSwipeRecognizer, TKSwipeDirection): a small
// working swipe detector. It watches the first touch each frame and, when the touch ends after a
// mostly horizontal move past a minimum distance, reports Left or Right.
using System;
using System.Collections.Generic;
using UnityEngine;

[Flags]
public enum TKSwipeDirection
{
	Left = 1 << 0,
	Right = 1 << 1,
	Horizontal = Left | Right
}

public class TKSwipeRecognizer
{
	const float minimumDistance = 50f;
	readonly TKSwipeDirection swipesToDetect;
	Vector2 start;
	public TKSwipeDirection completedSwipeDirection;

	public TKSwipeRecognizer(TKSwipeDirection swipesToDetect)
	{
		this.swipesToDetect = swipesToDetect;
	}

	internal void Track(Touch touch)
	{
		if (touch.phase == TouchPhase.Began)
		{
			start = touch.position;
		}
		else if (touch.phase == TouchPhase.Ended)
		{
			float dx = touch.position.x - start.x;
			float dy = touch.position.y - start.y;
			if (Math.Abs(dx) < minimumDistance || Math.Abs(dx) < 2f * Math.Abs(dy)) return;
			TKSwipeDirection direction = dx < 0 ? TKSwipeDirection.Left : TKSwipeDirection.Right;
			if ((swipesToDetect & direction) != 0) completedSwipeDirection = direction;
		}
	}
}

public class TouchKit : MonoBehaviour
{
	static TouchKit instance;
	readonly List<TKSwipeRecognizer> recognizers = new List<TKSwipeRecognizer>();

	public static void addGestureRecognizer(TKSwipeRecognizer recognizer)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("TouchKit");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<TouchKit>();
		}
		instance.recognizers.Add(recognizer);
	}

	public static void removeGestureRecognizer(TKSwipeRecognizer recognizer)
	{
		if (instance != null) instance.recognizers.Remove(recognizer);
	}

	void Update()
	{
		if (Input.touchCount == 0) return;
		Touch touch = Input.GetTouch(0);
		foreach (TKSwipeRecognizer r in recognizers) r.Track(touch);
	}
}
