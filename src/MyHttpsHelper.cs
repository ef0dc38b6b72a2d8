/*
 * Wraps one Unity WWW request at a time and reports its outcome through callbacks, driven by the
 * owner calling onUpdate with elapsed time each frame. Starting a request stores the callbacks and
 * an optional context object. onUpdate then checks timeout, error and completion in that order,
 * and clears every stored reference once the request ends.
 */
using UnityEngine;
public class MyHttpsHelper
{
    public delegate void WWWCallBackOK(string text, MonoBehaviour CObj);
    public delegate void WWWCallBackError(string error, MonoBehaviour CObj);
    private WWW m_www = null;
    private float m_CallUseTime = 0;
    private bool m_bIsBeginRequest = false;
    /// <summary>
    /// Starts true and becomes true again only on success; a timeout or error leaves it false.
    /// </summary>
    private bool m_bIsDone = true;
    private WWWCallBackOK m_WWWCallBackOK = null;
    private WWWCallBackError m_WWWCallBackError = null;
    private MonoBehaviour m_Obj = null;
    public bool IsBeginRequest
    {
        get
        {
            return m_bIsBeginRequest;
        }
        set
        {
            m_bIsBeginRequest = value;
        }
    }
    public bool IsDone
    {
        get
        {
            return m_bIsDone;
        }
        set
        {
            m_bIsDone = value;
        }
    }
    public void WWW(string url, WWWCallBackOK callBackOK, WWWCallBackError callBackError)
    {
        WWW(url, null, null, callBackOK, callBackError);
    }
    public void WWW(string url, MonoBehaviour CObj, WWWCallBackOK callBackOK, WWWCallBackError callBackError)
    {
        WWW(url, null, CObj, callBackOK, callBackError);
    }
    public void WWW(string url, WWWForm form, WWWCallBackOK callBackOK, WWWCallBackError callBackError)
    {
        WWW(url, form, null, callBackOK, callBackError);
    }
    /// <summary>
    /// Replaces any pending request without notifying its callbacks. Passing a form makes the
    /// request a POST.
    /// </summary>
    public void WWW(string url, WWWForm form, MonoBehaviour CObj, WWWCallBackOK callBackOK, WWWCallBackError callBackError)
    {
        m_Obj = CObj;
        m_WWWCallBackOK = callBackOK;
        m_WWWCallBackError = callBackError;
        if (form != null)
            m_www = new WWW(url, form);
        else
            m_www = new WWW(url);
        m_bIsBeginRequest = true;
        m_bIsDone = false;
        m_CallUseTime = 0;
    }
    public void onUpdate(float time)
    {
        if (m_bIsBeginRequest)
        {
            m_CallUseTime += time;
            // A request still running after 10 seconds of accumulated time fails with the string
            // "0" instead of a real error text.
            if (m_CallUseTime >= 10.0f)
            {
                m_bIsBeginRequest = false;
                if (m_WWWCallBackError != null)
                {
                    m_WWWCallBackError("0", m_Obj);
                }
            }
            else if (m_www != null && m_www.error != null)
            {
                // The error check comes before completion, so a failed request never reaches the
                // success callback.
                m_bIsBeginRequest = false;
                if (m_WWWCallBackError != null)
                {
                    m_WWWCallBackError(m_www.error, m_Obj);
                }
            }
            else if (m_www != null && m_www.isDone)
            {
                if (m_WWWCallBackOK != null)
                {
                    m_WWWCallBackOK(m_www.text, m_Obj);
                }
                m_bIsDone = true;
                m_bIsBeginRequest = false;
            }
            // Runs on the same frame the request ends, so the callbacks run before references are
            // dropped and later onUpdate calls do nothing.
            if (!m_bIsBeginRequest)
            {
                m_www = null;
                m_WWWCallBackError = null;
                m_WWWCallBackOK = null;
                m_Obj = null;
            }
        }
    }
}
