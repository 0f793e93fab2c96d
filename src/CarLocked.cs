/*
 * Holds one inspector-set flag saying whether this car is locked.
 */
using UnityEngine;

public class CarLocked : MonoBehaviour {
	
	public bool carLocked;
	
}
