/*
 * Shows HpNumber digit by digit on the ShowNumber sprites, naming each NumberName plus its digit,
 * spacing them dis apart and hiding unused sprites; digits beyond the sprite count are dropped
 * from the right.
 */
using UnityEngine;

/// <summary>
/// 界面数字显示：每位数字一个UISprite，图片名为 NumberName + 数字
/// </summary>
public class UINumberShow : MonoBehaviour
{
	public UISprite[] ShowNumber = new UISprite[0];
	public string NumberName = "num_";
	public int Alignment;		//0 居中 1 左对齐 2 右对齐
	public float dis = 30;
	public int HpNumber;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		string str = HpNumber.ToString();
		int length = Mathf.Min(str.Length, ShowNumber.Length);
		float StartPos = 0;
		if (Alignment == 0)
		{
			// Centred: three digits with dis 30 start at -30, giving x of -30, 0 and 30.
			StartPos = -dis * (length - 1) / 2;
		}
		else if (Alignment == 2)
		{
			StartPos = -dis * (length - 1);
		}
		for (int i = 0; i < ShowNumber.Length; i++)
		{
			if (i < length)
			{
				ShowNumber[i].gameObject.SetActive(true);
				ShowNumber[i].spriteName = NumberName + str.Substring(i, 1);
				ShowNumber[i].transform.localPosition = CTools.getVector3(StartPos + dis * i, 0, ShowNumber[i].transform.localPosition.z);
			}
			else
			{
				ShowNumber[i].gameObject.SetActive(false);
			}
		}
	}
}
