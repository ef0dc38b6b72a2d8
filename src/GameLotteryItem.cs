/*
 * Holds one prize's type, amount and chance, and rolls whether it is won.
 */
using UnityEngine;
using System;

public class GameLotteryItem : MonoBehaviour {

	public int			TypeId;
	public int			rand;
	public	int 		GoodNum;

	void Start () {
	}

	// 返回是否随机正确
	public bool GetRandOK()
	{
		// The roll is 0 to 9999 and wins when it is at most rand, so rand 500 wins 501 times in
		// 10000.
		int		LrandValue	= UnityEngine.Random.Range(0, 10000);
		if(LrandValue <= rand)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
