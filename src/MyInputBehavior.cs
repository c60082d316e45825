using UnityEngine;

public class MyInputBehavior : MonoBehaviour {

	public Camera cam;
	public static System.Action doLateInput;
	
	public Vector3 originalPos;
	public Quaternion originalRotation;
	public float originalFOV;
	static MyInputBehavior instance;
	
	void Awake()
	{			
		// Persists across scene loads so the static MyInput state keeps being updated; the copy a
		// reloaded scene brings goes, so MyInput.Update runs once a frame.
		if(instance != null) { Destroy(this); return; }
		instance = this;
		DontDestroyOnLoad(this);
		
		// Order matters: Awake sets Camera.main, then SetCamera replaces it with cam.
		MyInput.Awake();
		MyInput.SetCamera(cam);
		
		originalPos = cam.transform.position;
		originalRotation = cam.transform.rotation;
		originalFOV = cam.fieldOfView;
	}
	// Use this for initialization
	void Start () 
	{
		MyInput.Start();
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		// Runs before MyInput.Update, so the callback still sees last frame's state.
		if(doLateInput != null)
			doLateInput();
		
		MyInput.Update();
	}
	void OnMouseDown()
	{
		MyInput.OnMouseDown();
	}
	void OnMouseDrag()
	{
		MyInput.OnMouseDrag();
	}
	void OnMouseUp()
	{
		MyInput.OnMouseUp();
	}
}
