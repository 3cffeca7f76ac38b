/*
 * Places a symbol image at one of two inspector-set local positions and scales, depending on
 * whether its symbol is done.
 */
using UnityEngine;

public class SymbolImageC : MonoBehaviour
{

	public Vector3 passedSymbolPosition = new Vector3(0.5f, 0.15f, 0);
	public Vector3 notPassedSymbolPosition = new Vector3(0f, 0.15f, 0);

	public Vector3 passedSymbolScale = new Vector3(0.3f, 0.3f, 1);
	public Vector3 notPassedSymbolScale = new Vector3(0.3f, 0.3f, 1);

	/// <summary>
	/// With the defaults only x changes, from 0 to 0.5, since both scales are 0.3.
	/// </summary>
	public void setImage (bool isSymbolDone) {
		if (isSymbolDone) {
			transform.localPosition = passedSymbolPosition;
			transform.localScale = passedSymbolScale;
		
		} else {
			transform.localPosition = notPassedSymbolPosition;
			transform.localScale = notPassedSymbolScale;
		}
	}

}
