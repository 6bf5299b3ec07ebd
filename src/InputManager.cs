/*
 * Turns the first finger's touches into begin, move, end and swipe events, plus tap and double-tap
 * flags that callers poll. Swipes come from averaging movement deltas over three moved frames,
 * with a ten-frame window as a slower fallback. At most one directional swipe fires per touch
 * until the touch ends. On release, movement too small for a swipe counts as a tap during gameplay
 * when the finger was down less than 0.2 seconds. The accessor creates the single instance on
 * demand, and Awake destroys duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour
{
	#region Event Handling Structures
	public delegate void TouchBeginEventHandler (object caller, Touch t);
	public event TouchBeginEventHandler TouchBegin;

	public delegate void TouchMovedEventHandler (object caller, Touch t);
	public event TouchMovedEventHandler TouchMoved;

	public delegate void TouchEndedEventHandler (object caller, Touch t);
	public event TouchEndedEventHandler TouchEnded;

	public delegate void TouchSwipeEventHandler (object caller, Swipe s);
	public event TouchSwipeEventHandler TouchSwipe;

	//creates a "Send" method for OnTouch() events for any other classes looking to register for this class.
	public virtual void OnTouchBegin (Touch t)
	{
		if (TouchBegin != null)
			TouchBegin (this, t);
	}

	public virtual void OnTouchMoved (Touch t)
	{
		if (TouchMoved != null)
			TouchMoved (this, t);
	}

	public virtual void OnTouchEnded (Touch t)
	{
		if (TouchEnded != null)
			TouchEnded (this, t);
	}

	public virtual void OnTouchSwipe (Swipe s)
	{
		if (TouchSwipe != null)
			TouchSwipe (this, s);
	}
	#endregion

	#region Class Variables
	private const float DefaultXSwipeDelta = 15f;
	private const float DefaultYSwipeDelta = 19;
	const float DeadZone = 0;
	
	public Camera hudCamera;
	
	private float updateCount;
	private float slowUpdateCount = 10;
	private static InputManager _Instance;
	private float MinXSwipeDelta = DefaultXSwipeDelta;
	private float MinYSwipeDelta = DefaultYSwipeDelta;
	private const float TargetDPI = 400f;
	private float tapTimeout = 0.2f;
	
	private float timeSinceSwipe;
	
	private float fingerDownStart;
	private bool tapped = false;

	private Vector2 prevTouch;
	private Vector2 currentTouch;

	private Vector2 m_PositionTrack = new Vector2();
	private Vector2 m_PositionTrack_Slow = new Vector2();
	private bool m_Tracking = true;
	
	bool m_HasDoubleTapped;
	float m_DoubleTapCountdown;
	
	// Currently going for the first touch reference for all of the calculations
	int m_FirstTouchFingerId;
	
	#endregion

	public static InputManager Instance {
		get {
			if (_Instance == null)
			{
				// Creates a new GameObject carrying the component when none is registered.
				_Instance = new GameObject ().AddComponent (typeof(InputManager)) as InputManager;
				_Instance.gameObject.name = "Input Manager";
			}
			
			return _Instance;
		}
	}
	
	void Awake () {
		// A second manager destroys its own GameObject, so the first one registered stays the
		// instance.
		if (_Instance != null)
			DestroyImmediate (gameObject);
		else
			_Instance = this;
	}

	void Start()
	{
		// Thresholds scale with screen density relative to 400 dpi: at 200 dpi the x and y
		// minimums become 7.5 and 9.5 pixels. A Screen.dpi of 0 means unknown and keeps the
		// defaults.
		float currentDPI = Screen.dpi;
		if(currentDPI > 0)
		{
			float ratio = currentDPI / TargetDPI;
			
			MinXSwipeDelta = DefaultXSwipeDelta * ratio;
			MinYSwipeDelta = DefaultYSwipeDelta * ratio;
		}
	}
	
	List<GameObject> touchDebugs = new List<GameObject>();
	void DebugPoint(Vector3 currentTouch, Color colour)
	{
	}

	void Update () {

		if(m_DoubleTapCountdown > 0)
		{
			m_DoubleTapCountdown -= Time.deltaTime;
		}

		if(Input.touchCount > 0)
		{
			// Only the finger at touch index 0 is followed; other fingers are skipped below.
			m_FirstTouchFingerId = Input.GetTouch(0).fingerId;
		}

		foreach (Touch touch in Input.touches) {

			if(touch.fingerId != m_FirstTouchFingerId)
			{
				continue;
			}

			// The 0.5 second countdown keeps one double tap from being reported again on later
			// frames while tapCount stays at 2 or more.
			if(m_DoubleTapCountdown <= 0 && touch.tapCount >= 2)
			{
				m_HasDoubleTapped = true;
				m_DoubleTapCountdown = 0.5f;
			}

			if (touch.phase == TouchPhase.Began) {

				fingerDownStart = Time.time;
				tapped = false;

				prevTouch = Input.GetTouch(0).position;
				currentTouch = Input.GetTouch(0).position;

				OnTouchBegin (touch);

				for(int index = 0; index < touchDebugs.Count; index++)
				{
					Destroy(touchDebugs[index]);
				}
				touchDebugs.Clear();
				// Each new touch starts both averaging windows empty.
				updateCount = 0;
				slowUpdateCount = 0;
				m_PositionTrack = Vector2.zero;
				m_PositionTrack_Slow = Vector2.zero;
			}
			if (touch.phase == TouchPhase.Moved) {

				OnTouchMoved (touch);

				currentTouch = Input.GetTouch(0).position;
					
				// The fast window sums up to three frame deltas. The check below divides by three
				// and restarts it, so a swipe can be tested every third move.
				if(updateCount < 3)
				{
					updateCount++;
					m_PositionTrack += (currentTouch - prevTouch);
				}

				if(slowUpdateCount < 10)
				{
					slowUpdateCount++;
					m_PositionTrack_Slow += (currentTouch - prevTouch);
				}
				prevTouch = Input.GetTouch(0).position;
				
				if(m_Tracking)
				{
					if(updateCount >= 3)
					{
						m_PositionTrack /= updateCount;
						updateCount = 0;
						Swipe swipe = DetectSwipe(m_PositionTrack);
						if(swipe != Swipe.None)
						{
							OnTouchSwipe(swipe);
							m_Tracking = false;
						}
						m_PositionTrack = Vector2.zero;
					}
					else if(slowUpdateCount >= 10)
					{
						// Reached on a move where the fast window did not fire. The ten-frame sum
						// is divided by 3, so ten moves of 2 pixels give about 6.7.
						m_PositionTrack_Slow /= 3;
						slowUpdateCount = 0;
						Swipe swipe = DetectSwipe(m_PositionTrack_Slow);
						if(swipe != Swipe.None)
						{
							OnTouchSwipe(swipe);
							m_Tracking = false;
						}
						m_PositionTrack_Slow = Vector2.zero;
					}
				}
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) 
			{
				OnTouchEnded (touch);
				
				if(m_Tracking)
				{
					// Averages whatever partial fast window remains; with no moves, the zero
					// vector yields no swipe.
					if(updateCount > 0)
					{						
						m_PositionTrack /= updateCount;
					}
					Swipe swipe = DetectSwipe(m_PositionTrack);
					if(swipe != Swipe.None)
					{
						OnTouchSwipe(swipe);
					}
					else
					{
						// A short touch without a swipe is recorded as a tap only during unpaused
						// gameplay with no cutscene.
						if(GameData.GameState == GameState.Playing && 
						   !GameData.IsPaused &&
						   !GameData.IsCutscenePlaying &&
							(Time.time - fingerDownStart < tapTimeout))
						{
							tapped = true;
						}
						else
						{
							tapped = false;
							OnTouchSwipe(swipe); // Android still wouldn't get swiped events after pushing menu and resuming, so one is punted through here so that it can't happen
						}
					}
				}
				// Re-arms swipe detection for the next touch.
				ResetTracking();
				timeSinceSwipe = 0;
			}
		}
	}

	public bool HasDoubleTapped()
	{		
		// Read-and-clear: only the first caller after a double tap sees true.
		bool doubleTapped = m_HasDoubleTapped;
		m_HasDoubleTapped = false;
		return doubleTapped;
	}

	void ResetTracking()
	{
		m_Tracking = true;
		m_PositionTrack = new Vector2();
	}
	
	public bool HasTapped(){
		
		// Read-and-clear, like HasDoubleTapped.
		bool returnValue = tapped;
		tapped = false;
		
		return returnValue;
		
	}
	//create function to determine best direction of swipe
	Swipe DetectSwipe (Vector2 swipePositionData)
	{
		// Components are truncated to whole pixels, a tie goes to the vertical branch, and the
		// winning axis must strictly exceed its threshold. With default thresholds, (20, -5) gives
		// Right, while (10, -12) gives None because 12 is not above 19.
		int xDiff = (int)Mathf.Abs (swipePositionData.x);
		int yDiff = (int)Mathf.Abs (swipePositionData.y);
		
		Swipe swipe = Swipe.None;
		
		if(xDiff > yDiff)
		{
			if(xDiff > MinXSwipeDelta)
			{
				// Touch positions grow rightwards and upwards from the screen's bottom-left
				// corner, so positive x means Right and positive y means Up.
				if(swipePositionData.x > 0)
				{
					swipe = Swipe.Right;
				}
				else
				{
					swipe = Swipe.Left;
				}
			}
		}
		else
		{
			if(yDiff > MinYSwipeDelta)
			{
				if(swipePositionData.y > 0)
				{
					swipe = Swipe.Up;
				}
				else
				{
					swipe = Swipe.Down;
				}
			}
		}
		
		return swipe;
	}
	
	public enum Swipe
	{
		None,
		Up,
		Left,
		Down,
		Right
	}
}
