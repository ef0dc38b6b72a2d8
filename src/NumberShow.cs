/*
 * Displays an integer as a row of Spine skeletons, one per digit, showing each digit either as a
 * skin (SetType 1) or as an animation named after the digit. Init turns HpNumber into a string,
 * enables one renderer per character and lays the digits out through UpdateNumberPosition.
 * SetNumber and the slow-add ticker in Update both change HpNumber and call Init again.
 * setAnimation records the state and animation name that Update reads: the press variants set
 * state 1, and ai_press puts every digit back on a normal loop once the first digit's current
 * animation completes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NumberShow : MonoBehaviour
{
	private const int STATE_NORMAL = 0;
	private const int STATE_PRESS = 1;
	public int SetType;
	public int TypeIndex;
	public int Alignment;
	public int FuwenIndex;
	public SkeletonAnimation[] ShowNumber;
	/// <summary>
	/// Digit spacing, used only when TypeIndex is not -1, 0, 1 or 2.
	/// </summary>
	public float dis = 30;
	public UIAnimationButton Anim;
	public int UnitType;
	/// <summary>
	/// When true, setAnimation snaps the skeleton to its setup pose before starting the new
	/// animation.
	/// </summary>
	public bool isReset = true;
	public GameObject UnitObj;
	public int HpNumber;
	public int SetLength;
	public string Normal1 = "animation";
	public string Normal2 = "animation2";
	public string Normal3 = "stand2";
	public string Normal4 = "animation4";
	
	/// <summary>
	/// Holds STATE_NORMAL or STATE_PRESS and is overwritten by every setAnimation call with its
	/// curstate.
	/// </summary>
	int state;
	
	void Start()
	{
		Init();
	}

	public void Init()
	{
		// Recording the value shown lets Update in the editor detect inspector edits to HpNumber.
		preNum = HpNumber;
		string str = HpNumber.ToString();
		if (SetLength > 0)
		{
			str = CTools.getNumString(str, SetLength);
		}
		// Characters beyond ShowNumber.Length are not shown, and skeletons beyond the string
		// length are hidden. With SetType other than 1, each digit character is used as an
		// animation name, which also resets state to STATE_NORMAL.
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			if (i < str.Length) 
			{
				ShowNumber[i].renderer.enabled = true;
				if (SetType == 1)
					SetSkin(ShowNumber[i], str.Substring(i, 1));
				else
					setAnimation(ShowNumber[i], 0, str.Substring(i, 1), false);	
			} 
			else 
			{
				ShowNumber[i].renderer.enabled = false;
			}
		}
		
		// Spacing by TypeIndex: 1 uses 37, scaled by the root bone in UpdateNumberPosition; 0 and
		// 2 use 30; -1 leaves positions untouched; any other value uses dis.
		if(TypeIndex == 1)
		{
			UpdateNumberPosition(str.Length, 37);
		}
		else if(TypeIndex == 0)
		{
			UpdateNumberPosition(str.Length, 30);
		}
		else if(TypeIndex == 2)
		{
			UpdateNumberPosition(str.Length, 30);
		}
		else if(TypeIndex != -1)
		{
			UpdateNumberPosition(str.Length, dis);
		}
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
		if(TypeIndex == 1)
		{
			// The spacing is multiplied by the first digit's root bone world X scale, so it
			// follows the skeleton's scale.
			Spine.Bone bone = ShowNumber[0].skeleton.FindBone("root");
			start *= bone.WorldScaleX;
		}
		
		// Example with length 3 and start 30: centered (0) gives StartPos -30 and digits at -30,
		// 0, 30; left (1) gives 0, 30, 60; right (2) gives -60, -30, 0. Any other Alignment keeps
		// StartPos at 0.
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
				// Y is fixed at 10 and the current Z is kept.
				ShowNumber[i].transform.localPosition = CTools.getVector3(StartPos + start * Index, 10, ShowNumber[i].transform.localPosition.z);
				Index++;
			}
		}
		
		if(UnitObj != null)
		{
			// UnitType 0 puts the unit one spacing before the first digit (-60 in the centered
			// example); otherwise it goes one spacing after the last digit (60).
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
	
	//缓慢增加
	bool isSlowAdd;
	int MaxCount = 20;
	float CurTime;
	int NeedAddNum;
	int AddSpeed;
	/// <summary>
	/// Queues AddNum to be counted up in steps and ignores non-positive amounts. AddSpeed is
	/// recomputed from the whole pending total: 45 pending gives 45/20 = 2 per step, and any total
	/// under 20 steps by 1.
	/// </summary>
	public void SetSlowAdd(int AddNum)
	{
		if(AddNum > 0)
		{
			isSlowAdd = true;
			NeedAddNum += AddNum;
			AddSpeed = NeedAddNum / MaxCount;
			if(AddSpeed <= 0)
			{
				AddSpeed = 1;
			}	
		}
	}
	
	public int GetNum()
	{
		// Returns the final value, including the amount still pending from SetSlowAdd.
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
			// Steps every 0.05 s. CurTime starts at 0, so the first step happens on the first
			// frame. With 45 pending at speed 2, 22 steps leave 1, and the next step adds that
			// remainder and ends the count.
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
				
		switch (state) 
		{
		case STATE_NORMAL:
			ai_normal();
			break;
		case STATE_PRESS:
			ai_press();
			break;
		}
	}
	
	string curAnimName;
	void ai_normal()
	{
	}
	
	void ai_press()
	{
		// Only the first digit is checked. Once its track-0 animation has ended or the track is
		// empty, all digits return to a loop: Normal3 after Normal4, otherwise Normal1.
		if(testPlayerOver(ShowNumber[0]))
		{
			if(curAnimName == Normal4)
			{
				SetAnim2_Normal();
			}
			else
			{
				SetAnim_Normal1();
			}
		}

	}
	
	public void SetSkin(SkeletonAnimation skeletonAnimation, string SkinName)
	{
		// The skin is applied only if the skeleton data defines it; unknown names leave the digit
		// unchanged.
		if(skeletonAnimation != null && skeletonAnimation.skeleton != null && skeletonAnimation.skeleton.data.FindSkin(SkinName) != null)
		{
			skeletonAnimation.skeleton.SetSkin(SkinName);
			skeletonAnimation.skeleton.SetToSetupPose();
		}
	}
	
	public void SetAnim_Normal1()
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			setAnimation(ShowNumber[i], 0, Normal1, true);	
		}
	}
	
	public void SetAnim_Normal2()
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			setAnimation(ShowNumber[i], 0, Normal2, true);	
		}
	}
	
	public void SetAnim_Press()
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			setAnimation(ShowNumber[i], 1, Normal2, true);	
		}
		if(Anim != null)
		{
			Anim.setPressState();
		}
	}
	
	public void SetAnim2_Press()
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			setAnimation(ShowNumber[i], 1, Normal4, true);	
		}
		if(Anim != null)
		{
			Anim.setPressState();
		}
	}
	
	public void SetAnim2_Normal()
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			setAnimation(ShowNumber[i], 0, Normal3, true);	
		}
		if(Anim != null)
		{
			Anim.setNormalState();
		}
	}
	
	public void SetAnim1_Press()
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			setAnimation(ShowNumber[i], 1, Normal2, true);	
		}

		if(Anim != null)
		{
			Anim.setPressState();
		}
	}
	
	public void SetAnim1_Normal()
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			setAnimation(ShowNumber[i], 0, Normal1, true);	
		}
		if(Anim != null)
		{
			Anim.setNormalState();
		}
	}
	
	public void SetVisible(bool isVisible)
	{
		for (int i = 0; i < ShowNumber.Length; i++) 
		{
			ShowNumber[i].renderer.enabled = isVisible;
		}
	}
	
	
	public void setAnimation(SkeletonAnimation skeletonAnimation, int curstate, string animName, bool loop)
	{
		if(skeletonAnimation == null)
		{
			Debug.Log("Error:skeletonAnimation is null");
			return;
		}
		if(string.IsNullOrEmpty(animName))
		{
			Debug.Log("Error:animName is null");
			return;
		}
		
		// state and curAnimName are shared by all digits, so the last call wins.
		state = curstate;
		curAnimName = animName;
		if(isReset)
		{
			skeletonAnimation.skeleton.SetToSetupPose();
		}
		skeletonAnimation.state.SetAnimation(0, animName, loop);
	}
	
	/// <summary>
	/// Same as setAnimation, except it always resets to the setup pose regardless of isReset.
	/// </summary>
	public void setAnimation1(SkeletonAnimation skeletonAnimation, int curstate, string animName, bool loop)
	{
		if(skeletonAnimation == null)
		{
			Debug.Log("Error:skeletonAnimation is null");
			return;
		}
		if(string.IsNullOrEmpty(animName))
		{
			Debug.Log("Error:animName is null");
			return;
		}
		
		state = curstate;
		curAnimName = animName;
		skeletonAnimation.skeleton.SetToSetupPose();
		skeletonAnimation.state.SetAnimation(0, animName, loop);
	}
	
	bool testPlayerOver(SkeletonAnimation skeletonAnimation)
	{
		// An empty track 0 counts as finished. Otherwise the running animation must be the last
		// one set and must be complete.
		if (skeletonAnimation.state.GetCurrent(0) == null)
			return true;
		if (skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName
			&& skeletonAnimation.state.GetCurrent(0).IsComplete())
		{
			return true;
		}
		return false;
	}
}
