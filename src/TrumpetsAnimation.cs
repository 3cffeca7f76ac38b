using UnityEngine;

/// <summary>The trumpets of the three-star win: their object's Animation plays its clip.</summary>
public class TrumpetsAnimation : MonoBehaviour
{
    public void StartAnimation()
    {
        GetComponent<Animation>().Play();
    }
}
