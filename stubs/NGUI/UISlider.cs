// Stand-in for NGUI's UISlider (a progress bar/slider; keeps its value 0..1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
