/*
 * Splits a score into ScoreNum parts and, after Init, spawns one ScoreObj copy every DelayTime
 * seconds beside this object, each showing its part and flying toward Destination. The object
 * destroys itself once the last part has been spawned.
 */
using UnityEngine;

/// <summary>
/// 倍增得分：把得分分成ScoreNum份，依次飞向目标得分处（每份由MoveObject到达后发送消息计分）
/// </summary>
public class BeizengControler : MonoBehaviour
{
	public GameObject ScoreObj;			//飞行的得分数字（带NumberShow、MoveObject）
	public int ScoreNum = 6;
	public float DelayTime = 0.1f;
	private int Number;
	private Transform Destination;
	/// <summary>
	/// -1 means idle, so Update does nothing until Init sets it to 0.
	/// </summary>
	private int CreatIndex = -1;
	private float CurTime;

	public void Init(int Num, Transform Dest)
	{
		Number = Num;
		Destination = Dest;
		CreatIndex = 0;
		CurTime = 0;
	}

	void Update()
	{
		if (CreatIndex < 0)
		{
			return;
		}
		// CurTime starts at 0, so the first part appears on the first Update after Init.
		CurTime -= Time.deltaTime;
		if (CurTime > 0)
		{
			return;
		}
		CurTime = DelayTime;
		// Integer division gives the remainder to the last part: Number 100 and ScoreNum 6 give
		// five parts of 16 and a last part of 20, which sum back to 100.
		int part = Number / ScoreNum;
		if (CreatIndex == ScoreNum - 1)
		{
			part = Number - part * (ScoreNum - 1);
		}
		GameObject temp = Instantiate(ScoreObj) as GameObject;
		temp.transform.parent = transform.parent;
		temp.transform.localPosition = transform.localPosition;
		temp.transform.localScale = CTools.getVector3(1, 1, 1);
		NumberShow mNumberShow = temp.GetComponent<NumberShow>();
		if (mNumberShow != null)
		{
			mNumberShow.HpNumber = part;
		}
		MoveObject mm = temp.GetComponent<MoveObject>();
		if (mm != null && Destination != null)
		{
			mm.SetVector(Destination.position);
			mm.isMove = true;
		}
		CreatIndex++;
		if (CreatIndex >= ScoreNum)
		{
			CreatIndex = -1;
			Destroy(gameObject);
		}
	}
}
