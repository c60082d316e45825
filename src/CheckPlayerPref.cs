/*
 * Relays UI events to another object only when a stored integer preference passes a comparison.
 * The UI camera's hover, press, click and double-click messages call Send when the event matches
 * trigger; Send runs Check against PlayerPrefs and, if it passes, sends functionName with this
 * GameObject as its argument.
 */
using UnityEngine;

/// <summary>
/// Binding communication interface for the UI Button.
/// </summary>

public class CheckPlayerPref : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}
	
	/// <summary>
	/// Read with PlayerPrefs.GetInt, so a key that was never stored reads as 0.
	/// </summary>
	public string				playerPref;
	public int					value;
	public eOperation				operation;
	public enum eOperation {
						LESS,
						GREATER,
						EQUAL,
						LESSEQUAL,
						GREATEREQUAL
	}
	/// <summary>
	/// Target that the message will be sent to if the check passes.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Name of the function on the target object to call if the check passes.
	/// </summary>

	public string functionName;

	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	bool mStarted = false;
	bool mHighlighted = false;

	/// <summary>
	/// Compares the stored integer with value; for example, stored 3 against value 5 passes LESS
	/// and LESSEQUAL and fails EQUAL.
	/// </summary>
	bool Check()
	{
		switch(operation)
		{
			case eOperation.LESS 		: if(PlayerPrefs.GetInt(playerPref) < value)
											return true;
											break;
			case eOperation.GREATER		: if(PlayerPrefs.GetInt(playerPref) > value)
											return true;
											break;
			case eOperation.EQUAL 		: if(PlayerPrefs.GetInt(playerPref) == value)
											return true;
											break;
			case eOperation.LESSEQUAL 	: if(PlayerPrefs.GetInt(playerPref) <= value)
											return true;
											break;
			case eOperation.GREATEREQUAL: if(PlayerPrefs.GetInt(playerPref) >= value)
											return true;
											break;
		}
		return false;
	}

	void Start ()
	{
		mStarted = true;
	}

	/// <summary>
	/// OnEnable runs before Start on first activation, so mStarted limits this replay to later
	/// re-enables, where the hover state is checked again.
	/// </summary>
	void OnEnable ()
	{
		if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject));
	}

	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if ( (isOver && trigger == Trigger.OnMouseOver) ||
				 (!isOver && trigger == Trigger.OnMouseOut) )
				Send();

			// Recorded even when nothing is sent, so OnEnable knows whether to replay hover.
			mHighlighted = isOver;
		}
	}

	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if ( (isPressed && trigger == Trigger.OnPress) ||
				 (!isPressed && trigger == Trigger.OnRelease) )
				Send();
		}
	}

	void OnClick () { if (enabled && trigger == Trigger.OnClick) Send(); }

	void OnDoubleClick () { if (enabled && trigger == Trigger.OnDoubleClick) Send(); }

	// Send the notification
	void Send ()
	{
		// An empty function name also sends nothing.
		if (!Check() || string.IsNullOrEmpty(functionName)) return;

		// The fallback is written into target, so later sends reuse it.
		if (target == null) target = gameObject;

		if (includeChildren)
		{
			// The result includes target's own Transform, so target gets the message along with
			// its active descendants.
			Transform[] transforms = target.GetComponentsInChildren<Transform>();

			for (int i = 0, imax = transforms.Length; i < imax; ++i)
			{
				Transform t = transforms[i];
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
