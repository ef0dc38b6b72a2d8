/*
 * Draws full-screen black fades with GL on the camera it sits on, and drives related screen
 * effects. SetFadeBack picks an effect type and duration. Update advances a timer and derives the
 * alpha a, which OnPostRender uses for a black quad over the whole screen for types 1 to 3. Type 3
 * ends itself and clears ScriptObject.EffectScreen_TeleportHero and
 * ScriptGlobleDate.ScriptIsRunning, while type 4 draws nothing and only holds the static IsShank
 * flag for its duration. Other methods push camera zoom values into ScriptObject, spawn a
 * Screen_WhiteBlack overlay under the main camera, or report timer progress.
 */
using UnityEngine;

public class EffectScreen : MonoBehaviour {

    //利用GL渲染类效果
    public Material mat;
    public GameObject ShowScreen;

    [HideInInspector]
    public int EffectType;          //表现性质   0为无效果 1为渐入 2为渐出 3为渐入渐出 4为闪烁
    [HideInInspector]
    public float EffectTime;        //时间
    private float EffectTimeCount;  //计时
    /// <summary>
    /// Alpha of the black overlay, from 0 (clear) to 1 (opaque).
    /// </summary>
    private float a = 0;            //透明度变化
    /// <summary>
    /// Set by CloseEffect. OnPostRender then draws one transparent quad and clears the flag.
    /// </summary>
    private bool IsClose = false;   //手动关闭

    /// <summary>
    /// Static, so other code can read the flash state without a reference to this component.
    /// </summary>
    public static bool IsShank = false;         //角色闪烁状态

    private bool IsCameraScale = false;         //放大缩小状态

    private float ShankY = 5f;

    void Update() {
        if (EffectType > 0) {
            switch (EffectType) {
                case 1:
                EffectTimeCount += Time.deltaTime;
                // Clamping keeps a at no more than 1. With EffectTime 2, after 2.5 s the count is
                // held at 2 and a = 1.
                if (EffectTimeCount >= EffectTime) {
                    EffectTimeCount = EffectTime;
                }
                a = EffectTimeCount / EffectTime;
                break;
                case 2:
                EffectTimeCount += Time.deltaTime;
                if (EffectTimeCount >= EffectTime) {
                    EffectTimeCount = EffectTime;
                }
                // Fade out is the reverse: a count of 0.5 with EffectTime 2 gives a = 1 - 0.25 =
                // 0.75.
                a = 1.0f - (EffectTimeCount / EffectTime);
                break;
                case 3:
                EffectTimeCount += Time.deltaTime;
                if (EffectTimeCount >= EffectTime) {
                    // CloseEffect zeroes the count, so the count is set back to EffectTime
                    // afterwards. EffectOver then reports true, and a ends at 0.
                    CloseEffect();
                    ScriptObject.EffectScreen_TeleportHero = 0;
                    ScriptGlobleDate.ScriptIsRunning = false;
                    EffectTimeCount = EffectTime;
                    a = 1.0f - (EffectTimeCount / EffectTime);
                } else if (EffectTimeCount >= EffectTime / 2) {
                    a = 1.0f - ((EffectTimeCount - EffectTime / 2) * 2 / EffectTime);
                } else {
                    a = EffectTimeCount * 2 / EffectTime;
                }
                break;
                case 4:
                EffectTimeCount += Time.deltaTime;
                // Type 4 only holds IsShank true until the time has passed.
                if (EffectTimeCount >= EffectTime) {
                    IsShank = false;
                    CloseEffect();
                    EffectTimeCount = EffectTime;
                }
                break;
            }
        }
    }

    void OnPostRender() {
        // Unity's bool test on an Object is false for a missing or destroyed material, so nothing
        // is drawn then.
        if (!mat) {
            Debug.LogError("Please Assign a material on the inspector");
            return;
        }

        GL.PushMatrix();
        //设置当前材质的Pass,0为第0个Pass  
        mat.SetPass(0);
        //此代码声明接下来的绘制在2D空间内，原点在左下方  
        GL.LoadOrtho();
        // LoadOrtho maps the screen to the 0..1 range, which is why DrawRect divides pixel
        // coordinates by the screen size.
        GL.Begin(GL.QUADS);

        //在屏幕范围内画矩形，传入的是矩形在2D空间的坐标和大小，还有颜色

        if (EffectType == 1 || EffectType == 2 || EffectType == 3) {
            DrawRect(0, 0, Screen.width, Screen.height, new Color(0, 0, 0, a));
        }
        // The quad drawn here is fully transparent and appears in the first render after
        // CloseEffect.
        if (IsClose) {
            IsClose = false;
            DrawRect(0, 0, Screen.width, Screen.height, new Color(0, 0, 0, 0));
        }
        


        GL.End();
        GL.PopMatrix();
    }

    public void SetFadeBack(int EffectID, float FadeTime) {
        EffectType = EffectID;
        EffectTime = FadeTime;
        EffectTimeCount = 0;
        if (EffectID == 4) {
            IsShank = true;
        }
    }

    public bool GetCamareScale() {
        return IsCameraScale;
    }

    public void SetCamareScale(bool IsOpen, float ScreenSiza, float ShowTime) {
        if (IsOpen) {
            IsCameraScale = true;
            ScriptGlobleDate.CameraIsRunning = true;
            ScriptObject.SetScreenSize = ScreenSiza;
            ScriptObject.SetScreenSizeMaxTime = ShowTime;
            // A size within 399..401 (e.g. 400) sets isSetScreenSize to 2, and any other size sets
            // it to 1.
            if (ScriptObject.SetScreenSize >= 399f && ScriptObject.SetScreenSize <= 401f) {
                ScriptObject.isSetScreenSize = 2;
            } else {
                ScriptObject.isSetScreenSize = 1;
            }
        } else {
            // Turning off acts only while a zoom is active, so a repeated off call leaves
            // ScriptObject untouched.
            if (IsCameraScale) {
                IsCameraScale = false;
                ScriptGlobleDate.CameraIsRunning = false;
                ScriptObject.SetScreenSize = ScreenSiza;
                ScriptObject.SetScreenSizeMaxTime = ShowTime;
                if (ScriptObject.SetScreenSize >= 399f && ScriptObject.SetScreenSize <= 401f) {
                    ScriptObject.isSetScreenSize = 2;
                } else {
                    ScriptObject.isSetScreenSize = 1;
                }
            }
        }
    }

    public void SetScreenEffect(int index, float ShowTime) {
        SetShowScreen(index, ShowTime);
    }
    private void SetShowScreen(int index, float ShowTime) {
        GameObject b = Instantiate(ShowScreen) as GameObject;
        b.transform.parent = Camera.main.transform;
        // Centres the clone on the camera in x and y, and uses its world z as the local z.
        b.transform.localPosition = CTools.getVector3(0, 0, b.transform.position.z);
        Screen_WhiteBlack a = b.GetComponent<Screen_WhiteBlack>();
        // An index other than 0, 1 or 2 still creates the overlay but calls no setter on it.
        switch (index) {
            //0为白 1为黑 2为红
            case 0:
            a.setwhite(ShowTime);
            break;
            case 1:
            a.setblack(ShowTime);
            break;
            case 2:
            a.setred(ShowTime);
            break;
        }
    }

    public void CloseEffect() {
        IsClose = true;
        EffectType = 0;
        EffectTimeCount = 0;
    }

    public int EffectID() {
        return EffectType;
    }

    public bool EffectOver() {
        // True once the timer reaches EffectTime. After CloseEffect zeroes the count, it is false
        // again for any positive EffectTime.
        if (EffectTimeCount >= EffectTime) {
            return true;
        } else {
            return false;
        }
    }

    public bool EffectShowTime(float time) {
        // True from the halfway point of EffectTime, which for type 3 is the moment the screen is
        // fully black.
        if (EffectTimeCount >= EffectTime / 2) {
            return true;
        } else {
            return false;
        }
    }

    /// 画矩形的方法  
    void DrawRect(float x, float y, float width, float height, Color color) {
        // 因为后面会自动调整为一般的窗口坐标系，原点在左上方  
        // 这里y方向上先反一下，使原点位于左下角  
        y = Screen.height - y - height;

        int positionZ = 0; // 矩形的z轴位置  

        // The four vertices run bottom-left, top-left, top-right, bottom-right, giving the single
        // quad that GL.QUADS expects from four calls.
        GL.Color(color);
        // 画矩形  
        GL.Vertex3(x / Screen.width, y / Screen.height, positionZ);
        GL.Vertex3(x / Screen.width, (y + height) / Screen.height, positionZ);
        GL.Vertex3((x + width) / Screen.width, (y + height) / Screen.height, positionZ);
        GL.Vertex3((x + width) / Screen.width, y / Screen.height, positionZ);
    }


}
