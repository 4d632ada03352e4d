/*
 * Clears the UI selection held by the active EventSystem whenever this object is selected or one
 * of its public handler methods runs. Each handler starts a coroutine on this MonoBehaviour, of
 * two kinds: the NextFrame coroutines wait one frame before calling SetSelectedGameObject(null),
 * and the Now coroutines call it at once. The only shared state is EventSystem.current, which must
 * exist when the clear runs. Coroutines belong to this component, so disabling or destroying its
 * GameObject stops any clear that is still waiting.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Implementing ISelectHandler makes the EventSystem call OnSelect whenever this GameObject becomes
/// the selected object.
/// </summary>
public class ResetButtonSelection : MonoBehaviour, ISelectHandler
{
    /// <summary>
    /// The EventSystem is still inside its selection call when it invokes this, and it rejects a
    /// nested SetSelectedGameObject made during that call, so the clear is deferred one frame.
    /// </summary>
    public void OnSelect(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame());
    }

    /// <summary>
    /// Handlers with the BaseEventData signature defer the clear through a NextFrame coroutine; the
    /// argument is passed in but does not change what happens.
    /// </summary>
    public void ClearSelectionFromHandler1(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame1());
    }

    public void ClearSelectionFromHandler2(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame2());
    }

    /// <summary>
    /// Uses a Now coroutine, so the selection is cleared before StartCoroutine returns rather than
    /// one frame later.
    /// </summary>
    public void ClearSelectionFromHandler3(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow1());
    }

    public void ClearSelectionFromHandler4(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame3());
    }

    public void ClearSelectionFromHandler5(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow2());
    }

    public void ClearSelectionFromHandler6(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame4());
    }

    public void ClearSelectionFromHandler7(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame5());
    }

    public void ClearSelectionFromHandler8(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame6());
    }

    public void ClearSelectionFromHandler10(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow3());
    }

    public void ClearSelectionFromHandler11(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame7());
    }

    public void ClearSelectionFromHandler12(BaseEventData eventData)
    {
        // Runs the same coroutine as handler 5.
        StartCoroutine(ClearSelectionNow2());
    }

    public void ClearSelectionFromHandler13(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow4());
    }

    public void ClearSelectionFromHandler14(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame8());
    }

    public void ClearSelectionFromHandler15(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame6());
    }

    public void ClearSelectionFromHandler16(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow5());
    }

    public void ClearSelectionFromHandler17(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame9());
    }

    public void ClearSelectionFromHandler18(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame5());
    }

    public void ClearSelectionFromHandler19(BaseEventData eventData)
    {
        // Behaves the same as OnSelect, including the one-frame wait.
        StartCoroutine(ClearSelectionNextFrame());
    }

    public void ClearSelectionFromHandler20(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow6());
    }

    public void ClearSelectionFromHandler21(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow5());
    }

    public void ClearSelectionFromHandler22(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame10());
    }

    public void ClearSelectionFromHandler23(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow5());
    }

    public void ClearSelectionFromHandler24(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame2());
    }

    public void ClearSelectionFromHandler25(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame3());
    }

    public void ClearSelectionFromHandler26(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNextFrame2());
    }

    public void ClearSelectionFromHandler27(BaseEventData eventData)
    {
        StartCoroutine(ClearSelectionNow6());
    }

    /// <summary>
    /// Uses the same wait-then-clear steps as each NextFrame coroutine below.
    /// </summary>
    private IEnumerator ClearSelectionNextFrame()
    {
        // Yielding null suspends until the next frame's Update pass, by which time the selection
        // that triggered the handler has finished.
        yield return null;
        // Requires an EventSystem in the scene when the frame resumes, since EventSystem.current
        // is null otherwise and this call throws.
        EventSystem.current.SetSelectedGameObject(null); // Deselect all UI elements
    }

    private IEnumerator ClearSelectionNextFrame1()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame2()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame3()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame4()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame5()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame6()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame7()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame8()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame9()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    private IEnumerator ClearSelectionNextFrame10()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(null);
    }

    /// <summary>
    /// Same pattern in each Now coroutine: StartCoroutine runs the iterator synchronously up to its
    /// first yield, so the clear happens during the handler call.
    /// </summary>
    private IEnumerator ClearSelectionNow1()
    {
        EventSystem.current.SetSelectedGameObject(null);
        // Ends the coroutine without yielding a value, so no later step is scheduled.
        yield break;
    }

    private IEnumerator ClearSelectionNow2()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield break;
    }

    private IEnumerator ClearSelectionNow3()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield break;
    }

    private IEnumerator ClearSelectionNow4()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield break;
    }

    private IEnumerator ClearSelectionNow5()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield break;
    }

    /// <summary>
    /// Handlers 20 and 27 both start this coroutine; like the other Now versions it clears the
    /// selection immediately.
    /// </summary>
    private IEnumerator ClearSelectionNow6()
    {
        EventSystem.current.SetSelectedGameObject(null);
        yield break;
    }
}
