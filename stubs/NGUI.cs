// Stand-in for NGUI's slider, which can't be had here: only the value that the scripts set.
using UnityEngine;

public class UISlider : MonoBehaviour {
    public float value;
}
