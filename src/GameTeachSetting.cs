/*
 * Exposes an inspector-assignable array of GameObjects; it has no behaviour itself.
 */
using UnityEngine;

public class GameTeachSetting : MonoBehaviour {

	public GameObject[] SettingObj;
}
