/*
 * Makes a light object face the active perspective camera every frame. When a tractor's collider
 * touches it, it plays its particles and tells that tractor's Driving component to switch on a
 * light for a fixed duration; the light type is read from the object's name. A static flag, shared
 * by all instances and set by ChangeActiveCam, makes every instance search for a camera again.
 * Each search starts a coroutine that clears the flag two end-of-frame waits later.
 * FlashScreenWhite separately fades a named screen sprite from white to transparent.
 */
using UnityEngine;
using System.Collections;

public class LightController : MonoBehaviour
{
    /// <summary>
    /// Stays at the enum's default value if the name contains none of the three keywords.
    /// </summary>
    private Driving.LightType lightType;

    public Camera lookAtCam;

    private int lightDuration = 10;

    private void Awake()
    {
        // The checks are case-sensitive and run in order, so a name containing both "led" and
        // "xenon" gets Led.
        if(this.gameObject.name.Contains("led"))
        {
            lightType = Driving.LightType.Led;
        }
        else if (this.gameObject.name.Contains("xenon"))
        {
            lightType = Driving.LightType.Xenon;
        }
        else if (this.gameObject.name.Contains("halogen"))
        {
            lightType = Driving.LightType.Halogen;
        }
    }

    private static bool changeActiveCam = false;
	void Update () 
    {
        // A search runs when there is no camera yet, when the shared flag is set, or when the
        // current camera's object has become inactive.
        if(lookAtCam == null || changeActiveCam || !lookAtCam.gameObject.activeInHierarchy)
        {
            SetLookAtCam();
        }

        if ((lookAtCam != null) && lookAtCam.gameObject.activeInHierarchy)
        {
            transform.LookAt(lookAtCam.transform.position);
        }
	}

    private void SetLookAtCam()
    {
        foreach (Camera camToFind in Camera.allCameras)
        {
            // Picks the first non-orthographic camera whose grandparent is active in the
            // hierarchy; if none matches, lookAtCam keeps its previous value.
            if (camToFind != null && camToFind.transform != null && camToFind.transform.parent != null && camToFind.transform.parent.parent != null && !camToFind.orthographic && camToFind.transform.parent.parent.gameObject.activeInHierarchy)
            {
                lookAtCam = camToFind;
                Debug.Log("CAM FOUND: " + lookAtCam);
                break;
            }
        }

        // This runs on every search, so while the flag stays set, each instance starts a new
        // clearing coroutine every frame.
        StartCoroutine(ChangeActiveCamFinished());
    }

    private static IEnumerator ChangeActiveCamFinished()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        changeActiveCam = false;
    }

    /// <summary>
    /// Must be run with StartCoroutine; the flag turns on only after two end-of-frame waits.
    /// </summary>
    public static IEnumerator ChangeActiveCam()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        changeActiveCam = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Expects the other collider to have a parent and a grandparent; the grandparent is the
        // object that holds Driving.
        if (other.transform.parent.parent.name.Contains("main_traktor"))
        {
            if (other.name == "t_collider3")
            {
                Debug.Log("TEST ON TRIGGER ENTER light: " + other.transform.parent.parent.name);

                GetComponent<ParticleSystem>().Play();

                other.transform.parent.parent.GetComponent<Driving>().TurnOnLight(this.lightType, lightDuration);
            }
        }
    }

    public IEnumerator FlashScreenWhite(float duration)
    {
        Debug.Log("StartedCoroutine!!");
        float startTime = Time.time; // Time.time contains current frame time, so remember starting point
        float endTime = startTime + duration;

        UISprite whiteScreen = GameObject.Find("FlashWhiteScreen").GetComponent<UISprite>();

        Color initColor = new Color(1, 1, 1, 0.75f); 
        Color endColor = new Color(1, 1, 1, 0);
        Color usedColor = initColor;

        while (Time.time <= endTime)
        {
            // t runs from 0 at the start to 1 at endTime. For example, with a duration of 2, one
            // second in gives t = 0.5 and an alpha of 0.375.
            float t = (Time.time - startTime) / duration;
            usedColor = Color.Lerp(initColor, endColor, t);

            whiteScreen.color = usedColor;
            
            yield return null; // wait for next frame
        }
        
        // Sets full transparency explicitly, because the last loop frame can leave t below 1.
        usedColor = endColor;
        whiteScreen.color = usedColor;
        yield return null; // wait for next frame
    }
}
