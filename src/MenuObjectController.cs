using UnityEngine;

/// <summary>
/// Holds references to the menu's parent objects and the two animation end points; it has no
/// behaviour of its own.
/// </summary>
public class MenuObjectController : MonoBehaviour
{

    public GameObject adsParent;

    public GameObject levelsParent;

    public GameObject buttonsParent;

    public GameObject menuParent;

    public GameObject personageParent;

    public GameObject lettersParent;

    public GameObject leftPointAnim; 

    public GameObject rightPointAnim;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
