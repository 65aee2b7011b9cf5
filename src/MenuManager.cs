/*
 * Drives the menu through legacy Animation clips. The three mode buttons record a GameType and
 * play "traktor_selection". Choosing a traktor starts the game directly for WM, or plays
 * "track_selection" for the other modes. Back replays the last clip in reverse. Every route into a
 * race loads the scene "track_01".
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	public enum GameType { 
		WM,
		QuickRace,
		Training
	}
	
	public enum TraktorBrand {
		Case,
		Fend,
		NewHolland
	}
	
	private GameType selectedGameType;

	private string lastAnimationPlayed = string.Empty;
	
	public static bool animationRunning = false;			
	
	private void Start () {
		animation.Play("intro");
	}
	
	private void Update () { 
	}
	
	public void OnButtonPlayWM () {
		selectedGameType = GameType.WM;
		GotoTraktorSelection();
	}
	
	public void OnButtonPlayQuickRace () {
		selectedGameType = GameType.QuickRace;
		GotoTraktorSelection();
	}
	
	public void OnButtonTraining () {
		selectedGameType = GameType.Training;
		GotoTraktorSelection();		
	}
	
	private void GotoTraktorSelection () {
		// Ignored while any clip is playing.
		if (!animation.isPlaying) {			
			animation.Play("traktor_selection", PlayMode.StopAll);
			lastAnimationPlayed = "traktor_selection";
			animation[lastAnimationPlayed].speed = 1;
		}
	}
	
	public void OnButtonBack () {
		Debug.Log("ON BUTTON BACK");
		 
		if (!animation.isPlaying && lastAnimationPlayed != string.Empty) {
			
			Debug.Log("OK TIL HERE 1 " + lastAnimationPlayed);
			// Reverse playback: a negative speed with time set to the clip length runs the clip
			// from its end back to its start.
			animation[lastAnimationPlayed].speed = -1;
			animation[lastAnimationPlayed].time = animation[lastAnimationPlayed].length;
			animation.Play(lastAnimationPlayed);
				
			// Back history is two steps deep: track_selection goes to traktor_selection, which
			// goes to nothing.
			if (lastAnimationPlayed == "track_selection") {
				lastAnimationPlayed = "traktor_selection";
			} else {
				lastAnimationPlayed = string.Empty;
			}
		}
	}
	
	public void OnButtonTraktorSelected (Object obj) {
		
		// The grid cell index maps to the enum by position: 0 is Case, 1 is Fend, 2 is NewHolland.
		// The brand is only logged. A non-GridSnapper argument throws NullReferenceException.
		TraktorBrand brand = (TraktorBrand)(obj as GridSnapper).GetChoosenCellNr();
		Debug.Log("CHOOSEN BRAND: " + brand);
		
		if (!animation.isPlaying) {
			
			if (selectedGameType == GameType.WM) {
				StartGame();
			} else {
				GotoTrackSelection();
			}
		}
	}
	
	private void OnButtonBrand () {
		Debug.Log ("ON BUTTON BRAND");
		GotoTrackSelection();
	}
	
	/// <summary>
	/// Unlike GotoTraktorSelection, this does not check whether a clip is playing.
	/// </summary>
	private void GotoTrackSelection () {
		animation.Play("track_selection", PlayMode.StopAll);
		lastAnimationPlayed = "track_selection";
		animation[lastAnimationPlayed].speed = 1;
	}
	
	public void OnButtonSelectTrack1 () {		
		StartGame();
	}
	
	public void OnButtonSelectTrack2 () {
		StartGame();
	}
	
	public void OnButtonSelectTrack3 () {
		StartGame();
	}
	
	private void StartGame () {
		Application.LoadLevel("track_01");
	}
}
