using UnityEngine;

/// <summary>
/// Uses the shared symbol glide with no behaviour of its own.
/// </summary>
public class LetterSymbols : AnimSymbolBase
{

	// Use this for initialization
	void Start () {
        base.Start();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
