// Stand-in for the SpriteMask component of an asset-store sprite-masking package: nothing is drawn,
// so the mask only shows its sprite on its own renderer and records which sprite renderers it clips.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteMask : MonoBehaviour
{
	public enum Type { Sprite }

	public Type type;
	public Sprite sprite;
	List<SpriteRenderer> clipped = new List<SpriteRenderer>();

	/// <summary>
	/// The sprite renderers marked as clipped by this mask.
	/// </summary>
	public IList<SpriteRenderer> clippedRenderers { get { return clipped.FindAll(r => r != null); } }

	public void updateMask()
	{
		GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public void update()
	{
		updateMask();
	}

	public void updateSprites()
	{
		updateSprites(transform);
	}

	public void updateSprites(Transform t)
	{
		SpriteRenderer own = GetComponent<SpriteRenderer>();
		List<Transform> todo = new List<Transform> { t };
		for (int i = 0; i < todo.Count; i++)
		{
			SpriteRenderer r = todo[i].GetComponent<SpriteRenderer>();
			if (r != null && r != own && !clipped.Contains(r)) clipped.Add(r);
			for (int c = 0; c < todo[i].childCount; c++) todo.Add(todo[i].GetChild(c));
		}
	}
}
