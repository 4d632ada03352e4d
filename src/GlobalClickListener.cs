/*
 * Each frame, pressing the left mouse button anywhere invokes every handler subscribed to
 * onGlobalClick.
 */
using UnityEngine;

public class GlobalClickListener : MonoBehaviour
{
    public delegate void ClickHandler();
    public ClickHandler onGlobalClick;

    void Update()
    {
        // 全域點擊偵測（左鍵）
        if (Input.GetMouseButtonDown(0))
        {
            // Skips the call when no handler is subscribed.
            if (onGlobalClick != null)
                onGlobalClick();
        }
    }
}
