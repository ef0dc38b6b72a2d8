using UnityEngine;

public class MyHeadControler : MonoBehaviour
{
    public UISprite HeadIcon = null;

    // Use this for initialization
    void Start()
    {

    }
    public void Init(int HeadId)
    {
        HeadIcon.spriteName = "GameSet_Head" + HeadId;
    }
    public void SetPosition(Transform CObj)
    {
        transform.parent = CObj;
        transform.localPosition = CTools.getVector3(0, 65, 0);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
