/*
 * Each frame this shows either the software-rendered link cursor or the default cursor, depending
 * on the static showLinkCursor flag. Other scripts can set that flag, and Start clears it.
 */
using UnityEngine;

public class CursorController : MonoBehaviour {
	
	[HideInInspector]
	public static bool showLinkCursor = false;
	public Texture2D linkCursor;


	// Use this for initialization
	void Start () {
		showLinkCursor = false;
	}
	
	void OnGUI(){
	}

	// Update is called once per frame
	void Update () {
		if (showLinkCursor) {
			// The hotspot is 5 pixels right and 1 pixel down from the texture's top left corner.
			Cursor.SetCursor (linkCursor, new Vector2 (5, 1), CursorMode.ForceSoftware);		
		} else {
			Cursor.SetCursor (null, Vector2.zero, CursorMode.Auto);
		}	
    }
}
