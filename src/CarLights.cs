/*
 * Switches the stopLight renderer between the on and off materials when StopMove is called; Start
 * first stores the two inspector materials in the fields used for the swap.
 */
using UnityEngine;

public class CarLights : MonoBehaviour {
	
	public Material lightOnMaterial;
	public Material lightOffMaterial;
	
	public GameObject stopLight;
	
	private Material lightOnMaterialInst;
	private Material lightOffMaterialInst;
	
	private void Start () {
		lightOnMaterialInst = lightOnMaterial;
		lightOffMaterialInst = lightOffMaterial;
	}
	
	public void StopMove(bool on) {
		
		if (on) {
			stopLight.renderer.material = lightOnMaterialInst;
		} else {
			stopLight.renderer.material = lightOffMaterialInst;
		}
	}
	
}
