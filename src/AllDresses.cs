/*
 * Holds a catalog of dresses in nine categories, each kept twice: a public array and a private
 * working list. Init copies each non-null array into its list; AddNewDress, UpdateDress,
 * DeleteDress and UpdateDressVisibility pick a list by the dress's type and edit only that list,
 * and AddDressesToArray writes every list back to its array. GetDress and the GetMinSquares
 * methods read only the arrays, so added, replaced or removed dresses appear there only after
 * AddDressesToArray. The counting methods treat ids ending in "W" as white, and GetDressId issues
 * ids ending in "E".
 */
using System.Collections.Generic;
using UnityEngine;
public class AllDresses
{
	/// <summary>
	/// Working lists edited by the add, update and delete methods; each starts empty and keeps that
	/// state until Init finds a non-null array for it.
	/// </summary>
	List<Dress> LongBottomsList = new List<Dress> ();
	List<Dress> LongTopsList = new List<Dress> ();
	List<Dress> LongShoesList = new List<Dress> ();
	List<Dress> MediumTopsList = new List<Dress> ();
	List<Dress> ShortTopsList = new List<Dress> ();
	List<Dress> ShortShoesList = new List<Dress> ();
	List<Dress> ShortBottomsList = new List<Dress> ();
	List<Dress> NecklaceList = new List<Dress> ();
	List<Dress> AccessoriesList = new List<Dress> ();

	/// <summary>
	/// Arrays read by GetDress and the GetMinSquares methods; none of those checks for null, so
	/// each array must be set before they are called.
	/// </summary>
	public Dress[] LongBottoms {
		get;
		set;
	}

	public Dress[] LongTops {
		get;
		set;
	}

	public Dress[] LongShoes {
		get;
		set;
	}

	public Dress[] MediumTops {
		get;
		set;
	}

	public Dress[] ShortTops {
		get;
		set;
	}

	public Dress[] ShortShoes {
		get;
		set;
	}

	public Dress[] ShortBottoms {
		get;
		set;
	}

	public Dress[] Necklace {
		get;
		set;
	}

	public Dress[] Accessories {
		get;
		set;
	}

	/// <summary>
	/// Copying makes a new list but not new dresses: list and array share each Dress object, so a
	/// property change made through a list, as FindDressAndUpdateVisibility makes, shows in the
	/// array at once, while adding, removing or replacing a list entry does not. A null array
	/// leaves its list as it was. Calling Init again drops list edits not yet written back by
	/// AddDressesToArray.
	/// </summary>
	public void Init() {

		if (LongBottoms != null) {
			LongBottomsList = new List<Dress> (LongBottoms);
		}
		
		if (LongTops != null) {
			LongTopsList = new List<Dress> (LongTops);
		}
		
		if (LongShoes != null) {
			LongShoesList = new List<Dress> (LongShoes);
		}
		
		if (MediumTops != null) {
			MediumTopsList = new List<Dress> (MediumTops);
		}
		
		if (ShortTops != null) {
			ShortTopsList = new List<Dress> (ShortTops);
		}
		
		if (ShortShoes != null) {
			ShortShoesList = new List<Dress> (ShortShoes);
		}
		
		if (ShortBottoms != null) {
			ShortBottomsList = new List<Dress> (ShortBottoms);
		}
		
		if (Necklace != null) {
			NecklaceList = new List<Dress> (Necklace);
		}
		
		if (Accessories != null) {
			AccessoriesList = new List<Dress> (Accessories);
		}
	}

	/// <summary>
	/// Searches the arrays in a fixed category order and returns the first dress whose id equals
	/// dressId, so a duplicate id in a later category is never reached. With no match it returns a
	/// fresh Dress with dressId "0" and type 10 rather than null.
	/// </summary>
	public Dress GetDress(string dressId) {
		for (int ctr=0; ctr<LongBottoms.Length; ctr++) {
			if (dressId.Equals (LongBottoms[ctr].dressId)) {
				return LongBottoms[ctr];
			}
		}
		
		for (int ctr=0; ctr<LongTops.Length; ctr++) {
			if (dressId.Equals (LongTops[ctr].dressId)) {
				return LongTops[ctr];
			}
		}
		
		for (int ctr=0; ctr<LongShoes.Length; ctr++) {
			if (dressId.Equals (LongShoes[ctr].dressId)) {
				return LongShoes [ctr];
			}
		}
		
		for (int ctr=0; ctr<MediumTops.Length; ctr++) {
			if (dressId.Equals (MediumTops[ctr].dressId)) {
				return MediumTops [ctr];
			}
		}
		
		for (int ctr=0; ctr<ShortTops.Length; ctr++) {
			if (dressId.Equals (ShortTops[ctr].dressId)) {
				return ShortTops [ctr];
			}
		}
		
		for (int ctr=0; ctr<ShortShoes.Length; ctr++) {
			if (dressId.Equals (ShortShoes[ctr].dressId)) {
				return ShortShoes [ctr];
			}
		}
		
		for (int ctr=0; ctr<ShortBottoms.Length; ctr++) {
			if (dressId.Equals (ShortBottoms[ctr].dressId)) {
				return ShortBottoms [ctr];
			}
		}
		
		for (int ctr=0; ctr<Necklace.Length; ctr++) {
			if (dressId.Equals (Necklace[ctr].dressId)) {
				return Necklace [ctr];
			}
		}
		
		for (int ctr=0; ctr<Accessories.Length; ctr++) {
			if (dressId.Equals (Accessories[ctr].dressId)) {
				return Accessories [ctr];
			}
		}
		
		return new Dress ();
	}

	/// <summary>
	/// Always overwrites dress.dressId with a new id from GetDressId, even when the type matches no
	/// case; in that default case the dress is stored nowhere.
	/// </summary>
	public void AddNewDress(Dress dress)
	{
		DressType type = (DressType)dress.type;
		Debug.Log ("Adding dress type " + type.ToString ());
		dress.dressId = GetDressId ();
		switch (type) {
		case DressType.Accessories:			
			AccessoriesList.Add (dress);
			break;
		case DressType.LongBottoms:		
			LongBottomsList.Add (dress);
			break;
		case DressType.LongShoes:
			LongShoesList.Add (dress);
			break;
		case DressType.LongTops:
			LongTopsList.Add (dress);
			break;
		case DressType.MediumTops:
			MediumTopsList.Add (dress);
			break;
		case DressType.Necklace:
			NecklaceList.Add (dress);
			break;
		case DressType.ShortBottoms:
			ShortBottomsList.Add (dress);
			break;
		case DressType.ShortShoes:
			ShortShoesList.Add (dress);
			break;
		case DressType.ShortTops:
			ShortTopsList.Add (dress);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Looks only in the list chosen by dress.type; if no entry there has the same dressId, nothing
	/// changes.
	/// </summary>
	public void UpdateDress(Dress dress) {
		DressType type = (DressType)dress.type;
		switch (type) {
		case DressType.Accessories:
			FindDressAndUpdate(ref AccessoriesList, dress);
			break;
		case DressType.LongBottoms:
			FindDressAndUpdate(ref LongBottomsList, dress);
			break;
		case DressType.LongShoes:
			FindDressAndUpdate(ref LongShoesList, dress);			
			break;
		case DressType.LongTops:
			FindDressAndUpdate(ref LongTopsList, dress);
			break;
		case DressType.MediumTops:
			FindDressAndUpdate(ref MediumTopsList, dress);
			break;
		case DressType.Necklace:
			FindDressAndUpdate(ref NecklaceList, dress);
			break;
		case DressType.ShortBottoms:
			FindDressAndUpdate(ref ShortBottomsList, dress);
			break;
		case DressType.ShortShoes:
			FindDressAndUpdate(ref ShortShoesList, dress);
			break;
		case DressType.ShortTops:
			FindDressAndUpdate(ref ShortTopsList, dress);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only the type and id are used; FindDressAndDelete removes nothing unless the id ends in "E".
	/// </summary>
	public void DeleteDress(Dress dress) {
		DressType type = (DressType)dress.type;
		string dressId = dress.dressId;
		switch (type) {
		case DressType.Accessories:
			FindDressAndDelete(ref AccessoriesList, dressId);
			break;
		case DressType.LongBottoms:
			FindDressAndDelete(ref LongBottomsList, dressId);
			break;
		case DressType.LongShoes:
			FindDressAndDelete(ref LongShoesList, dressId);			
			break;
		case DressType.LongTops:
			FindDressAndDelete(ref LongTopsList, dressId);
			break;
		case DressType.MediumTops:
			FindDressAndDelete(ref MediumTopsList, dressId);
			break;
		case DressType.Necklace:
			FindDressAndDelete(ref NecklaceList, dressId);
			break;
		case DressType.ShortBottoms:
			FindDressAndDelete(ref ShortBottomsList, dressId);
			break;
		case DressType.ShortShoes:
			FindDressAndDelete(ref ShortShoesList, dressId);
			break;
		case DressType.ShortTops:
			FindDressAndDelete(ref ShortTopsList, dressId);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Picks the list by d.type and hands d's id to FindDressAndUpdateVisibility, which changes the
	/// matching dress in place.
	/// </summary>
	public void UpdateDressVisibility(Dress d, bool visibility) {
		DressType type = (DressType)d.type;
		string dressId = d.dressId;
		switch (type) {
		case DressType.Accessories:
			FindDressAndUpdateVisibility (ref AccessoriesList, dressId);
			break;
		case DressType.LongBottoms:
			FindDressAndUpdateVisibility(ref LongBottomsList, dressId);
			break;
		case DressType.LongShoes:
			FindDressAndUpdateVisibility(ref LongShoesList, dressId);			
			break;
		case DressType.LongTops:
			FindDressAndUpdateVisibility(ref LongTopsList, dressId);
			break;
		case DressType.MediumTops:
			FindDressAndUpdateVisibility(ref MediumTopsList, dressId);
			break;
		case DressType.Necklace:
			FindDressAndUpdateVisibility (ref NecklaceList, dressId);
			break;
		case DressType.ShortBottoms:
			FindDressAndUpdateVisibility(ref ShortBottomsList, dressId);
			break;
		case DressType.ShortShoes:
			FindDressAndUpdateVisibility(ref ShortShoesList, dressId);
			break;
		case DressType.ShortTops:
			FindDressAndUpdateVisibility(ref ShortTopsList, dressId);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Each white dress adds a fixed weight for its category: 8 per long top, 6 per long bottom or
	/// medium top, 4 per short top or short bottom, 2 per accessory or long shoe, 1 per short shoe.
	/// </summary>
	public int GetMinSquaresForAllWhites() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<Accessories.Length; ctr++) {
			if (Accessories[ctr].dressId.EndsWith ("W"))
				numOfSquares += 2;
		}
		for (int ctr=0; ctr<LongBottoms.Length; ctr++) {
			if (LongBottoms[ctr].dressId.EndsWith ("W"))
				numOfSquares += 6;
		}
		for (int ctr=0; ctr<LongShoes.Length; ctr++) {
			if (LongShoes[ctr].dressId.EndsWith ("W"))
				numOfSquares += 2;
		}
		for (int ctr=0; ctr<LongTops.Length; ctr++) {
			if (LongTops[ctr].dressId.EndsWith ("W"))
				numOfSquares += 8;
		}
		for (int ctr=0; ctr<MediumTops.Length; ctr++) {
			if (MediumTops[ctr].dressId.EndsWith ("W"))
				numOfSquares += 6;
		}
		for (int ctr=0; ctr<ShortBottoms.Length; ctr++) {
			if (ShortBottoms[ctr].dressId.EndsWith ("W"))
				numOfSquares += 4;
		}
		for (int ctr=0; ctr<ShortShoes.Length; ctr++) {
			if (ShortShoes[ctr].dressId.EndsWith ("W"))
				numOfSquares++;
		}
		for (int ctr=0; ctr<ShortTops.Length; ctr++) {
			if (ShortTops[ctr].dressId.EndsWith ("W"))
				numOfSquares += 4;
		}
		// Adding one before rounding up to a power of two makes the result always exceed the sum:
		// two white long tops give 16, 17 rounds to 32; with no white dresses NextPowerOfTwo(1)
		// returns 1.
		numOfSquares = Mathf.NextPowerOfTwo (numOfSquares + 1);
		return numOfSquares;
	}

	/// <summary>
	/// Same weight and rounding, limited to long bottoms: three white ones give 18, and 19 rounds
	/// up to 32.
	/// </summary>
	public int GetMinSquaresForWhiteLongBottoms() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<LongBottoms.Length; ctr++) {
			if (LongBottoms[ctr].dressId.EndsWith ("W"))
				numOfSquares += 6;
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// One white short bottom gives 4, and 4 + 1 = 5 rounds up to 8.
	/// </summary>
	public int GetMinSquaresForWhiteShortBottoms() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<ShortBottoms.Length; ctr++) {
			if (ShortBottoms[ctr].dressId.EndsWith ("W"))
				numOfSquares += 4;
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// Mirrors GetMinSquaresForWhiteShortBottoms for short tops, 4 per white item.
	/// </summary>
	public int GetMinSquaresForWhiteShortTops() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<ShortTops.Length; ctr++) {
			if (ShortTops[ctr].dressId.EndsWith ("W"))
				numOfSquares += 4;
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// Necklaces weigh 4 here; one white necklace and one white short shoe give 5, and 6 rounds up
	/// to 8.
	/// </summary>
	public int GetMinSquaresForWhiteAccessories() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<Accessories.Length; ctr++) {
			if (Accessories[ctr].dressId.EndsWith ("W"))
				numOfSquares += 2;
		}
		for (int ctr=0; ctr<LongShoes.Length; ctr++) {
			if (LongShoes[ctr].dressId.EndsWith ("W"))
				numOfSquares += 2;
		}
		for (int ctr=0; ctr<ShortShoes.Length; ctr++) {
			if (ShortShoes[ctr].dressId.EndsWith ("W"))
				numOfSquares++;
		}
		for (int ctr=0; ctr<Necklace.Length; ctr++) {
			if (Necklace[ctr].dressId.EndsWith ("W"))
				numOfSquares += 4;
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// A dress counts as colored when its id does not end in "W", or when it does and visible is
	/// true. Example: one colored long bottom and one white one with visible false give 6, and 7
	/// rounds up to 8.
	/// </summary>
	public int GetMinSquaresForColoredLongBottoms() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<LongBottoms.Length; ctr++) {
			if (LongBottoms[ctr].dressId.EndsWith ("W")) {
				if(LongBottoms[ctr].visible)
					numOfSquares += 6;
			} else {
				numOfSquares += 6;
			}
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	public int GetMinSquaresForColoredShortTops() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<ShortTops.Length; ctr++) {
			if (ShortTops[ctr].dressId.EndsWith("W")) {
				if(ShortTops[ctr].visible)
					numOfSquares += 4;
			}
			else {
				numOfSquares += 4;
			}
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	public int GetMinSquaresForColoredShortBottoms() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<ShortBottoms.Length; ctr++) {
			if (ShortBottoms[ctr].dressId.EndsWith("W")) {
				if (ShortBottoms[ctr].visible)
					numOfSquares += 4;
			}
			else {
				numOfSquares += 4;
			}
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// Long tops (8) and medium tops (6) share one total: one colored of each gives 14, and 15
	/// rounds up to 16.
	/// </summary>
	public int GetMinSquaresForColoredLongTops() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<LongTops.Length; ctr++) {
			if (LongTops[ctr].dressId.EndsWith ("W")) {
				if (LongTops[ctr].visible)
					numOfSquares += 8;
			} else {
				numOfSquares += 8;
			}
		}
		for (int ctr=0; ctr<MediumTops.Length; ctr++) {
			if (MediumTops[ctr].dressId.EndsWith ("W")) {
				if (MediumTops[ctr].visible)
					numOfSquares += 6;
			} else {
				numOfSquares += 6;
			}
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// Applies the colored rule of GetMinSquaresForColoredLongBottoms over eight categories with
	/// the weights listed at GetMinSquaresForAllWhites.
	/// </summary>
	public int GetMinSquaresForColoredDresses() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<Accessories.Length; ctr++) {
			if (Accessories[ctr].dressId.EndsWith ("W")) {
				if (Accessories[ctr].visible)
					numOfSquares += 2;
			} else {
				numOfSquares += 2;
			}
		}
		for (int ctr=0; ctr<LongBottoms.Length; ctr++) {
			if (LongBottoms[ctr].dressId.EndsWith ("W")) {
				if (LongBottoms[ctr].visible)
					numOfSquares += 6;
			} else {
				numOfSquares += 6;
			}
		}
		for (int ctr=0; ctr<LongShoes.Length; ctr++) {
			if (LongShoes[ctr].dressId.EndsWith ("W")) {
				if (LongShoes[ctr].visible)
					numOfSquares += 2;
			} else {
				numOfSquares += 2;
			}
		}
		for (int ctr=0; ctr<LongTops.Length; ctr++) {
			if (LongTops[ctr].dressId.EndsWith ("W")) {
				if (LongTops[ctr].visible)
					numOfSquares += 8;
			} else {
				numOfSquares += 8;
			}
		}
		for (int ctr=0; ctr<MediumTops.Length; ctr++) {
			if (MediumTops[ctr].dressId.EndsWith ("W")) {
				if (MediumTops[ctr].visible)
					numOfSquares += 6;
			} else {
				numOfSquares += 6;
			}
		}
		for (int ctr=0; ctr<ShortBottoms.Length; ctr++) {
			if (ShortBottoms[ctr].dressId.EndsWith ("W")) {
				if (ShortBottoms[ctr].visible)
					numOfSquares += 4;
			} else {
				numOfSquares += 4;
			}
		}
		for (int ctr=0; ctr<ShortShoes.Length; ctr++) {
			if (ShortShoes[ctr].dressId.EndsWith ("W")) {
				if (ShortShoes[ctr].visible)
					numOfSquares++;
			} else {
				numOfSquares ++;
			}
		}
		for (int ctr=0; ctr<ShortTops.Length; ctr++) {
			if (ShortTops[ctr].dressId.EndsWith ("W")) {
				if (ShortTops[ctr].visible)
					numOfSquares += 4;
			} else {
				numOfSquares += 4;
			}
		}
		numOfSquares = Mathf.NextPowerOfTwo (numOfSquares + 1);
		return numOfSquares;
	}

	/// <summary>
	/// Necklaces weigh 4 here, as in GetMinSquaresForWhiteAccessories.
	/// </summary>
	public int GetMinSquaresForColoredAccessories() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<Accessories.Length; ctr++) {
			if (Accessories[ctr].dressId.EndsWith ("W")) {
				if (Accessories[ctr].visible)
					numOfSquares += 2;
			} else {
				numOfSquares += 2;
			}
		}
		for (int ctr=0; ctr<LongShoes.Length; ctr++) {
			if (LongShoes[ctr].dressId.EndsWith ("W")) {
				if (LongShoes[ctr].visible)
					numOfSquares += 2;
			} else {
				numOfSquares += 2;
			}
		}
		for (int ctr=0; ctr<ShortShoes.Length; ctr++) {
			if (ShortShoes[ctr].dressId.EndsWith ("W")) {
				if (ShortShoes[ctr].visible)
					numOfSquares++;
			} else {
				numOfSquares++;
			}
		}
		for (int ctr=0; ctr<Necklace.Length; ctr++) {
			if (Necklace[ctr].dressId.EndsWith ("W")) {
				if (Necklace[ctr].visible)
					numOfSquares += 4;
			} else {
				numOfSquares += 4;
			}
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// White counterpart of GetMinSquaresForColoredLongTops: only ids ending in "W" count, whatever
	/// their visible flag.
	/// </summary>
	public int GetMinSquaresForWhiteLongTops() {
		int numOfSquares = 0;
		for (int ctr=0; ctr<LongTops.Length; ctr++) {
			if (LongTops[ctr].dressId.EndsWith ("W"))
				numOfSquares += 8;
		}
		for (int ctr=0; ctr<MediumTops.Length; ctr++) {
			if (MediumTops[ctr].dressId.EndsWith ("W"))
				numOfSquares += 6;
		}
		return Mathf.NextPowerOfTwo (numOfSquares + 1);
	}

	/// <summary>
	/// Counts ids ending in "W" regardless of visible; a white dress with visible true is also
	/// counted by GetColoredCount, so the two counts can add up to more than list.Length.
	/// </summary>
	public int GetWhiteCount(Dress[] list) {
		int whiteCtr = 0;
		for (int ctr=0; ctr<list.Length; ctr++) {
			if (list[ctr].dressId.EndsWith ("W"))
				whiteCtr++;
		}
		return whiteCtr;
	}

	public int GetColoredCount(Dress[] list) {
		int coloredCtr = 0;
		for (int ctr=0; ctr<list.Length; ctr++) {
			if (list[ctr].dressId.EndsWith ("W")) {
				if(list[ctr].visible)
					coloredCtr++;
			} else {
				coloredCtr++;
			}
		}
		return coloredCtr;
	}

	/// <summary>
	/// Replaces every public array with a fresh snapshot of its list; list edits made afterwards
	/// need another call to reach the arrays.
	/// </summary>
	public void AddDressesToArray() {
		LongBottoms = LongBottomsList.ToArray ();
		LongShoes = LongShoesList.ToArray ();
		LongTops = LongTopsList.ToArray ();
		ShortBottoms = ShortBottomsList.ToArray ();
		ShortShoes = ShortShoesList.ToArray ();
		ShortTops = ShortTopsList.ToArray ();
		Necklace = NecklaceList.ToArray ();
		Accessories = AccessoriesList.ToArray ();
		MediumTops = MediumTopsList.ToArray ();
	}

	/// <summary>
	/// Changes the shared Dress object in place, so the array sees the flag without
	/// AddDressesToArray; only the first entry with the id is touched.
	/// </summary>
	void FindDressAndUpdateVisibility(ref List<Dress> list, string dressId) {
		for (int ctr=0; ctr<list.Count; ctr++) {
			if (list[ctr].dressId.Equals(dressId)) {
				list[ctr].visible = false;
				break;
			}
		}
	}

	/// <summary>
	/// Removes only the first entry whose id matches and ends in "E", keeping the itemName of its
	/// first dress item. After a removal, every dress left in the list must have at least one item,
	/// since each one's dressItems[0] is read. If exactly one remaining dress shares that name it
	/// gets visible = true: with a "W" dress and an "E" dress both using item "skirt", deleting the
	/// "E" one leaves one "skirt", so the "W" dress becomes visible. With two or more left, or no
	/// removal, no flag changes.
	/// </summary>
	void FindDressAndDelete(ref List<Dress> list, string dressId) {
		string dressItemName = string.Empty;
		for (int ctr=0; ctr<list.Count; ctr++) {
			if (list[ctr].dressId.Equals(dressId) && dressId.EndsWith("E"))	{
				dressItemName = list[ctr].dressItems[0].itemName;
				Debug.Log (dressItemName);				
				list.RemoveAt(ctr);
				break;
			}
		}
		int count = 0;		
		// An empty name means nothing was removed or the removed item had an empty name; count
		// then stays 0.
		if (!dressItemName.Equals (string.Empty)) {
			for (int ctr=0; ctr<list.Count; ctr++) {
				if (list [ctr].dressItems [0].itemName.Equals (dressItemName)) {
					++count;
				}
			}
		}
		Debug.Log ("count : " + count);
		if (count == 1) {
			for (int ctr=0; ctr<list.Count; ctr++) {
				if (list [ctr].dressItems [0].itemName.Equals (dressItemName)) {
					list [ctr].visible = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// String == compares contents; the new object takes the old one's slot, so the public array
	/// keeps the old object until AddDressesToArray.
	/// </summary>
	void FindDressAndUpdate(ref List<Dress> list, Dress dress) {
		for (int ctr=0; ctr<list.Count; ctr++) {
			if (list[ctr].dressId == dress.dressId) {
				list[ctr] = dress;
				break;
			}
		}
	}

	/// <summary>
	/// Whole seconds since the Unix epoch in UTC, cast to uint, followed by "E": 1000 seconds gives
	/// "1000E". Two ids made within the same second are equal, and the update and delete helpers
	/// act only on the first match.
	/// </summary>
	string GetDressId()
	{
		uint unixTime = (uint)(System.DateTime.UtcNow.Subtract (new System.DateTime (1970, 1, 1))).TotalSeconds;
		string dressId = unixTime + "E";
		return dressId;
	}
}
