/*
 * Records one change on a dress: either a previous detail texture name with its sprite renderer,
 * or an embellishment's transform name.
 */
using UnityEngine;

public struct ActionDoneOnDress{
	public string previousDetailTexName;
	public SpriteRenderer itemId;
	public string embel;

	public ActionDoneOnDress(string str, SpriteRenderer rend) {
		previousDetailTexName = str;
		itemId = rend;
		embel = string.Empty;
	}

	/// <summary>
	/// This form keeps only the transform's name; the texture name is empty and the renderer is
	/// null.
	/// </summary>
	public ActionDoneOnDress(Transform t) {
		previousDetailTexName = string.Empty;
		itemId = null;
		embel = t.name;
	}
}
