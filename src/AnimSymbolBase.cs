/*
 * Slides a symbol sideways between two points and drives its Spine skeleton animation. The public
 * moveToRight and moveToLeft read the left and right symbol anchors from the scene's Menu, which
 * Start finds. They hand the parent object to a coroutine that puts it at the start point, adds
 * deltaTime times speedDefault to x each frame, snaps it to the end point and hides the parent.
 * isMoving is the shared flag: the coroutine raises it at the start and clears it at the end, and
 * while it is false the loop waits in place. The other helpers switch animations, read clip
 * lengths and set the facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimSymbolBase : MonoBehaviour
{
    public enum TYPE_SYMBOL
    {
        UNKNOWN,
        LETTER,
        NUMBER,
        SHAPE
    }

    [SerializeField]
    protected SkeletonAnimation animation;

    /// <summary>
    /// When set, each move first turns the object along its direction: y angle 180 for a move to
    /// the right, 0 for a move to the left.
    /// </summary>
    [SerializeField]
    protected bool needRotate;

    [SerializeField]
    public TYPE_SYMBOL type;

    [SerializeField]
    protected float speedDefault = 2f;

    protected Menu menu;

    protected bool isMoving;

    public bool IsMoving
    {
        get
        {
            return isMoving;
        }
    }

	// Use this for initialization
	public void Start () {
        menu = FindObjectOfType<Menu>();
    }
	
	// Update is called once per frame
	public void Update () {
		
	}

    /// <summary>
    /// Needs menu from Start; moves the parent object rather than this one, from the Menu's left
    /// symbol anchor to its right one.
    /// </summary>
    public void moveToRight()
    {
        moveToRight(gameObject.transform.parent.gameObject, menu.LeftSymbolPosition.transform.position, menu.RightSymbolPosition.transform.position);
    }

    public void moveToLeft()
    {
        moveToLeft(gameObject.transform.parent.gameObject, menu.RightSymbolPosition.transform.position, menu.LeftSymbolPosition.transform.position);
    }

    /// <summary>
    /// timeScale and loop are assigned before AnimationName, which starts the clip, and the Update
    /// call applies the change in the same frame.
    /// </summary>
    protected void setSkeletonAnimation(string name, bool loop, float timeScale = 1f)
    {
        animation.timeScale = timeScale;
        animation.loop = loop;
        animation.AnimationName = name;

        animation.Update();

    }

    /// <summary>
    /// The first clip with this exact name wins; with no match the result stays 0.
    /// </summary>
    protected float getLengthAnimationClip(string animationClipName)
    {
        float length = 0;

        foreach (var clip in animation.skeletonDataAsset.controller.animationClips)
        {

            if (clip.name == animationClipName)
            {

                length = clip.length;

                break;

            }

        }

        return length;
    }

    protected void cangeRotation()
    {

        Vector3 rotation = transform.eulerAngles;
        rotation.y = transform.eulerAngles.y + 180;
        transform.eulerAngles = rotation;

    }

    protected void cangeRotation(float angle)
    {

        Vector3 rotation = transform.eulerAngles;
        rotation.y = angle;
        transform.eulerAngles = rotation;

    }


    protected void moveToRight(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        StartCoroutine(MoveToRight(symbol, startPos, endPos));
    }

    protected void moveToLeft(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        StartCoroutine(MoveToLeft(symbol, startPos, endPos));
    }

    private IEnumerator MoveToRight(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        isMoving = true;

        if (needRotate)
        {
            cangeRotation(180);
        }

        // Starts at startPos wherever the object was; at speed 2, going from x −5 to x 5 takes
        // about five seconds.
        symbol.transform.position = startPos;
        while (symbol.transform.position.x < endPos.x)
        {
            // Clearing isMoving mid-move pauses the slide rather than ending it.
            if (isMoving)
            {
                Vector3 newPos = new Vector3(symbol.transform.position.x + Time.deltaTime * speedDefault, symbol.transform.position.y, symbol.transform.position.z);
                symbol.transform.position = newPos;
            }
            yield return new WaitForEndOfFrame();
        }
        // The last step usually overshoots, so the position snaps to endPos; this object's parent
        // is then hidden, even when symbol is another object.
        symbol.transform.position = endPos;
        isMoving = false;
        transform.parent.gameObject.SetActive(false);
    }

    private IEnumerator MoveToLeft(GameObject symbol, Vector3 startPos, Vector3 endPos)
    {
        isMoving = true;

        if (needRotate)
        {
            cangeRotation(0);
        }

        symbol.transform.position = startPos;
        while (symbol.transform.position.x > endPos.x)
        {
            if (isMoving)
            {
                Vector3 newPos = new Vector3(symbol.transform.position.x - Time.deltaTime * speedDefault, symbol.transform.position.y, symbol.transform.position.z);
                symbol.transform.position = newPos;
            }
            yield return new WaitForEndOfFrame();
        }
        symbol.transform.position = endPos;
        isMoving = false;
        transform.parent.gameObject.SetActive(false);
    }
}
