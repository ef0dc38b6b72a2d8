/*
 * Keeps one child instance of each prefab in NCAnimObj alive at its configured local position.
 * Once an instance has been destroyed, it is respawned after a random delay.
 */
using System;
using UnityEngine;

public class NCAnimLoop : MonoBehaviour
{
    public GameObject[] NCAnimObj;
    public Vector3[] NCAnimObjPos;
    public Vector2[] NCAnimObjRandomTime;
    private GameObject[] mNCAnimObj;
    private float[] mNCAnimObjTime;
    private float[] mCurNCAnimObjTime;
    void Start()
    {
        if (NCAnimObj.Length > 0)
        {
            mNCAnimObj = new GameObject[NCAnimObj.Length];
            mNCAnimObjTime = new float[NCAnimObj.Length];
            mCurNCAnimObjTime = new float[NCAnimObj.Length];
            for (int i = 0; i < mNCAnimObj.Length; i++)
            {
                // NCAnimObjPos and NCAnimObjRandomTime are indexed alongside NCAnimObj, so each
                // must be at least as long.
                mNCAnimObj[i] = CTools.CreatObj(NCAnimObj[i], NCAnimObjPos[i].x, NCAnimObjPos[i].y, NCAnimObjPos[i].z, false, transform);
                // The delay is drawn from x to y seconds now but used only after this instance
                // dies; a range of (2, 5) respawns it 2 to 5 seconds later.
                mNCAnimObjTime[i] = UnityEngine.Random.Range(NCAnimObjRandomTime[i].x, NCAnimObjRandomTime[i].y);
            }
        }
    }
    void Update()
    {
        if (mNCAnimObj == null)
        {
            return;
        }
        for (int i = 0; i < mNCAnimObj.Length; i++)
        {
            // A destroyed Unity object compares equal to null, so the timer counts only while the
            // slot is empty.
            if (mNCAnimObj[i] == null)
            {
                mCurNCAnimObjTime[i] += Time.deltaTime;
                if (mCurNCAnimObjTime[i] >= mNCAnimObjTime[i])
                {
                    mCurNCAnimObjTime[i] = 0;
                    mNCAnimObj[i] = CTools.CreatObj(NCAnimObj[i], NCAnimObjPos[i].x, NCAnimObjPos[i].y, NCAnimObjPos[i].z, false, transform);
                    mNCAnimObjTime[i] = UnityEngine.Random.Range(NCAnimObjRandomTime[i].x, NCAnimObjRandomTime[i].y);
                }
            }
        }
    }

}
