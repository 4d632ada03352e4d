// Stand-in for UnityEngine.UI's ScrollRect (no Unity here): holds its content and its horizontal scrollbar; with no
// layout, the scrollbar's value is the scroll position.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        public RectTransform viewport { get; set; }

        public Scrollbar horizontalScrollbar { get; set; }
    }
}
