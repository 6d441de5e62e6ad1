/*
 * Fills a grid scroll view with seat cells for a width-by-height layout and clears it again.
 * populateScrollView sets the GridLayoutGroup to width + 1 columns, where column 0 of each row is
 * a row title from TicketsManager and the remaining columns hold seat data. contentRect.anchorMax
 * grows as cells are added. ClearScrollView destroys every cell and restores the anchors saved in
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SeatScroller : MonoBehaviour
{
	public GameObject ScrollContent;
	public GameObject ScrollItem;
	public GameObject rowTitleItem;
	public RectTransform contentRect;
	public float itemWidth, itemHeight;
	public ScrollRect scroll;
	public RectTransform scrollTransform;
	public List<SeatPrefab> scrollItems = new List<SeatPrefab> ();
	private Vector2 defaultAnchors;

	// Use this for initialization
	void Start ()
	{
		defaultAnchors = contentRect.anchorMax;
	}
	public void  ClearScrollView ()
	{

			// The index is decremented and then incremented on each pass, so it stays at 0; the
			// loop runs until scrollItems is empty, always taking the front item.
			for (int loop = 0; loop<scrollItems.Count; loop--, loop++) {
				SeatPrefab scrollItemObject = scrollItems [0];
				scrollItems.RemoveAt (0);
				Destroy (scrollItemObject.gameObject);
				scrollItemObject = null;
			}
		contentRect.anchorMax = defaultAnchors;
	}

	public void  populateScrollView (int width, int height)
	{
		int i = width * height;
		contentRect.gameObject.GetComponent<GridLayoutGroup> ().constraintCount = width + 1;
		for (int j = 0; j<height; j++) {
			for (int k = 0; k < width+1; k++) {
				float yValToAdd = 0;
				float xValToAdd = 0;
				// Every cell of row 0 widens the anchor by itemWidth, and each later row adds
				// itemHeight once at its title column; with width 3 and height 2, x grows by 4
				// itemWidths and y by 1 itemHeight.
				if (j > 0 && k == 0) {
					yValToAdd = itemHeight;
					xValToAdd = 0;
				} else if (j == 0) {
					yValToAdd = 0;
					xValToAdd = itemWidth;
				} else {
					yValToAdd = 0;
					xValToAdd = 0;
				}

				contentRect.anchorMax = new Vector2 (contentRect.anchorMax.x + xValToAdd, contentRect.anchorMax.y + yValToAdd);




				GameObject scrollObject;
				if (k == 0) {
					scrollObject = Instantiate (rowTitleItem);
				} else {
					scrollObject = Instantiate (ScrollItem);
				}
				scrollObject.transform.parent = ScrollContent.transform;
				scrollObject.transform.localScale = new Vector3 (1, 1, 1);
				SeatPrefab cell = scrollObject.GetComponent<SeatPrefab>();
				if (k == 0) {
					cell.AssignRowTitle (TicketsManager.Instance.GetValidRowName (j));
				} else {
					// Seat columns are offset by one because column 0 is the title, so GetObject
					// receives k-1.
					cell.AssignSeatData (TicketsManager.Instance.GetObject (k-1, j));
				}
				scrollItems.Add (cell);
			}
		}
		int missionCompleted = PlayerPrefs.GetInt ("MissionsCompleted", 1)-1;
		Debug.Log ("CL="+missionCompleted);
	}
}
