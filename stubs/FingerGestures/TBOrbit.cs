// Stand-in for the FingerGestures package's TBOrbit camera orbiter: the scripts only switch it on and off.
using UnityEngine;

public class TBOrbit : MonoBehaviour {
}
