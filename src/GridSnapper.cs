/*
 * Snaps a horizontally scrolling UIGrid to whole cell widths when mouse button 0 is released.
 * Start reads the cell width and child count from the grid and adds a SpringPosition. Update then
 * sets the spring's x target and enables it, and the spring moves the grid, unless it is being
 * dragged. A release while no large spring correction is pending also sends the configured message
 * to eventReceiver.
 */
using UnityEngine;

public class GridSnapper : MonoBehaviour {
    private UIGrid grid;
    private float cellWidth;
   
    private SpringPosition spring;
    /// <summary>
    /// This is also the distance threshold in Update: the spring restarts only when the grid is
    /// more than this many units from springTarget.
    /// </summary>
    private float springStrength = 13f;
    private float springTarget;

    public GameObject eventReceiver;
    public string functionButtonUp = "";

    private float cellCount;

    public bool gridSnapperOn = true;

	// Use this for initialization
	void Start () {
        grid = this.GetComponent<UIGrid>();
        cellWidth = grid.cellWidth;
        spring = this.gameObject.AddComponent<SpringPosition>();
        spring.strength = springStrength;
        // The child count is read once, so children added later do not change the snap range.
        cellCount = this.transform.GetChildCount();
	}

	// Update is called once per frame
	void Update () {
        bool springMoved = false;
        // While the button is held the grid is being dragged, and the spring leaves it alone.
        if (springTarget != this.transform.localPosition.x && !Input.GetMouseButton(0))
        {
            // Example: with target -200 and position -190 the gap is 10, under 13, so the spring
            // is not restarted and a release still counts as a cell choice.
            if ((springTarget - this.transform.localPosition.x) > springStrength || (this.transform.localPosition.x - springTarget) > springStrength)
            {
                spring.target.x = springTarget;
                spring.ignoreTimeScale = true;
                spring.enabled = true;
                springMoved = true;
            }
        }
        // A release during a large correction does not fire the callback.
        if (!springMoved && Input.GetMouseButtonUp (0)) {
            ChooseCurrentCell ();
        }

        if (gridSnapperOn)
        {
            if (Input.GetMouseButtonUp(0))
            {                 
                if (this.transform.localPosition.x < 0)
                {
                    // Only positions between 0 and the last cell's offset snap. With cellWidth 100
                    // and 5 children, x must be above -400.
                    if (this.transform.localPosition.x > (cellWidth * -(cellCount - 1)))
                    {
                        // This is the distance past the last cell boundary as a positive number:
                        // -250 % 100 is -50, and times -1 that gives 50.
                        float distancePastBoundary = this.transform.localPosition.x % cellWidth * -1;
                        float snapOffset = 0;

                        // More than half a cell past the boundary snaps one cell further left:
                        // -280 gives distancePastBoundary 80, snapOffset -20 and a target of -300.
                        if (distancePastBoundary > cellWidth / 2)
                        {                                                                               
                            snapOffset = (cellWidth - distancePastBoundary) * -1;                                                                                    

                            springTarget = this.transform.localPosition.x + snapOffset;
                                spring.target.x = springTarget;
                                spring.ignoreTimeScale = true;
                                spring.enabled = true;
                            Debug.Log("POS TO: " + snapOffset + " " + cellWidth);
                            Debug.Log("TESTPOS: " + this.transform.localPosition.x + " " + cellWidth * -cellCount);
                        }
                        else
                        {                                                                                
                            // Otherwise the grid snaps back right: -230 gives distancePastBoundary
                            // 30 and a target of -200.
                            snapOffset = distancePastBoundary;

                            springTarget = this.transform.localPosition.x + snapOffset;
                                spring.target.x = springTarget;
                                spring.ignoreTimeScale = true;
                                spring.enabled = true;
                            Debug.Log("POS TO2: " + snapOffset + " " + cellWidth + " " + this.transform.localPosition.x);
                            Debug.Log("TESTPOS2: " + this.transform.localPosition.x + " " + cellWidth * -cellCount);
                        }
                    }
                }                
            }
        }
	}

	private void ChooseCurrentCell (){		
		if (eventReceiver != null && !string.IsNullOrEmpty (functionButtonUp)) {
			eventReceiver.SendMessage (functionButtonUp, this, SendMessageOptions.DontRequireReceiver);
		}		
	}

	public int GetChoosenCellNr (){
        return Mathf.RoundToInt(-springTarget / cellWidth);
	}
}
