using UnityEngine;

public class OrderInSortingLayer : MonoBehaviour
{

    public int orderLayer;
	// Use this for initialization
	void Start () {
        // The object must carry a Canvas, or the assignment below throws on Start.
        var canvas = gameObject.GetComponent<Canvas>();


        // Applied once at Start, so later edits to orderLayer have no effect.
        canvas.sortingOrder = orderLayer;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
