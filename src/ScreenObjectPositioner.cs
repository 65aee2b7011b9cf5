/*
 * Moves GUI objects toward the screen edges and corners according to the screen size. Start
 * positions the Transforms assigned in the inspector and fills name lists for a level scene's GUI.
 * SetScreenObjectPositions later looks those names up under a given GUI root and applies the same
 * helpers. Each helper shifts the local position by half the difference between the screen size
 * and 1024 by 576, rounded to whole units. The shift is added to the current position, so applying
 * a helper twice to the same object moves it twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenObjectPositioner : MonoBehaviour {

	//GUI textures in MAINMENU
	public List<Transform> objectsFromPreloaderPosTopLeft = new List<Transform>();
	public List<Transform> objectsFromPreloaderPosTopRight = new List<Transform>();
	public List<Transform> objectsFromPreloaderPosBottomLeft = new List<Transform>();
    public List<Transform> objectsFromPreloaderPosBottomRight = new List<Transform>();

    public List<Transform> objectsFromMainmenuPosTopLeft = new List<Transform>();
    public List<Transform> objectsFromMainmenuPosTopRight = new List<Transform>();
    public List<Transform> objectsFromMainmenuPosBottomLeft = new List<Transform>();
    public List<Transform> objectsFromMainmenuPosBottomRight = new List<Transform>();
    public List<Transform> objectsFromMainmenuPosTop = new List<Transform>();
    public List<Transform> objectsFromMainmenuPosBottom = new List<Transform>();

    //GUI textures in LEVELSCENE, first one is the anchor
    List<string> objectsFromLevelscenePosTopLeft = new List<string>();
    List<string> objectsFromLevelscenePosTopRight = new List<string>();
    List<string> objectsFromLevelscenePosBottomLeft = new List<string>();
    List<string> objectsFromLevelscenePosBottomRight = new List<string>();
    List<string> objectsFromLevelscenePosTop = new List<string>();

    // Use this for initialization
    void Start () {
        foreach (Transform t in objectsFromPreloaderPosTopLeft) {
            SetPositionTopLeft(t);
        }
        foreach (Transform t in objectsFromPreloaderPosTopRight) {
            SetPositionTopRight(t);
        }
        foreach (Transform t in objectsFromPreloaderPosBottomLeft) {
            SetPositionBottomLeft(t);
        }
        foreach (Transform t in objectsFromPreloaderPosBottomRight) {
            SetPositionBottomRight(t);
        }
        foreach (Transform t in objectsFromMainmenuPosTopLeft) {
            SetPositionTopLeft(t);
        }
        foreach (Transform t in objectsFromMainmenuPosTopRight) {
            SetPositionTopRight(t);
        }
        foreach (Transform t in objectsFromMainmenuPosBottomLeft) {
            SetPositionBottomLeft(t);
        }
        foreach (Transform t in objectsFromMainmenuPosBottomRight) {
            SetPositionBottomRight(t);
        }
        foreach (Transform t in objectsFromMainmenuPosTop) {
            SetPositionTop(t);
        }
        foreach (Transform t in objectsFromMainmenuPosBottom) {
            SetPositionBottom(t);
        }

        //Handling Loadingscreen in LEVELSCENE
        objectsFromLevelscenePosTopLeft.Clear ();
        objectsFromLevelscenePosTopRight.Clear ();
        objectsFromLevelscenePosBottomLeft.Clear ();
        objectsFromLevelscenePosBottomRight.Clear ();
        objectsFromLevelscenePosTop.Clear ();       

        objectsFromLevelscenePosTopLeft.Add ("position/sprite_bg");
        objectsFromLevelscenePosTopLeft.Add ("position/label_rank_32");
        objectsFromLevelscenePosTopLeft.Add ("position/label_round_32");
        objectsFromLevelscenePosTopLeft.Add ("position/label_speed_32");
        objectsFromLevelscenePosTopLeft.Add ("position/label_time_32");
        objectsFromLevelscenePosTopRight.Add ("button_mainmenu");
        objectsFromLevelscenePosTopRight.Add ("button_reset");
        objectsFromLevelscenePosTopRight.Add ("button_restart");
        objectsFromLevelscenePosBottomRight.Add ("button_speed");
        objectsFromLevelscenePosBottomRight.Add ("button_back");
        objectsFromLevelscenePosBottomRight.Add ("loading_screen");
        objectsFromLevelscenePosBottomLeft.Add ("button_turbo");                
        objectsFromLevelscenePosBottomLeft.Add ("sprite_turbo_view");
        objectsFromLevelscenePosBottomLeft.Add ("label_frame_counter_32");
        objectsFromLevelscenePosTop.Add ("start_sequence");
        objectsFromLevelscenePosTop.Add ("wrong_way");        
	}

	/// <summary>
	/// Expects the root of a level's GUI. When isMinimapCalculation is true, nothing is moved.
	/// Every listed path must exist under guiRoot: FindChild returns null for a missing path, and
	/// the helper then fails when it reads localPosition.
	/// </summary>
	public void SetScreenObjectPositions(Transform guiRoot, bool isMinimapCalculation){
        if (isMinimapCalculation) {
        } else {
            foreach (string st in objectsFromLevelscenePosTopLeft) {
                SetPositionTopLeft(guiRoot.FindChild (st));
            }
            foreach (string st in objectsFromLevelscenePosTopRight) {
                SetPositionTopRight(guiRoot.FindChild (st));
            }
            foreach (string st in objectsFromLevelscenePosBottomRight) {
                SetPositionBottomRight (guiRoot.FindChild (st));
            }
            foreach (string st in objectsFromLevelscenePosBottomLeft) {
                SetPositionBottomLeft (guiRoot.FindChild (st));
            }
            foreach (string st in objectsFromLevelscenePosTop) {
                SetPositionTop(guiRoot.FindChild (st));
            }

            Debug.Log ("OK SCREEN POSITIONER!");
        }
	}

	void SetPositionTopLeft(Transform obj){
		// Example on a 1280 by 720 screen: x shifts by (1024-1280)/2 = -128 and y by (720-576)/2 =
		// 72, pushing the object up and left. On a screen narrower than 1024 the x shift is
		// positive and the object moves inward.
		obj.localPosition = new Vector3 (Mathf.Round(obj.localPosition.x + (1024-Screen.width)/2f), Mathf.Round(obj.localPosition.y + (Screen.height-576)/2f), obj.localPosition.z);
	}

	void SetPositionTopRight(Transform obj){
		// The vertical shift matches top left, but x moves right instead: a screen 1280 wide gives
		// +128.
		obj.localPosition = new Vector3 (Mathf.Round(obj.localPosition.x + (Screen.width-1024)/2f), Mathf.Round(obj.localPosition.y + (Screen.height-576)/2f), obj.localPosition.z);
	}

	void SetPositionBottomRight(Transform obj){
		// A screen 720 high gives a y shift of (576-720)/2 = -72, which moves the object down. The
		// x shift matches top right.
		obj.localPosition = new Vector3 (Mathf.Round(obj.localPosition.x + (Screen.width-1024)/2f), Mathf.Round(obj.localPosition.y + (576-Screen.height)/2f), obj.localPosition.z);
	}

	void SetPositionBottomLeft(Transform obj){
		// Both axes move toward the bottom left: a 1280 by 720 screen gives -128 and -72.
		obj.localPosition = new Vector3 (Mathf.Round(obj.localPosition.x + (1024-Screen.width)/2f), Mathf.Round(obj.localPosition.y + (576-Screen.height)/2f), obj.localPosition.z);		
	}

	void SetPositionTop(Transform obj){
		// x is forced to 0, which centres the object horizontally. y moves up as it does for the
		// top corners.
		obj.localPosition = new Vector3 (0, Mathf.Round(obj.localPosition.y + (Screen.height-576)/2f), obj.localPosition.z);
	}

	void SetPositionBottom(Transform obj){
		// x is kept, and y moves down by half of the screen height beyond 576.
		obj.localPosition = new Vector3 (obj.localPosition.x, Mathf.Round(obj.localPosition.y + (576-Screen.height)/2f), obj.localPosition.z);
	}
}
