using UnityEngine;

/// <summary>
/// Holds a left and right reference object and has no behaviour of its own.
/// </summary>
public class ObjectPosition : MonoBehaviour
{

    public GameObject leftPosition;

    public GameObject rightPosition;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
