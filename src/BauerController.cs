/*
 * Hides the farmer at start when it is flagged German-only and the language code is not "de".
 */
using UnityEngine;

public class BauerController : MonoBehaviour
{
	public bool bauerNurBeiDeutsch;

	// Use this for initialization
	void Start ()
	{
		if(this.bauerNurBeiDeutsch && LocaCodes.currentLanguage != "de")
		{
			this.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
