/*
 * Moves the object's local position toward a target set by SetMove at speed units per second, then
 * removes this component on arrival.
 */
using UnityEngine;

public class GameTeachMove : MonoBehaviour
{
	private bool IsMove;
	private float MoveSpeed;
	private Vector3 Destination;
	public void SetMove(float speed,Vector3 Des)
	{
		IsMove=true;
		MoveSpeed=speed;
		Destination=Des;
	}
	private void Update()
	{
		if(IsMove)
		{
			transform.localPosition=Vector3.MoveTowards(transform.localPosition,Destination,Time.deltaTime*MoveSpeed);
			// Only x and y are tested, within one unit, but the snap below also sets z.
			if(Mathf.Abs(transform.localPosition.x-Destination.x)<=1
			   &&Mathf.Abs(transform.localPosition.y-Destination.y)<=1)
			{
				IsMove=false;
				transform.localPosition=Destination;
				Destroy(this);
			}
			
		}
	}
}
