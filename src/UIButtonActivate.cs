using UnityEngine;

/// <summary>
/// When the button is clicked it will activate the specified game object.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        // When state is false the click hides target instead; a null target is ignored.
        if (target != null)
            NGUITools.SetActive(target, state);
    }
}
