/*
 * Shows one of two child objects to present an on or off state. Awake applies DefaultStates once,
 * ClickToggleButton flips the state, and ClickToggleButtonStates sets it directly. CurrentStates
 * always matches whichever object was activated last.
 */
using UnityEngine;

public enum ToggleStates
{
    ON,
    OFF
}

public class ToggleScripte : MonoBehaviour {

    public GameObject ToggleOn;//打开状态按钮
    public GameObject ToggleOff;//关闭状态按钮
    public ToggleStates DefaultStates;//设置默认Toggle状态
    /// <summary>
    /// Hidden from the inspector because Awake and both click methods write it.
    /// </summary>
    [HideInInspector]
    public ToggleStates CurrentStates;

    /// <summary>
    /// Guards Awake so the default is applied only if no click method has already set a state.
    /// </summary>
    bool isinited;

    void Awake()
    {
        if (!isinited)
        {
            //如果选中状态等于开启的话 那么 ToggleOn的Active为true，反之按钮状态为 关闭
            isinited = true;
            if (DefaultStates == ToggleStates.ON)
            {
				ToggleOn.SetActive(true);
				ToggleOff.SetActive(false);
                CurrentStates = ToggleStates.ON;
            }
            else
            {
				ToggleOn.SetActive(false);
				ToggleOff.SetActive(true);
                CurrentStates = ToggleStates.OFF;
            }
        }
    }

    //点击按钮触发
    public void ClickToggleButton()
    {
        // Setting the flag here means a later first Awake, for example when the object becomes
        // active afterwards, won't overwrite this state with the default.
        isinited = true;
        //开启的话，开启变为不可用关闭变为可用，当前状态变为 OFF
        if (CurrentStates == ToggleStates.ON)
        {
			ToggleOn.SetActive(false);
			ToggleOff.SetActive(true);
            CurrentStates = ToggleStates.OFF;
        }
        //反之
        else
        {
			ToggleOn.SetActive(true);
			ToggleOff.SetActive(false);
            CurrentStates = ToggleStates.ON;
        }
    }

    //以参数的形式控制toggle状态
    public void ClickToggleButtonStates(ToggleStates states)
    {
        isinited = true;
        //如果传入参数为状态开启的话，切换物体为开启状态
        if (states == ToggleStates.ON)
        {
			ToggleOn.SetActive(true);
			ToggleOff.SetActive(false);
            CurrentStates = ToggleStates.ON;

        }
        else//反之
        {
			ToggleOn.SetActive(false);
			ToggleOff.SetActive(true);
            CurrentStates = ToggleStates.OFF;
        }
    }

}
