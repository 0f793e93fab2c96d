// Stand-in for SmartAICar2_3, the outside script that drives a rival car. Only its enabled switch is
// used; the driving itself is the engine's part and is not simulated.
using UnityEngine;

public class SmartAICar2_3 : MonoBehaviour
{
}
