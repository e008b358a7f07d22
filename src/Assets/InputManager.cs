/*
 * Gathers player input in one singleton. Each frame it tracks the held state of the left and right
 * arrow keys and the A and D keys, using key-down and key-up edges. It also tests whether a touch
 * or mouse click landed inside a screen rectangle, and reads device tilt. The remote-debug flags
 * let the editor act as Android or iPhone for tilt input. Awake clears those flags on any other
 * platform, so builds use only the real platform check.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private readonly KeyCode buttonRight = KeyCode.RightArrow;
    private readonly KeyCode buttonLeft = KeyCode.LeftArrow;
    private readonly KeyCode ALTbuttonRight = KeyCode.D;
    private readonly KeyCode ALTbuttonLeft = KeyCode.A;
    public bool remotedebug_android=true;
    public bool remotedebug_iphone=true;

    private static InputManager instance;
    private bool buttonRightPressed;
    private bool buttonLeftPressed;
    private bool ALTbuttonRightPressed;
    private bool ALTbuttonLeftPressed;

    public static InputManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        // Outside the Windows and macOS editors both remote-debug flags are forced off, whatever
        // the inspector says.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            remotedebug_android = false;
            remotedebug_iphone = false;
        }
        if (remotedebug_iphone && remotedebug_android)
        {
            Debug.LogWarning("RemoteDebug Activated to Two Platforms!");
        }

        instance = this;
        buttonLeftPressed = false;
        buttonRightPressed = false;
    }

    void Update()
    {
        // Each key keeps a latched flag: set on the key-down frame and cleared only on the key-up
        // frame, so it reads as held between them.
        if (!buttonLeftPressed)
        {
            if (Input.GetKeyDown(buttonLeft))
            {
                buttonLeftPressed = true;
            }
        }
        else
        {
            if (Input.GetKeyUp(buttonLeft))
            {
                buttonLeftPressed = false;
            }
        }

        if (!buttonRightPressed)
        {
            if (Input.GetKeyDown(buttonRight))
            {
                buttonRightPressed = true;
            }
        }
        else
        {
            if (Input.GetKeyUp(buttonRight))
            {
                buttonRightPressed = false;
            }
        }
        
        if (!ALTbuttonLeftPressed)
        {
            if (Input.GetKeyDown(ALTbuttonLeft))
            {
                ALTbuttonLeftPressed = true;
            }
        }
        else
        {
            if (Input.GetKeyUp(ALTbuttonLeft))
            {
                ALTbuttonLeftPressed = false;
            }
        }

        if (!ALTbuttonRightPressed)
        {
            if (Input.GetKeyDown(ALTbuttonRight))
            {
                ALTbuttonRightPressed = true;
            }
        }
        else
        {
            if (Input.GetKeyUp(ALTbuttonRight))
            {
                ALTbuttonRightPressed = false;
            }
        }
    }

    /// <summary>
    /// True only in the frame the Return key goes down; touches are not considered.
    /// </summary>
    public bool GetAnyTouch()
    {
        return Input.GetKeyDown(KeyCode.Return);
    }

    /// <summary>
    /// Both touch positions and Input.mousePosition are pixel coordinates with the origin at the
    /// bottom-left, so region must use the same space. The bounds are strict, so a press exactly on
    /// an edge does not count.
    /// </summary>
    public bool GetTouchOn(Rect region)
    {
        bool touched = false;
        // When any touch is present, the mouse is not checked at all; a mouse click counts only
        // when there are no touches.
        if(Input.touchCount > 0)
        {
            // Only touches in their Began phase count, and the loop stops at the first one inside
            // the region.
            for (int i = 0; !touched && i < Input.touchCount; i++)
            {
                if(Input.touches[i].phase == TouchPhase.Began)
                {
                    if (Input.touches[i].position.x > region.xMin)
                    {
                        if (Input.touches[i].position.x < region.xMax)
                        {
                            if (Input.touches[i].position.y > region.yMin)
                            {
                                if (Input.touches[i].position.y < region.yMax)
                                {
                                    touched = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            if (Input.mousePosition.x > region.xMin)
            {
                if (Input.mousePosition.x < region.xMax)
                {
                    if (Input.mousePosition.y > region.yMin)
                    {
                        if (Input.mousePosition.y < region.yMax)
                        {
                            touched = true;
                        }
                    }
                }
            }
        }
        return touched;
    }

    public bool GetLeftPressed()
    {
        // The arrow key and its A or D alternative are merged, so either one counts as the
        // direction being held.
        return buttonLeftPressed || ALTbuttonLeftPressed;
    }

    public bool GetRightPressed()
    {
        return buttonRightPressed || ALTbuttonRightPressed;
    }

    /// <summary>
    /// Returns sideways tilt (acceleration.x) on Android or iPhone, or in the editor when the
    /// matching remote-debug flag is set; otherwise it returns 0.
    /// </summary>
    public float GetAccelerometer()
    {
        if (Application.platform == RuntimePlatform.Android || remotedebug_android)//RemoteDebug
        {
            return Input.acceleration.x;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || remotedebug_iphone)//RemoteDebug
        {
            return Input.acceleration.x;
        }
        return 0;
    }
}
