// Stand-in for the FingerGestures package's FingerGestures manager: the scripts only switch it on and off.
using UnityEngine;

public class FingerGestures : MonoBehaviour {
}
