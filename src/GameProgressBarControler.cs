/*
 * Drives a UISlider as a page indicator with positions 0 to MaxItem, where the slider value is
 * index/MaxItem. SetMoveIndex, LeftOnClick, RightOnClick and ResetPosition only change the target
 * index and set isMove. Update then moves the slider 20% of the remaining distance each frame
 * until it is within 0.001, and sets the arrows for the first, last or a middle position. While
 * nothing is moving, Update reads the slider back, as after a drag, and snaps the index to the
 * nearest step.
 */
using UnityEngine;

public class GameProgressBarControler : MonoBehaviour {

	public UISlider slider;
	public int MaxItem;
	public UIAnimationButton LeftSprite;
	public UIAnimationButton RightSprite;
	private int curSelectIndex = 0;
	private int preSelectIndex = 0;
	private bool isMove = false;
	// Use this for initialization
	void Start () {
		preSelectIndex = curSelectIndex;
	}
	
	public void SetMoveIndex( int Index )
	{
		// Requested indices are clamped to the range 0 to MaxItem-1.
		if( Index >= MaxItem ){ Index = MaxItem-1;}
		else if( Index < 0 ){ Index = 0;}
		
		curSelectIndex = Index;
		isMove = true;
		
	}
	public void LeftOnClick()
	{
		if( curSelectIndex > 0 )
		{
			curSelectIndex--;
			isMove = true;
		}
	}
	public void RightOnClick()
	{
		if( curSelectIndex < MaxItem )
		{
			curSelectIndex++;
			isMove = true;
		}
	}
	
	public void ResetPosition()
	{
		curSelectIndex = 0;
		isMove = true;
	}
	
	void Update()
	{
		if( isMove )
		{
			// With MaxItem 4 and target index 2, the slider eases toward 0.5.
			slider.value = Mathf.Lerp(slider.value,curSelectIndex*1.0f/MaxItem,0.2f);
			if( Mathf.Abs(slider.value - curSelectIndex*1.0f/MaxItem) <= 0.001f )
			{
				isMove = false;
				preSelectIndex = curSelectIndex;
				// The arrows are updated only when LeftSprite is assigned.
				if( LeftSprite != null )
				{
					if( preSelectIndex == 0 )
					{
						LeftSprite.gameObject.SetActive(false);
						RightSprite.gameObject.SetActive(true);
						
					}
					else if( preSelectIndex == MaxItem )
					{
						LeftSprite.gameObject.SetActive(true);
						RightSprite.gameObject.SetActive(false);
					}
					else
					{
						LeftSprite.gameObject.SetActive(true);
						RightSprite.gameObject.SetActive(true);
						
					}
				}
			}
		}
		else
		{
			// Values at or below 0.01 count as position 0, and values at or above 0.99 count as
			// MaxItem.
			if( slider.value <= 0.01f ) 
			{
				preSelectIndex = curSelectIndex = 0;
				if( LeftSprite != null )
				{
					LeftSprite.gameObject.SetActive(false);
					RightSprite.gameObject.SetActive(true);
						
				}
			}
			else if( slider.value >= 0.99f ) 
			{
				preSelectIndex = curSelectIndex = MaxItem;
				if( LeftSprite != null )
				{
					LeftSprite.gameObject.SetActive(true);
					RightSprite.gameObject.SetActive(false);						
				}
			}
			else
			{
				// With MaxItem 4 and a value of 0.6, RoundToInt(2.4) snaps to index 2.
				preSelectIndex = curSelectIndex = Mathf.RoundToInt(MaxItem*slider.value);
				if( LeftSprite != null )
				{
					LeftSprite.gameObject.SetActive(true);
					RightSprite.gameObject.SetActive(true);
					
				}
			}
		}
	}
}
