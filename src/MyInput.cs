/*
 * Keeps static per-slot input state for up to g_MaxInputs touches or the mouse. Start sizes and
 * clears the arrays and must run before Update. Update first copies the current flags and points
 * into the previous ones, then maps this frame's touches onto slots by finger ID, then refreshes
 * each slot's screen point. The mouse handlers drive slot 0 and switch the class into mouse mode,
 * in which every slot reads the mouse position.
 */
using UnityEngine;

public class MyInput
{
	// input data
	public static bool[] g_KeyDown;
	public static bool[] g_KeyDownPrev;
	public static bool[] g_KeyDrag;
	public static Ray[] g_Ray;
	public static Vector2[] g_ScreenPoint;
	public static Vector2[] g_ScreenPointPrev;
	public static Vector3[] g_CollisionPoint;
	public static RaycastHit[] g_CollisionHit;
	public static Camera thisCamera;
	public static bool b_usingMouse = false;
	
	/// <summary>
	/// Holds the finger ID that owns each slot, with -1 meaning unassigned; Start sets -1, and
	/// ending a touch leaves the ID in place.
	/// </summary>
	public static int[] n_fingerIDs;
	/// <summary>
	/// Must be set before Start, because it sizes every array and bounds every loop.
	/// </summary>
	public static int g_MaxInputs = 5;
	public static bool g_CollectDataOnCollision = true;
	
	public static void SetCamera(Camera cam)
	{
		thisCamera = cam;
	}
	public static void Awake()
	{
		thisCamera = Camera.main;
	}
	public static void Start()
	{
		g_KeyDown = new bool[g_MaxInputs];
		g_KeyDownPrev = new bool[g_MaxInputs];
		g_KeyDrag = new bool[g_MaxInputs];
		g_Ray = new Ray[g_MaxInputs];
		g_ScreenPoint = new Vector2[g_MaxInputs];
		g_ScreenPointPrev = new Vector2[g_MaxInputs];
		g_CollisionPoint = new Vector3[g_MaxInputs];
		g_CollisionHit = new RaycastHit[g_MaxInputs];
		n_fingerIDs = new int[g_MaxInputs];
		
		for (int i = 0; i < g_MaxInputs; i++)
		{
			g_KeyDown[i] = false;
			g_KeyDownPrev[i] = false;
			g_KeyDrag[i] = false;
			g_ScreenPoint[i] = new Vector2(0.0f, 0.0f);
			g_CollisionPoint[i] = new Vector3(0.0f, 0.0f, 0.0f);
			n_fingerIDs[i] = -1;
		}
	}
	public static void OnMouseDown()
	{
		{
			g_KeyDown[0] = true;
			b_usingMouse = true;
			n_fingerIDs[0] = 0;
		}
	}
	public static void OnMouseDrag()
	{
		{
			g_KeyDrag[0] = true;
		}
	}
	public static void OnMouseUp()
	{
		{
			g_KeyDown[0] = false;
			g_KeyDrag[0] = false;
		}
	}
	public static void Update()
	{
		for (int i = 0; i < g_MaxInputs; i++)
		{
			// Saved before this frame's touches are read, so GetInputLocationDiff compares this
			// frame with the last one.
			g_KeyDownPrev[i] = g_KeyDown[i];
			g_ScreenPointPrev[i] = g_ScreenPoint[i];
		}
		CheckInput();
		for (int i = 0; i < g_MaxInputs; i++)
		{
			CollectData(i);
		}
	}
	private static void CheckMouseInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			b_usingMouse = true;
			g_KeyDown[0] = true;
			n_fingerIDs[0] = 0;
		}
		if (b_usingMouse)
		{
			if (Input.GetMouseButtonUp(0))
			{
				g_KeyDown[0] = false;
				g_KeyDrag[0] = false;
			}
			if (Input.GetMouseButton(0))
			{
				g_KeyDrag[0] = true;
			}
		}
	}
	private static void CheckInput()
	{
		// Touches past g_MaxInputs are ignored; each touch claims its slot before the move and end
		// checks look that slot up.
		for (int i = 0; i < Input.touchCount && i < g_MaxInputs; i++)
		{
			CheckTouchDown(i);
			CheckTouchMove(i);
			CheckTouchEnded(i);
		}
		// With no touches and no mouse mode, every slot's flags and points are cleared, but the
		// finger IDs are kept.
		if (!b_usingMouse && Input.touchCount == 0)
		{
			for (int i = 0; i < g_MaxInputs; i++)
			{
				g_KeyDown[i] = false;
				g_KeyDownPrev[i] = false;
				g_KeyDrag[i] = false;
				g_ScreenPoint[i] = new Vector2(0.0f, 0.0f);
				g_CollisionPoint[i] = new Vector3(0.0f, 0.0f, 0.0f);
			}
		}
	}
	private static void CheckTouchMove(int i)
	{			
		Touch thisTouch = Input.GetTouch(i);
		int j;
		if (thisTouch.phase == TouchPhase.Moved)
		{	
			j = 0;
			while (j < g_MaxInputs)
			{
				if (thisTouch.fingerId == n_fingerIDs[j])
				{
					g_KeyDrag[j] = true;
				}
				j++;
			}
		}
		else if (thisTouch.phase == TouchPhase.Stationary)
		{
			j = 0;
			while (j < g_MaxInputs)
			{
				if (thisTouch.fingerId == n_fingerIDs[j])
				{
					g_KeyDrag[j] = false;
				}
				j++;
			}
		}
	}
	private static void CheckTouchDown(int i)
	{
		if ((Input.GetTouch(i).phase == TouchPhase.Began))
		{	
			for (int j = 0; j < g_MaxInputs; j++)
			{
				// A slot is taken if it is free and unassigned, or if it already holds this
				// finger. Ended touches keep their ID, so with fingers 0 and 1 in slots 0 and 1
				// and finger 0 lifted, a new finger 2 skips slot 0 and takes slot 2.
				if (g_KeyDown[j] == false && n_fingerIDs[j] == -1 
					|| n_fingerIDs[j] == Input.GetTouch(i).fingerId)
				{
					g_KeyDown[j] = true;
					n_fingerIDs[j] = Input.GetTouch(i).fingerId;
					break;
				}
			}
		}
	}
	private static void CheckTouchEnded(int i)
	{	
		Touch thisTouch = Input.GetTouch(i);
		if ((thisTouch.phase == TouchPhase.Ended) || (thisTouch.phase == TouchPhase.Canceled))
		{
			for (int j = 0; j < g_MaxInputs; j++)
			{	
				if (thisTouch.fingerId == n_fingerIDs[j])
				{
					g_KeyDown[j] = false;
					g_KeyDrag[j] = false;
				}
			}
		}
	}
	private static int FindInputIndexGivenArrayID(int i)
	{
		int fingerID = n_fingerIDs[i];
		for (int j = 0; j < Input.touchCount; j++)
		{
			if(Input.GetTouch(j).fingerId == fingerID)
			{
				return j;
			}
		}
		// -666 marks a slot whose finger is absent from this frame's touches, and SetScreenPoint
		// then keeps that slot's last point.
		return -666;
	}
	private static void SetScreenPoint(int i)
	{
		if(!b_usingMouse)
		{
			int index = FindInputIndexGivenArrayID(i);
			if(index != -666)
			{
				g_ScreenPoint[i] = Input.GetTouch(index).position;
			}
		}
		else
		{
			g_ScreenPoint[i] = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}
	public static Vector2 GetInputLocation(int ind)
	{
		if(!b_usingMouse)
		{
			return new Vector2(g_ScreenPoint[ind].x, g_ScreenPoint[ind].y);
		}
		return new Vector2(g_ScreenPoint[ind].x, g_ScreenPoint[ind].y);
	}
	/// <summary>
	/// The y expression reduces to current minus previous, so x and y run opposite ways: moving
	/// from (100, 200) to (110, 190) gives (-10, -10).
	/// </summary>
	public static Vector2 GetInputLocationDiff(int ind)
	{
		if(!b_usingMouse)
		{
			return new Vector2(g_ScreenPointPrev[ind].x-g_ScreenPoint[ind].x, 
					Screen.height-g_ScreenPointPrev[ind].y-(Screen.height-g_ScreenPoint[ind].y));
		}
		return new Vector2(g_ScreenPointPrev[ind].x-g_ScreenPoint[ind].x, 
					Screen.height-g_ScreenPointPrev[ind].y-(Screen.height-g_ScreenPoint[ind].y));
	}
	private static void CollectData(int i)
	{
		SetScreenPoint(i);
	}
}
