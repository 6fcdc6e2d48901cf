/*
 * A safe that stays open while any WeaponCollectAnimation is playing and closes otherwise. The
 * image animation plays forward to open and reversed to close. Update turns OPENING into OPEN and
 * CLOSING into CLOSED once the animation stops, then asks Open or Close for the current state.
 */
using UnityEngine;

public class Safe : MonoBehaviour
{
    UIImageAnimation anim;
    public SafeState safeState = SafeState.CLOSED;
    [System.Serializable]
    public enum SafeState { OPEN, OPENING, CLOSING, CLOSED }

    void Awake()
    {
        anim = GetComponent<UIImageAnimation>();
    }

    void Update()
    {
        // Settling the state first lets a later Open or Close in the same frame see OPEN or
        // CLOSED.
        if (!anim.isPlaying)
        {
            switch (safeState)
            {
                case SafeState.CLOSING:
                    safeState = SafeState.CLOSED;
                    break;
                case SafeState.OPENING:
                    safeState = SafeState.OPEN;
                    break;
            }
        }

        if (WeaponCollectAnimation.NumberOfAnimationsPlaying > 0)
        {
            Open();
        }
        else
        {
            Close();
        }
    }

    public void Open()
    {
        // Requests already heading that way are ignored, so the per-frame calls do not restart the
        // animation. A safe that is still closing can switch straight to opening.
        if (safeState == SafeState.OPEN || safeState == SafeState.OPENING)
        {
            return;
        }
        safeState = SafeState.OPENING;
        anim.Play();
    }

    public void Close()
    {
        if (safeState == SafeState.CLOSED || safeState == SafeState.CLOSING)
        {
            return;
        }
        safeState = SafeState.CLOSING;
        anim.PlayReversed();
    }

}
