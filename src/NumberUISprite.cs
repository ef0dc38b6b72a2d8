/*
 * Shows an integer as a row of NGUI sprites, taking each digit's sprite name from NumberString by
 * the digit's value and spacing the sprites by dis. SetNumber sets the value directly. SetSlowAdd
 * queues an amount that Update adds in steps every 0.05 s, calling Init after each step so the
 * sprites and layout are rebuilt.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NumberUISprite : MonoBehaviour 
{
	public int Alignment;
	public float dis = 30;
	public UISprite[] ShowNumber;
	public int HpNumber;
	public int SetLength;
	public int UnitType;
	public GameObject UnitObj;
	/// <summary>
	/// Indexed by digit value, so it needs entries 0 to 9, and every shown character must parse as
	/// a digit.
	/// </summary>
	public string[] NumberString;
	
	void Start () 
	{
		Init();
	}
	
	//缓慢增加
	bool isSlowAdd;
	int MaxCount = 20;
	float CurTime;
	int NeedAddNum;
	int AddSpeed;
	
	private void Init()
	{
		preNum = HpNumber;
		string str = HpNumber.ToString();
		if (SetLength > 0)
		{
			str = CTools.getNumString(str, SetLength);
		}
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			if (i < str.Length) 
			{
				// Unused sprites are deactivated rather than only hidden, so SetVisible(true) also
				// reactivates them.
				ShowNumber[i].gameObject.SetActive(true);
				ShowNumber[i].spriteName = NumberString[int.Parse(str.Substring(i, 1))];
			} 
			else 
			{
				ShowNumber[i].gameObject.SetActive(false);
			}
		}
		
		// The spacing here is always dis, and every call repositions the sprites.
		UpdateNumberPosition(str.Length, dis);
	}
	/// <summary>
	/// length = 显示的数字长度
	/// start = 移动坐标
	/// </summary>
	/// <param name="length"></param>
	public void UpdateNumberPosition(int length, float start)
	{
		int Index = 0;
		float StartPos = 0;

		switch(Alignment)
		{
		case 0:
			StartPos = -1 * start * (length - 1) / 2;
			break;
		case 1:
			StartPos = 0;
			break;
		case 2:
			StartPos = -1 * start * (length - 1);
			break;
		}
		
		for (int i = 0; i < length; i++) 
		{
			int ParentLength = ShowNumber.Length;
			if(ParentLength > i)
			{
				// Y is fixed at 0 and the current Z is kept.
				ShowNumber[i].transform.localPosition = CTools.getVector3(StartPos + start * Index, 0, ShowNumber[i].transform.localPosition.z);
				Index++;
			}
		}
		
		if(UnitObj != null)
		{
			if(UnitType == 0)
			{
				UnitObj.transform.localPosition = CTools.getVector3(StartPos - start, UnitObj.transform.localPosition.y, UnitObj.transform.localPosition.z);
			}
			else
			{
				UnitObj.transform.localPosition = CTools.getVector3((StartPos + start * length), UnitObj.transform.localPosition.y, UnitObj.transform.localPosition.z);
			}
		}
	}
	
	/// <summary>
	/// 设置显示Number
	/// </summary>
	/// <param name="Num"></param>
	public void SetNumber(int Num)
	{
		HpNumber = Num;
		Init();
	}
	
	public void SetSlowAdd(int AddNum)
	{
		if(AddNum > 0)
		{
			isSlowAdd = true;
			NeedAddNum += AddNum;
			// For example, 100 pending gives 5 per step, so the count finishes after 20 steps of
			// 0.05 s.
			AddSpeed = NeedAddNum / MaxCount;
			if(AddSpeed <= 0)
			{
				AddSpeed = 1;
			}	
		}
	}
	
	public int GetNum()
	{
		return HpNumber + NeedAddNum;
	}
	
	int preNum;
	void Update () 
	{
		if(!Application.isPlaying)
		{
			if(preNum != HpNumber)
			{
				Init();
			}
		}
		
		if(isSlowAdd && NeedAddNum > 0)
		{
			CurTime -= Time.deltaTime;
			if(CurTime <= 0)
			{
				CurTime = 0.05f;
				if(NeedAddNum - AddSpeed < 0)
				{
					HpNumber += NeedAddNum;
					NeedAddNum = 0;
					CurTime = 0;
					isSlowAdd = false;
				}
				else
				{
					NeedAddNum -= AddSpeed;
					HpNumber += AddSpeed;
				}
				Init();
			}
		}
	}
	
	public void SetVisible(bool isVisible)
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			ShowNumber[i].gameObject.SetActive(isVisible);
		}
	}
}
