/*
 * Holds fabrics as an array of entries with a name, purchase id and lock flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllFabrics
{
	public AllFabrics() {}

	public AllFabrics(FabricsItem[] items){
		this.FabricItems = items;
	}
	
	public FabricsItem[] FabricItems {
		get; set;
	}

	/// <summary>
	/// Copies the array into a new list, appends, and stores a new array; a null array counts as
	/// empty.
	/// </summary>
	public void AddFabric(FabricsItem item){
		List<FabricsItem> list = new List<FabricsItem>();
		if(FabricItems != null)
		for(int i = 0; i < FabricItems.Length; i++)
			list.Add(FabricItems[i]);
		list.Add(item);
		this.FabricItems = list.ToArray();
	}
}

public class FabricsItem
{
	public FabricsItem() {}

	public FabricsItem(int id, string name, bool locked) {
		FabricName = name;
		IAPID = id;
		Locked = locked;
	}

	public string FabricName {
		get; set;
	}

	public int IAPID {
		get; set;
	}
	
	public bool Locked {
		get; set;
	}
}
