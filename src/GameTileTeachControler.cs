/*
 * Drives a tutorial mask whose top and bottom covers slide toward target positions in Update, plus
 * a finger that repeats one stroke toward a target. SetMoveUISprite, SetTeachAppear and
 * SetTeachDisAppear all start a slide through StartMove, and callers can poll GetMove and
 * GetTeachType until Update sees both covers arrive. bgShow and bg1Show hold the shown positions
 * of the covers. Start takes them from the scene unless SetMoveUISprite has already supplied them,
 * and SetTeachAppear later slides the covers back there.
 */
using UnityEngine;

/// <summary>
/// 教学遮罩：上下两块遮挡图(bg/bg1)移动露出教学区域，手指动画(Anim)、对话框(AnimBg/TextShow)、宠物(PetAnim)、点击提示(AnimPress)
/// </summary>
public class GameTileTeachControler : MonoBehaviour
{
	public UIAnimationButton Anim;
	public UIAnimationButton AnimBg;
	public UIAnimationButton AnimPress;
	public UIAnimationButton PetAnim;
	public UIAnimationButton[] AnimShowTextArray = new UIAnimationButton[0];
	public UILabel TextShow;
	public GameObject bg;		//上遮挡
	public GameObject bg1;	//下遮挡
	public float TeachMoveSpeed = 1500f;
	public float HideTopY = 800f;
	public float HideBottomY = -700f;

	/// <summary>
	/// Update resets this to 0 when both covers reach their targets, whichever method started the
	/// slide.
	/// </summary>
	private int TeachType = 0;	//0 无 1 出现中 2 消失中
	private bool isMove = false;
	private Vector3 bgTarget, bg1Target, bgShow, bg1Show;	//bgShow/bg1Show 遮挡显示时的位置
	private bool hasShow = false;
	private float bgSpeed, bg1Speed;
	private bool isAnimMove = false;
	private Vector3 AnimStart, AnimTarget;
	private float AnimSpeed;

	void Start()
	{
		// If SetMoveUISprite ran before Start, its end points are the shown positions, and reading
		// the current positions here would overwrite them with the start points.
		if (!hasShow)
		{
			bgShow = bg.transform.localPosition;
			bg1Show = bg1.transform.localPosition;
		}
	}

	public bool GetMove()
	{
		return isMove;
	}

	public int GetTeachType()
	{
		return TeachType;
	}

	/// <summary>
	/// 两块遮挡图分别从起点移动到终点
	/// </summary>
	public void SetMoveUISprite(Vector3 bgStart, Vector3 bg1Start, float Speed, Vector3 bgEnd, Vector3 bg1End, float Speed1)
	{
		bg.transform.localPosition = bgStart;
		bg1.transform.localPosition = bg1Start;
		bgShow = bgEnd;
		bg1Show = bg1End;
		hasShow = true;
		StartMove(bgEnd, Speed, bg1End, Speed1);
	}

	/// <summary>
	/// 两块遮挡图从当前位置移动到终点
	/// </summary>
	public void SetMoveUISprite(float Speed, Vector3 bgEnd, Vector3 bg1End, float Speed1)
	{
		StartMove(bgEnd, Speed, bg1End, Speed1);
	}

	void StartMove(Vector3 bgEnd, float Speed, Vector3 bg1End, float Speed1)
	{
		bgTarget = bgEnd;
		bg1Target = bg1End;
		bgSpeed = Speed;
		bg1Speed = Speed1;
		isMove = true;
	}

	public void SetTeachAppear()
	{
		TeachType = 1;
		StartMove(bgShow, TeachMoveSpeed, bg1Show, TeachMoveSpeed);
	}

	public void SetTeachDisAppear()
	{
		TeachType = 2;
		Vector3 top = bg.transform.localPosition;
		Vector3 bottom = bg1.transform.localPosition;
		// Only Y changes: the top cover goes to HideTopY and the bottom cover to HideBottomY, and
		// each keeps its current x and z.
		StartMove(CTools.getVector3(top.x, HideTopY, top.z), TeachMoveSpeed, CTools.getVector3(bottom.x, HideBottomY, bottom.z), TeachMoveSpeed);
	}

	/// <summary>
	/// 手指从当前位置向目标反复移动
	/// </summary>
	public void setAnimMove(Vector3 Target, float Speed)
	{
		// When a loop is already running the finger may be part way along, so it is put back at
		// the old start first; otherwise the new loop would begin from wherever it stopped.
		if (isAnimMove)
		{
			Anim.transform.localPosition = AnimStart;
		}
		AnimStart = Anim.transform.localPosition;
		AnimTarget = Target;
		AnimSpeed = Speed;
		isAnimMove = true;
	}

	public void ClearAnimMove()
	{
		if (isAnimMove)
		{
			isAnimMove = false;
			Anim.transform.localPosition = AnimStart;
		}
	}

	/// <summary>
	/// 显示第Index个文字动画
	/// </summary>
	public void SetAnimShowText(int Index)
	{
		for (int i = 0; i < AnimShowTextArray.Length; i++)
		{
			// An Index outside the array, such as -1, hides every entry.
			AnimShowTextArray[i].gameObject.SetActive(i == Index);
		}
	}

	public void SetAnimBgClose()
	{
		TextShow.gameObject.SetActive(false);
		AnimBg.gameObject.SetActive(false);
	}

	public void SetAnimBgCloseOpen()
	{
		SetAnimBgCloseOpen(0);
	}

	/// <summary>
	/// 对话框关闭再打开（播放第Index个开关动画）
	/// </summary>
	public void SetAnimBgCloseOpen(int Index)
	{
		TextShow.gameObject.SetActive(false);
		AnimBg.gameObject.SetActive(true);
		// If Index has no entry in anim_pressArray, the dialog plays its default press animation.
		if (Index < AnimBg.anim_pressArray.Length)
		{
			AnimBg.setPressArrayState(AnimBg.anim_pressArray[Index]);
		}
		else
		{
			AnimBg.setPressState();
		}
	}

	public void SetAnimPetClose()
	{
		PetAnim.gameObject.SetActive(false);
	}

	public void SetAnimPressClose()
	{
		AnimPress.gameObject.SetActive(false);
	}

	void Update()
	{
		if (isMove)
		{
			bg.transform.localPosition = Vector3.MoveTowards(bg.transform.localPosition, bgTarget, bgSpeed * Time.deltaTime);
			bg1.transform.localPosition = Vector3.MoveTowards(bg1.transform.localPosition, bg1Target, bg1Speed * Time.deltaTime);
			// MoveTowards lands exactly on the target, so exact equality ends the slide. With a
			// speed of 0 the covers never arrive and isMove stays true.
			if (bg.transform.localPosition == bgTarget && bg1.transform.localPosition == bg1Target)
			{
				isMove = false;
				TeachType = 0;
			}
		}
		if (isAnimMove)
		{
			Anim.transform.localPosition = Vector3.MoveTowards(Anim.transform.localPosition, AnimTarget, AnimSpeed * Time.deltaTime);
			// When the finger reaches the target it jumps back to AnimStart, so it repeats the
			// same stroke until ClearAnimMove.
			if (Anim.transform.localPosition == AnimTarget)
			{
				Anim.transform.localPosition = AnimStart;
			}
		}
	}
}
