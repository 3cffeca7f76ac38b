/*
 * Holds per-slot material override data: SlotOverrideStatus maps Spine slots to an override flag
 * next to one override material, and SlotMaterial pairs a slot with its original and overridden
 * materials.
 */
using UnityEngine;
using Spine;
using System.Collections.Generic;

public class SlotOverrideStatus
{
	public Dictionary<Spine.Slot, bool> overrideInfo;
	public Material overrideMaterial;
	
	public SlotOverrideStatus()
	{
		
		overrideInfo = new Dictionary<Spine.Slot, bool>();
	}
	
	public bool IsOverriden(Spine.Slot slot)
	{
		// A slot absent from the map counts as not overridden.
		return overrideInfo.ContainsKey(slot) && overrideInfo[slot];
	}
	
	public void OverrideFlag(Spine.Slot slot, bool flag)
	{
		if(overrideInfo.ContainsKey(slot))
			overrideInfo[slot] = flag;
		else
			overrideInfo.Add(slot, flag);
	}
}

public class SlotMaterial 
{


		
	
	public Slot slot;
	public Material OriginalMaterial;
	public Material OverridenMaterial;
	
	public SlotMaterial()
	{
	}


	private void CreateOverridenMaterial()
	{
		
	}

}
