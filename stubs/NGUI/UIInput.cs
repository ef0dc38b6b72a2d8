// Stand-in for NGUI's UIInput (a text field; keeps the typed value).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
