/*
 * Moves its GameObject each frame toward a target in either local or world space, then notifies
 * another object and can destroy itself. Update picks one of three modes: a timed Bezier arc to
 * DesVector set up by SetCurve, a straight MoveTowards to DesVector set up by SetVector, or a
 * straight move to the Destination transform when neither was called. Straight-line speed starts
 * at MoveSpeed and grows by AddSpeed per second. On arrival, movement stops through isMove, the
 * object snaps onto the target, and Send fires the configured SendMessage at most once per enable.
 */
using System.Collections;
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public int MoveParameter = 0;
    public float MoveSpeed = 0f;
    public float AddSpeed = 0f;
    public bool UseCurve = false;
    public bool UseLocalPositon = false;
    [HideInInspector]
    public int MoveType = 0;
    /// <summary>
    /// Cleared on arrival so Update returns early. Setting it false from outside pauses all
    /// movement, including the curve delay and curve timing.
    /// </summary>
    public bool isMove = true;
    public bool isAutoDestroy = true;
    /// <summary>
    /// Seconds to wait before a curve starts. Only SetCurve sets it, and Update counts it down.
    /// </summary>
    private float CurveDelayTime = 0f;
    /// <summary>
    /// Set by SetVector. When UseCurve is false, it selects the straight move to DesVector over the
    /// Destination transform.
    /// </summary>
    private bool UseVector = false;
    /// <summary>
    /// Elapsed curve seconds, clamped to MoveCurveTime so the curve parameter ends at exactly 1.
    /// </summary>
    private float CurveTime = 0f;
    private Vector3 DesVector = new Vector3();
    public float MoveCurveTime = 1f;
    public float CurveHeight = 400f;
    public Transform Destination = null;
    /// <summary>
    /// Built lazily on the first moving frame after any delay, from the position at that moment, so
    /// the arc starts wherever the object sits when the delay ends.
    /// </summary>
    private Bezier bezier = null;
    /// <summary>
    /// Straight-line speed in units per second. Start, SetVector and SetCurve reset it to
    /// MoveSpeed; curve movement ignores it and runs on MoveCurveTime instead.
    /// </summary>
    private float curMoveSpeed = 0;

    public string TargetName;
    private GameObject target;
    public string functionName;
    public GameObject PressObject = null;
    /// <summary>
    /// Guards Send so the message goes out once. OnEnable resets it so a re-enabled object can send
    /// again.
    /// </summary>
    private bool isSend = false;

    void OnEnable()
    {
        isSend = false;
    }

    // Use this for initialization
    IEnumerator Start()
    {

        // Speed is reset here as well as in SetVector and SetCurve, all to the same MoveSpeed.
        curMoveSpeed = MoveSpeed;
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isMove)
        {
            return;
        }
        // Acceleration applies on every moving frame, even during a curve delay or in curve mode
        // where the speed is unused. For example, MoveSpeed 100 and AddSpeed 50 give 150 units per
        // second after one second.
        curMoveSpeed += Time.deltaTime * AddSpeed;
        if (UseLocalPositon)
        {
            if (UseCurve)
            {
                // While delay remains nothing moves. The frame that brings the delay to zero or
                // below still returns, so the arc starts on the next frame.
                if (CurveDelayTime > 0)
                {
                    CurveDelayTime -= Time.deltaTime;
                    return;
                }
                if (bezier == null)
                {
                    // Control points sit at one third and two thirds of the horizontal distance,
                    // both raised to CurveHeight above the destination's y, with z held at the
                    // start. From x 0 to DesVector (300, 100) with height 400 they are (100, 500)
                    // and (200, 500).
                    bezier = new Bezier(transform.localPosition, CTools.getVector3(transform.localPosition.x + (DesVector.x - transform.localPosition.x) / 3, DesVector.y + CurveHeight, transform.localPosition.z), CTools.getVector3((transform.localPosition.x + 2 * (DesVector.x - transform.localPosition.x) / 3), DesVector.y + CurveHeight, transform.localPosition.z), DesVector);
                }
                CurveTime += Time.deltaTime;
                if (CurveTime >= MoveCurveTime)
                {
                    CurveTime = MoveCurveTime;
                }
                transform.localPosition = bezier.GetPointAtTime(CurveTime / MoveCurveTime);
                // Local-space curves finish by elapsed time, unlike the world-space branch, which
                // checks distance.
                if (CurveTime >= MoveCurveTime)
                {
                    isMove = false;
                    transform.localPosition = DesVector;
                    Send();
                    if (isAutoDestroy)
                    {
                        Destroy(gameObject);
                    }
                }

            }
            else if (UseVector)
            {
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, DesVector, Time.deltaTime * curMoveSpeed);
                // Arrival counts once both x and y are within 1 unit; z is not compared, and the
                // assignment below snaps exactly onto the target.
                if (Mathf.Abs(transform.localPosition.x - DesVector.x) <= 1)
                {
                    if (Mathf.Abs(transform.localPosition.y - DesVector.y) <= 1)
                    {
                        isMove = false;
                        transform.localPosition = DesVector;
                        Send();
                        if (isAutoDestroy)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
            }
            else
            {
                // Used when neither SetVector nor SetCurve ran, so Destination must then be
                // assigned. Its position is re-read every frame, so a moving Destination is
                // followed.
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, Destination.localPosition, Time.deltaTime * curMoveSpeed);
                if (Mathf.Abs(transform.localPosition.x - Destination.localPosition.x) <= 1)
                {
                    if (Mathf.Abs(transform.localPosition.y - Destination.localPosition.y) <= 1)
                    {
                        isMove = false;
                        transform.localPosition = Destination.localPosition;
                        Send();
                        if (isAutoDestroy)
                        {
                            Destroy(gameObject);
                        }
                    }
                }

            }

        }
        else
        {

            if (UseCurve)
            {
                if (CurveDelayTime > 0)
                {
                    CurveDelayTime -= Time.deltaTime;
                    return;
                }
                if (bezier == null)
                {
                    Vector3 heightV = CTools.getVector3(transform.position.x, DesVector.y + CurveHeight, transform.position.z);
                    // Same control-point layout as the local branch, built from world position.
                    bezier = new Bezier(transform.position, CTools.getVector3(transform.position.x + (DesVector.x - transform.position.x) / 3, DesVector.y + CurveHeight, transform.position.z), CTools.getVector3((transform.position.x + 2 * (DesVector.x - transform.position.x) / 3), DesVector.y + CurveHeight, transform.position.z), DesVector);
                }
                CurveTime += Time.deltaTime;
                if (CurveTime >= MoveCurveTime)
                {
                    CurveTime = MoveCurveTime;
                }
                transform.position = bezier.GetPointAtTime(CurveTime / MoveCurveTime);
                // World-space curves finish by coming within 1 unit on x and y rather than by
                // time, so completion depends on where the arc's final point lands.
                if (Mathf.Abs(transform.position.x - DesVector.x) <= 1)
                {
                    if (Mathf.Abs(transform.position.y - DesVector.y) <= 1)
                    {
                        isMove = false;
                        transform.position = DesVector;
                        Send();
                        if (isAutoDestroy)
                        {
                            Destroy(gameObject);
                        }
                    }
                }

            }
            else if (UseVector)
            {
                transform.position = Vector3.MoveTowards(transform.position, DesVector, Time.deltaTime * curMoveSpeed);
                if (Mathf.Abs(transform.position.x - DesVector.x) <= 1)
                {
                    if (Mathf.Abs(transform.position.y - DesVector.y) <= 1)
                    {
                        isMove = false;
                        transform.position = DesVector;
                        Send();
                        if (isAutoDestroy)
                        {
                            Destroy(gameObject);
                        }
                    }
                }

            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, Destination.position, Time.deltaTime * curMoveSpeed);
                if (Mathf.Abs(transform.position.x - Destination.position.x) <= 1)
                {
                    if (Mathf.Abs(transform.position.y - Destination.position.y) <= 1)
                    {
                        isMove = false;
                        transform.position = Destination.position;
                        Send();
                        if (isAutoDestroy)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
            }

        }

    }

    /// <summary>
    /// Switches to a straight move toward TempVector at the starting speed. UseCurve still takes
    /// priority if it is set.
    /// </summary>
    public void SetVector(Vector3 TempVector)
    {
        curMoveSpeed = MoveSpeed;
        UseVector = true;
        DesVector = TempVector;
    }
    /// <summary>
    /// Starts an arc to TempVector after DelayTime seconds and resets speed. The arc's shape is
    /// computed only when the delay ends.
    /// </summary>
    public void SetCurve(Vector3 TempVector, float DelayTime)
    {
        curMoveSpeed = MoveSpeed;
        CurveDelayTime = DelayTime;
        UseCurve = true;
        DesVector = TempVector;
    }
    /// <summary>
    /// Runs only on arrival. An empty functionName still sets isSend, so later arrivals stay silent
    /// until the object is re-enabled.
    /// </summary>
    private void Send()
    {
        if (isSend)
        {
            return;
        }
        isSend = true;
        if (string.IsNullOrEmpty(functionName))
            return;
        if (target == null)
        {
            // Looked up by name and cached once found. GameObject.Find returns only active
            // objects, so an inactive or missing target is skipped.
            target = GameObject.Find(TargetName);
        }
        if (target != null)
            target.SendMessage(functionName, PressObject);
    }
}
