/*
 * Drags the target with the mouse while a pointer is held on this object, keeping the offset from
 * the press so the target doesn't snap to the cursor.
 */
using UnityEngine;

using UnityEngine.EventSystems;

namespace ColorPickerUtil.Demo {
    public class FloatingWindow : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

        [SerializeField] Transform target;

        private bool isFloat = false;
        private Vector3 diff;

        void Update () {

            if (!this.isFloat)
                return;
            this.target.position = Input.mousePosition + this.diff;

        }

        void IPointerDownHandler.OnPointerDown( PointerEventData eventData ) {
            
            this.isFloat =  true;
            // Captured once per press; e.g. target at (100,50) pressed at (90,40) gives (10,10),
            // kept each frame.
            this.diff = target.position - Input.mousePosition;

        }

        void IPointerUpHandler.OnPointerUp (PointerEventData eventData) {

            this.isFloat = false;

        }
    }

}
