/*
 * Swaps the materials of chosen Spine slots for copies drawn with another shader. Awake builds the
 * state, Start registers this component with the shared SubmeshMaterialOverrider and turns on the
 * overrides listed in disabledAtStart, SetBoneOverride sets per-slot flags through SlotMapping,
 * and GetOverridenMaterial returns a slot's material from those flags. OnDestroy unregisters and
 * destroys the cached copies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

[System.Serializable]
[RequireComponent(typeof(SkeletonAnimation))]
public class SpineMeshUtils : MonoBehaviour {
	[SerializeField]private Shader overridenShader;
	[SerializeField]public BoneSlotsMapping[] SlotMapping;
	[SerializeField]public List<string> disabledAtStart = new List<string>();
	[SerializeField]public string baseName;
	
	[System.Serializable]
	public class BoneSlotsMapping{
		public string boneName;
		public List<string> slotsList;
		
	}
	
	
	SkeletonRenderer spineAnimation;
	SubmeshMaterialOverrider matOverrider;
	
	private Dictionary<string,bool> slotOverridenStatus;
	/// <summary>
	/// Keyed by original material, so every overridden slot that shares a material reuses one copy.
	/// </summary>
	private Dictionary<Material,Material> cachedOverridenMaterials;
		

	private void Awake()
	{
		spineAnimation = GetComponent<SkeletonAnimation>();
		matOverrider = SubmeshMaterialOverrider.Instance;
		cachedOverridenMaterials = new Dictionary<Material,Material>();
		slotOverridenStatus = new Dictionary<string,bool>();
	}
	
	
	
	private void Start()
	{
		matOverrider.RegisterSpineMeshUtils(spineAnimation, this);

		
		foreach(var disabledBoneName in disabledAtStart)
			SetBoneOverride("obj_"+disabledBoneName, true);
	}
	
	private void OnDestroy()
	{
		matOverrider.UnregisterSpineMeshUtils(spineAnimation);
		foreach(Material overridenMaterial in cachedOverridenMaterials.Values)
			Destroy(overridenMaterial);
	}
	
	public Material GetOverridenMaterial(Spine.Slot slot, Material originalMaterial)
	{
   		if(!slotOverridenStatus.ContainsKey(slot.Data.Name))
			return originalMaterial;
			
		if(!slotOverridenStatus[slot.Data.Name])
			return originalMaterial;
		
		if(cachedOverridenMaterials.ContainsKey(originalMaterial))
			return cachedOverridenMaterials[originalMaterial];
		
		// Each copy is made once per original material and destroyed in OnDestroy.
		Material overridenMaterial = new Material(originalMaterial);
		
		overridenMaterial.name+="_OVERRIDEN";
		overridenMaterial.shader = overridenShader;
		
		cachedOverridenMaterials.Add(originalMaterial, overridenMaterial);
		
		return overridenMaterial;
	
			
	}
		
	public void SetBoneOverride(string boneName, bool flag)
	{
		// Substring(4) strips a four-character prefix such as the "obj_" added in Start, and only
		// bones whose stripped name is in disabledAtStart are changed; others are ignored.
		if(disabledAtStart.Contains(boneName.Substring(4)))
		{

		
		for (int i=0;i<SlotMapping.Length;i++)
		{
		
			if(SlotMapping[i].boneName == boneName)
			{
				foreach(string slotName in SlotMapping[i].slotsList)
					overrideSlot(slotName, flag);

      			// Only the first mapping entry with a matching bone name is applied.
      			break;
			}
		}	
		}
	}
	
	
	
	
	
	private void overrideSlot(string slotName, bool flag)
	{
	
		
		if(!slotOverridenStatus.ContainsKey(slotName))
			slotOverridenStatus.Add(slotName, flag);
		else
			slotOverridenStatus[slotName] = flag;
	}
	

	


}
