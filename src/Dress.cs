/*
 * Data classes for a dress: a Dress groups DressItem parts with a lock flag, purchase id,
 * visibility and an int type that AllDresses casts to DressType; each DressItem carries a name,
 * texture and three position and scale pairs; each Embelishments carries a name, 3D position and
 * blend flag. Positions and scales are stored as separate float properties and rebuilt into
 * Vector3 on request.
 */
using UnityEngine;
public class Dress
{
	/// <summary>
	/// Placeholder state: id "0" and type 10, with dressItems left null.
	/// </summary>
	public Dress()
	{
		this.dressId = "0";
		this.type = 10;
	}

	/// <summary>
	/// Leaves dressId null and visible false; AllDresses.AddNewDress assigns the id. The purchase
	/// argument is stored as locked.
	/// </summary>
	public Dress(DressItem[] items, bool purchase, int iapId, DressType t)
	{
		this.dressItems = items;
		this.locked = purchase;
		this.iapId = iapId;
		this.type = (int)t;
	}

	public string dressId {
		get;
		set;
	}
	
	public DressItem[] dressItems {
		get;
		set;
	}
	
	public bool locked {
		get;
		set;
	}

	public bool visible {
		get;
		set;
	}
	
	public int iapId {
		get;
		set;
	}

	public int type {
		get;
		set;
	}
}

public class DressItem
{

	public DressItem()
	{
	}
	
	/// <summary>
	/// Splits each Vector2 into two float properties, which the accessor methods below rebuild.
	/// </summary>
	public DressItem (string name, string tex, Vector2 siloPos, Vector2 siloScale, Vector2 boxPos, Vector2 boxScale, Vector2 dollPos, Vector2 dollScale, Embelishments[] embels) {
		this.itemName = name;
		this.appliedTexture = tex;
		this.Embels = embels;
		this.siloX = siloPos.x;
		this.siloY = siloPos.y;
		this.siloScaleX = siloScale.x;
		this.siloScaleY = siloScale.y;
		this.boxX = boxPos.x;
		this.boxY = boxPos.y;		
		this.boxScaleX = boxScale.x;
		this.boxScaleY = boxScale.y;		
		this.dollX = dollPos.x;
		this.dollY = dollPos.y;
		this.dollScaleX = dollScale.x;
		this.dollScaleY = dollScale.y;
	}

	public string itemName {
		get;
		set;
	}
	
	public string appliedTexture {
		get;
		set;
	}

	public Embelishments[] Embels;
	
	public float siloX {
		get;
		set;
	}
	
	public float siloY {
		get;
		set;
	}

	public float siloScaleX {
		get;
		set;
	}
	
	public float siloScaleY {
		get;
		set;
	}
	
	public float boxX {
		get;
		set;
	}
	
	public float boxY {
		get;
		set;
	}

	public float boxScaleX {
		get;
		set;
	}
	
	public float boxScaleY {
		get;
		set;
	}
	
	public float dollX {
		get;
		set;
	}
	
	public float dollY {
		get;
		set;
	}

	public float dollScaleX {
		get;
		set;
	}
	
	public float dollScaleY {
		get;
		set;
	}
	
	/// <summary>
	/// Positions come back with z = 0 and scales with z = 1, so a scale never collapses the third
	/// axis to zero.
	/// </summary>
	public Vector3 SiloPosition() {
		return new Vector3 (this.siloX, this.siloY, 0.0f);
	}

	public Vector3 SiloScale() {
		return new Vector3 (this.siloScaleX, this.siloScaleY, 1.0f);
	}
	
	public Vector3 BoxPosition() {
		return new Vector3 (this.boxX, this.boxY, 0.0f);
	}

	public Vector3 BoxScale() {
		return new Vector3 (this.boxScaleX, this.boxScaleY, 1.0f);
	}
	
	public Vector3 DollPosition() {
		return new Vector3 (this.dollX, this.dollY, 0.0f);
	}

	public Vector3 DollScale() {
		return new Vector3 (this.dollScaleX, this.dollScaleY, 1.0f);
	}
}

public class Embelishments
{
	public Embelishments()
	{
	}
	
	/// <summary>
	/// Unlike DressItem, keeps the z coordinate, which Position returns unchanged.
	/// </summary>
	public Embelishments (string name, Vector3 pos, bool blend) {
		this.EmbelName = name;
		this.PosX = pos.x;
		this.PosY = pos.y;
		this.PosZ = pos.z;
		this.Blend = blend;
	}

	public string EmbelName {
		get;
		set;
	}
	
	public float PosX {
		get;
		set;
	}
	
	public float PosY {
		get;
		set;
	}
	
	public float PosZ {
		get;
		set;
	}
	
	public bool Blend {
		get;
		set;
	}
	
	public Vector3 Position() {
		return new Vector3 (this.PosX, this.PosY, this.PosZ);
	}	
}
