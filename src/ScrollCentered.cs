/*
 * Runs an endless horizontal ad carousel inside a UI layout group. Start fills ItemsRoot with
 * three copies of the configured ads, centers one item and learns the step between items. A swipe
 * or the auto-advance timer ends in checkNewPosition, which moves items from one end of the
 * sibling order to the other. It offsets the root so nothing jumps, then eases the root back to
 * where the gesture began. Each frame items grow with their closeness to the center slot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;


public class ScrollCentered : MonoBehaviour
{    

	private float widthItemRoot;
	/// <summary>
	/// After Start this is one item's preferred width plus the spacing, the distance the root moves
	/// per item.
	/// </summary>
	private float widthLayoutElement;
	private float widthSpacingBetweenElements;
	private int elementsCount;
	public float StartPosition {
		get {
			return startPosition;
		}
	}

	public float EndPosition {
		get {
			return endPosition;
		}
	}

	private float startPosition;	
	private float endPosition;

	public enum DIRECTION_TYPE
	{
		RIGTH,
		LEFT
	}
	private DIRECTION_TYPE direction = DIRECTION_TYPE.LEFT;

	public float speed = 3f;
	public float timeShowingAd = 5f;

	public Vector3 normalScale = new Vector3(1f, 1f, 1f);
	public Vector3 bigScale = new Vector3(1.2f, 1.2f, 1.2f);

	private List<Transform> listItems;

	private float currentTime;
	private bool isPressed;

	/// <summary>
	/// Cached on the first frame the layout has placed the items: world x distance between the
	/// first two children, and the absolute world x of the middle child.
	/// </summary>
	private float distanceBetweenItems;

	private bool isScaleSetting;
	private float centerElementPossition;

	/// <summary>
	/// Frames of scaling skipped after a reorder; with 1, the next frame returns early and the one
	/// after scales.
	/// </summary>
	private int maxWaitingFrame = 1;
	private bool needToWaitFrame;
	private int counterWaitFrame;

	/// <summary>
	/// Target x of the running shift coroutine; pointerDown jumps straight to it while isShifting
	/// is set.
	/// </summary>
	private float newPosition;
	private bool isShifting = false;


    public AdSettings adSettings;

	public RectTransform ItemsRoot;
    public GameObject itemPrefab;
    public Image imageBlocker;

	// Use this for initialization
	void Start ()
	{
		imageBlocker.enabled = false; 
		this.loadItems ();

		// Width and spacing come from the first LayoutElement and HorizontalLayoutGroup found
		// under ItemsRoot, so all items are expected to share one width.
		widthLayoutElement = ItemsRoot.gameObject.GetComponentInChildren <LayoutElement> ().preferredWidth;
		widthSpacingBetweenElements = ItemsRoot.gameObject.GetComponentInChildren<HorizontalLayoutGroup> ().spacing;
		elementsCount = ItemsRoot.childCount;
		widthItemRoot = widthLayoutElement;
		Debug.Log ("Width " + widthItemRoot);
		float newXpos = 0;
		// With an odd count the middle item already sits at the center; with an even count the
		// root shifts by half a step. Example: width 200, spacing 20, 6 items gives startPosition
		// -(100 + 10) = -110.
		if (elementsCount % 2 == 0) {
			newXpos = -(widthLayoutElement / (2) + widthSpacingBetweenElements/2);			
		}

		startPosition = newXpos;

		ItemsRoot.anchoredPosition = new Vector2 (startPosition, ItemsRoot.anchoredPosition.y);
		updateListItems ();
		// Done after the centering, which needs the bare width; from here on the field holds the
		// step, 220 in the example above.
		widthLayoutElement += widthSpacingBetweenElements;
	}


    void loadItems()
    {
        int itemID = 0;
        // Three copies of every ad leave items to recycle around both ends. adSettings.urls needs
        // at least as many entries as sprites, and ids restart at 1 in each copy, so one ad
        // carries the same id three times.
        for(int i = 0; i < 3; i++)
            for (int k = 0; k < adSettings.sprites.Count; k++)
            {
                itemID++;
                GameObject itemChild = GameObject.Instantiate(itemPrefab.gameObject);
                itemChild.transform.SetParent(ItemsRoot.transform);
                itemChild.transform.localScale = new Vector3(1, 1, 1);
                itemChild.name = ("AdItem_" + itemID);
                itemChild.GetComponentInChildren<Ad>().setImage(adSettings.sprites[k]);
                itemChild.GetComponentInChildren<Ad>().setURL(adSettings.urls[k]);
                itemChild.GetComponentInChildren<Ad>().setId((k + 1).ToString());
            }
        ItemsRoot.anchoredPosition = new Vector2(0, 0);
    }


	void updateListItems ()
	{
		listItems = new List<Transform> ();
		for (int i = 0; i < elementsCount; i++) {
			listItems.Add (ItemsRoot.GetChild (i));
		}
	}
	
	void scaleItems ()
	{	
		if (!isScaleSetting) {
			// Until the layout group places the children they share one x, the distance is 0, and
			// caching is retried next frame.
			distanceBetweenItems = ItemsRoot.GetChild (1).transform.position.x - ItemsRoot.GetChild (0).transform.position.x;
			centerElementPossition = Mathf.Abs (ItemsRoot.GetChild (elementsCount / 2).transform.position.x);
			if (distanceBetweenItems == 0) {
				return;
			} else {
				isScaleSetting = true;
			}
		}

		for (int i = 0; i < elementsCount; i++) {
			scaleElementByIndex (i);
		}
	}

	void scaleElementByIndex (int i)
	{
		float elementPossition = Mathf.Abs (ItemsRoot.GetChild (i).transform.position.x);
		float possitionToCenter = Mathf.Abs (elementPossition - centerElementPossition);

		// Within one step of the center the scale falls from bigScale to normalScale. Example:
		// step 220, 110 from center gives t 0.5, scale 1.1 with the default scales.
		if (possitionToCenter < distanceBetweenItems) {
			ItemsRoot.GetChild (i).transform.localScale = Vector3.Lerp (bigScale, normalScale, possitionToCenter / distanceBetweenItems);
		} else if (possitionToCenter > distanceBetweenItems && possitionToCenter < distanceBetweenItems * 2) {			
			// Between one and two steps t runs from 0 to 0.5, e.g. 0.25 at 1.5 steps; an item
			// exactly one step away falls through to normalScale.
			ItemsRoot.GetChild (i).transform.localScale = Vector3.Lerp (normalScale, new Vector3 (1.4f, 0, 0), possitionToCenter / distanceBetweenItems / 2 - 0.5f);
		} else {
			ItemsRoot.GetChild (i).transform.localScale = normalScale;	
		}
	}

	// Update is called once per frame
	void Update ()
	{
		autoScroll ();
		// Scaling reads world positions, so it sits out the frame after a reorder while the layout
		// group moves the reordered children.
		if (needToWaitFrame) {
			if (counterWaitFrame == maxWaitingFrame) {
				needToWaitFrame = false;
				counterWaitFrame = 0;
			} else {
				counterWaitFrame++;
				return;
			}
		}
		scaleItems ();
	}

	public void Scroll ()
	{
		
	}

	void autoScroll ()
	{
		// Holding the pointer keeps resetting the timer, so auto-advance fires only timeShowingAd
		// seconds after release.
		if (isPressed) {
			currentTime = 0;
			return;
		}
		if (currentTime < timeShowingAd) {
			currentTime += Time.deltaTime;
		} else {
			currentTime = 0;
			startPosition = ItemsRoot.anchoredPosition.x;
			// Fakes a left swipe of one step less 2 units, landing in the one-item branch: with
			// step 220 the shift is 218, above 110 but not above 220.
			endPosition = ItemsRoot.anchoredPosition.x - widthLayoutElement + 2f;
			direction = DIRECTION_TYPE.LEFT;
			checkNewPosition ();
		}
	}

	public void pointerDown ()
	{
		// Ends an easing in progress by jumping to its target, so the drag starts from a settled
		// position.
		if (isShifting) {
			ItemsRoot.anchoredPosition = new Vector2 (newPosition, ItemsRoot.anchoredPosition.y);
			isShifting = false;
		}
		isPressed = true;
		startPosition = ItemsRoot.anchoredPosition.x;
	}

	private void checkClickOnItem ()
	{
		PointerEventData pointer = new PointerEventData (EventSystem.current);
		pointer.position = Input.mousePosition;
		List<RaycastResult> raycastResult = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (pointer, raycastResult);
			
		// Calls btnAdClick on each hit object named BackgroundItem, which needs an Ad component on
		// itself.
		if (raycastResult.Count > 0)
		{
			for(int k=0; k<raycastResult.Count; k++)
			{
				RaycastResult currentRaycastResult = raycastResult[k];
				if (currentRaycastResult.gameObject.name == "BackgroundItem")
				{
					raycastResult[k].gameObject.GetComponent<Ad>().btnAdClick();

				}
			}
		}
	}

	public void pointerUp ()
	{
		isPressed = false;
		endPosition = ItemsRoot.anchoredPosition.x;

		if (startPosition > endPosition) {
			Debug.Log ("Direction left");
			direction = DIRECTION_TYPE.LEFT;
		}

		if (startPosition < endPosition) {
			Debug.Log ("Direction right");
			direction = DIRECTION_TYPE.RIGTH;
		}

		// A release at the press position counts as a tap; the snap-back below still runs with a
		// zero shift.
		if (Mathf.Approximately (startPosition, endPosition)) {
			checkClickOnItem ();
		}


		checkNewPosition ();
	}

	private void checkNewPosition ()
	{
		float shift = Mathf.Abs (endPosition - startPosition);
		newPosition = 0f;
		needToWaitFrame = false;
		// Shifts up to half a step only ease back. Larger ones move one item, or two above 1.5
		// steps; with step 220, shifts up to 330 move one, larger ones two, except exactly 550,
		// which moves one.
		if (shift > widthLayoutElement / 2) {
			int numberOfElements = 1;
			if (shift > widthLayoutElement && shift < widthLayoutElement * 1.5f) {
				numberOfElements = 1;
			}

			if (shift > widthLayoutElement * 1.5 && shift < widthLayoutElement * 2.5f) {
				numberOfElements = 2;
			}

			if (shift > widthLayoutElement * 2.5f) {
				numberOfElements = 2;
			}

			if (numberOfElements == 0) {				
				numberOfElements = 1;
			}

			// Left swipe: the first numberOfElements children go to the end and the root moves
			// right by as many steps, so the visible items stay put before easing.
			if (direction == DIRECTION_TYPE.LEFT) {
				needToWaitFrame = true;
				updateListItems ();

				Vector2 prevPositionItemsRoot = ItemsRoot.anchoredPosition;
				List<GameObject> listItemsGameobject = new List<GameObject> ();
				for (int i = 0; i < elementsCount; i++) {
					Transform item = listItems [i];
					listItemsGameobject.Add (item.gameObject);
				}

				// last starts one past the final index, so each moved child lands at the end of
				// the sibling order.
				int last = elementsCount - numberOfElements + 1; 
				for (int i = 0; i < numberOfElements; i++) {
					listItemsGameobject [i].transform.SetSiblingIndex (last);
					last++;
				}
				updateListItems ();
				ItemsRoot.anchoredPosition = new Vector2 (prevPositionItemsRoot.x + widthLayoutElement * numberOfElements, prevPositionItemsRoot.y);
				newPosition = startPosition;

				// Chooses the easing direction toward startPosition from where the reorder left
				// the root. Example: step 220, left swipe of 300 leaves the root at start - 80,
				// and 300 - 220 > 0 picks ShiftRight.
				if (Mathf.Abs (shift) - widthLayoutElement * numberOfElements < 0) {
					StartCoroutine (ShiftLeft (newPosition));
				} else {
					StartCoroutine (ShiftRight (newPosition));
				}

			} else {
				needToWaitFrame = true;
				updateListItems ();

				Vector2 currentPosition = ItemsRoot.anchoredPosition;
				List<GameObject> listItemsGameobject = new List<GameObject> ();
				for (int i = 0; i < elementsCount; i++) {
					Transform item = listItems [i];
					listItemsGameobject.Add (item.gameObject);
				}

				// Right swipe mirror: the last numberOfElements children move to the front and the
				// root moves left by as many steps.
				int last = 0; 
				for (int i = elementsCount - numberOfElements; i < elementsCount; i++) {
					listItemsGameobject [i].transform.SetSiblingIndex (last);					
					last++;
				}
				updateListItems ();
				ItemsRoot.anchoredPosition = new Vector2 (currentPosition.x - widthLayoutElement * numberOfElements, currentPosition.y);
				newPosition = startPosition;



				if (Mathf.Abs (shift) - widthLayoutElement * numberOfElements > 0) {
					StartCoroutine (ShiftLeft (newPosition));
				} else {
					StartCoroutine (ShiftRight (newPosition));
				}
			}
		} else {
			// Short shift: no reorder; the root eases back opposite to the swipe to where the
			// gesture began.
			newPosition = startPosition;
			if (direction == DIRECTION_TYPE.LEFT) {
				StartCoroutine (ShiftRight (newPosition));
			} else {
				StartCoroutine (ShiftLeft (newPosition));
			}
		}
	}

	IEnumerator ShiftRight (float newPosition)
	{
		isShifting = true;
		// Lerp with t = deltaTime * speed closes that fraction of the gap per frame, 5% at 60 fps
		// with speed 3, so motion slows near the target; within 1 unit it snaps.
		while (ItemsRoot.anchoredPosition.x + 1 < newPosition) {
			Vector2 currentPosition = ItemsRoot.anchoredPosition;

			Vector2 posNew = new Vector2 (newPosition, ItemsRoot.anchoredPosition.y);
			Vector2 newPos = Vector2.Lerp (currentPosition, posNew, Time.deltaTime * speed);
			ItemsRoot.anchoredPosition = newPos;
			yield return new WaitForEndOfFrame ();
		}

		ItemsRoot.anchoredPosition = new Vector2 (newPosition, ItemsRoot.anchoredPosition.y);
		isShifting = false;
	}

	IEnumerator ShiftLeft (float newPosition)
	{
		isShifting = true;
		while (ItemsRoot.anchoredPosition.x - 1 > newPosition) {
			Vector2 currentPosition = ItemsRoot.anchoredPosition;

			Vector2 posNew = new Vector2 (newPosition, ItemsRoot.anchoredPosition.y);
			Vector2 newPos = Vector2.Lerp (currentPosition, posNew, Time.deltaTime * speed);
			ItemsRoot.anchoredPosition = newPos;
			yield return new WaitForEndOfFrame ();
		}

		ItemsRoot.anchoredPosition = new Vector2 (newPosition, ItemsRoot.anchoredPosition.y);
		isShifting = false;
	}
}
