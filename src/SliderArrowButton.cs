/*
 * Steps a Scrollbar's value by incrementValue when arrow buttons call these methods, pinning it at
 * 0 or 1, and drifts it upward while the pointer hovers during thumbnail dragging.
 */
using UnityEngine;
using UnityEngine.UI;


public class SliderArrowButton : MonoBehaviour
{
    public float incrementValue = 0.1f;
    public Scrollbar slider; // Variable for the slider

    public void DecrementSlider()
    {
        float sizeBefore = slider.size;
        slider.value = slider.value - incrementValue;
        // Past the lower bound, the value is pinned to 0 and the size read before the step is
        // written back.
        if (slider.value < 0f)
        {
            slider.value = 0;
            slider.size = sizeBefore;
        }
    }

    public void OnMouseExit()
    {
    }

    public void IncrementSlider()
    {
        float sizeBefore = slider.size;
        slider.value = slider.value + incrementValue;
        if (slider.value > 1f)
        {
            slider.value = 1;
            slider.size = sizeBefore;
        }
    }

    // Triggering sliding of thumbnails
    public void OnMouseOver()
    {
        Debug.Log("Mouse is over hover gameobject");
        if (ImageSelector.draggingThumbnails)
        {
            // Scaling by frame time makes the default drift 0.1 per second; at 0.02 s per frame
            // that is 0.002.
            slider.value += incrementValue * Time.deltaTime;
        }
    }
}
