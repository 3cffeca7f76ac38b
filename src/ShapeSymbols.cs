using UnityEngine;

/// <summary>
/// Symbol type with no behaviour of its own beyond AnimSymbolBase.
/// </summary>
public class ShapeSymbols : AnimSymbolBase 
{
	// Use this for initialization
	void Start () 
	{
		base.Start ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
