/*
 * Sends a message to a GameObject found by name when a particle effect ends, and can destroy an
 * object at the same time. The end is either the ParticleSystem reaching its duration or, with
 * UseParticleDuratuon off, an own timer reaching OverTime; the timer can also send a second
 * message once it passes SendTime.
 */
using UnityEngine;

public class ParticleOver : MonoBehaviour {
	public int ParticleType;
	public ParticleSystem particleSystem;
	public GameObject m_bAutoDestructObj;
	public bool UseParticleDuratuon = true;
	public float OverTime;
	public float SendTime;
	private float particleTime;
	public string TargetName;
	private GameObject target; //发送给的物体
	public string functionName;//发送的函数
	public string SendfunctionName;//发送的函数
	public GameObject PressObject; //要转发的消息
	bool isSend;
	bool isTimeSend;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (UseParticleDuratuon) 
		{
			// After the end, Update keeps calling Send and DestroyObject every frame; isSend
			// limits the message to once per enable.
			if (particleSystem.time >= particleSystem.duration)
			{
				Send();
				if (m_bAutoDestructObj != null)
					DestroyObject(m_bAutoDestructObj);
			}
		}
		else
		{
			particleTime += Time.deltaTime;
			if(particleTime > SendTime)
			{
				TimeSend();
			}
			if (particleTime >= OverTime)
			{
				particleTime = 0;
				Send();
				if (m_bAutoDestructObj != null)
					DestroyObject(m_bAutoDestructObj);
			}	
		}
	}
	
	void Send()
	{
		if(isSend)
		{
			return;
		}
		
		isSend = true;
		if(string.IsNullOrEmpty(functionName)) 
		{
			return;
		}
		
		if(target == null)
		{
			// The target is looked up by name only until it is found, and is then cached.
			target = GameObject.Find(TargetName);
		}
		if(target != null)
		{
			target.SendMessage(functionName, PressObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void TimeSend()
	{
		if(isTimeSend)
		{
			return;
		}
		// isTimeSend is never cleared, so this message is sent at most once per component.
		isTimeSend = true;
		if(string.IsNullOrEmpty(SendfunctionName)) 
		{
			return;
		}
		
		if(target == null)
		{
			target = GameObject.Find(TargetName);
		}
		if(target != null)
		{
			target.SendMessage(SendfunctionName, PressObject, SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	void OnEnable()
	{
		isSend = false;
	}
}
