/*
 * Moves one confetti piece down the screen with sideways jitter. Start picks a random sprite,
 * color and fall speed, and Update shifts the local position on every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Confetti : MonoBehaviour {

    public List<Sprite> listSprite;
    public List<Color> listColor;

    Vector3 startPosition;

    float speedMovingDown;
    float randomDirection;

    public float minSpeedDown = 25;
    public float maxSpeedDown = 50;

    public float minShiftToward = -15;
    public float maxShiftToward = 15;

    public Vector3 GetStartPosition
    {
        get{ return startPosition;}
    }


	void Start ()
    {
        startPosition = transform.position;
        speedMovingDown = Random.Range(minSpeedDown, maxSpeedDown);
        // The integer overload of Random.Range excludes its maximum, so every list index can be
        // picked. An empty list throws here.
        gameObject.GetComponent<UnityEngine.UI.Image>().sprite = listSprite[Random.Range(0, listSprite.Count)];
        gameObject.GetComponent<UnityEngine.UI.Image>().color = listColor[Random.Range(0, listColor.Count)];
	}
	
	void Update ()
    {
        randomDirection = Random.Range(minShiftToward, maxShiftToward);
        // A speed of 30 and a 0.02 s frame give a 6-unit drop, and the sideways shift is rolled
        // again on each frame.
        transform.localPosition = new Vector3(transform.localPosition.x + Time.deltaTime * randomDirection * 10, transform.localPosition.y - Time.deltaTime * speedMovingDown * 10, transform.localPosition.z);
	}

}
