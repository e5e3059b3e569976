using UnityEngine;

public class SwipeDetectHorizontal : MonoBehaviour
{
	private TKSwipeRecognizer swipeRecognizer;
	public static SwipeDetectHorizontal Instance;
    /// <summary>
    /// Reports the direction of the last completed swipe.
    /// </summary>
    public TKSwipeDirection SwipeDirection
    {
        get 
        {
           return swipeRecognizer.completedSwipeDirection;
        }
    }

	void Awake()
	{

		Instance = this;
		swipeRecognizer = new TKSwipeRecognizer(TKSwipeDirection.Horizontal);
		// Registered once per Awake and removed in OnDestroy. Instance points at the last one created.
		TouchKit.addGestureRecognizer(swipeRecognizer);



	}

	void OnDestroy()
	{
		TouchKit.removeGestureRecognizer(swipeRecognizer);
	}

}
