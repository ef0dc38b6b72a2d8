/*
 * Plays a timed series of sound effects: Update adds elapsed time and, once it reaches
 * EffectTime[EffectIndex], plays the matching EffectId through the GUI's music controller and
 * moves to the next. OnDisable resets both counters, so re-enabling replays the series.
 */
using UnityEngine;

public class GamePlayEffect : MonoBehaviour {
	public int[] EffectId;
	public float[] EffectTime;
	
	private GameGUIControler gameGui;
	private float GameTime;
	private int EffectIndex;
	// Use this for initialization
	void Start () {
		gameGui = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
	}
	
	void OnDisable()
	{
		GameTime = 0;
		EffectIndex = 0;
	}
	void Update()
	{
		if( EffectIndex < EffectId.Length )
		{
			GameTime += Time.deltaTime;
			if( GameTime >= EffectTime[EffectIndex] )
			{
				gameGui.gameMusicContronler.PlayEffectSound(EffectId[EffectIndex]);
				EffectIndex++;
			}
		}
	}
}
