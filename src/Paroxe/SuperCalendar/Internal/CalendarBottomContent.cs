/*
 * Animates a calendar's bottom content panel in and out by scaling it and fading its CanvasGroup.
 * Show and Hide set the starting pose, set progress to minus the delay and raise a flag. Update
 * then advances and eases that progress each frame until it reaches 1, then clears both flags.
 * ShowImmediate and HideImmediate set the CanvasGroup directly, with no animation. Show and Hide
 * expect the CanvasGroup to have been fetched already by OnEnable or by an immediate method.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Paroxe.SuperCalendar.Internal
{
    public class CalendarBottomContent : UIBehaviour
    {
        public float m_TopPadding = 23;

        public CalendarLayoutGroup m_CalendarLayoutGroup;

        CanvasGroup m_CanvasGroup;
        /// <summary>
        /// Animation progress. It is negative during the start delay and then rises to 1. Update
        /// clamps it to 0..1 before easing, so scale and alpha hold their start values until the
        /// delay has passed.
        /// </summary>
        float m_A = 0;
        bool m_Show = false;
        bool m_Hide = false;
        bool m_ToSmall = false;
        bool m_FirstPage = false;
        Calendar m_Calendar;

        Vector3 m_SmallScale = Vector3.one * 2;
        Vector3 m_BigScale = Vector3.one * .75f;
        float m_AnimTime = .5f;

        void Update()
        {
            if (m_Show || m_Hide)
            {
                if (m_Calendar == null)
                    m_Calendar = GetComponentInParent<Calendar>();

                // When the calendar does not animate, progress jumps to 1 and the final pose is
                // applied on this frame.
                if (m_Calendar.m_Animate)
                {
                    // With m_AnimTime at 0.5, progress grows by twice the elapsed seconds. A full
                    // run takes 0.5 s, and a delay of 0.2 holds for 0.1 s.
                    m_A += Time.deltaTime / m_AnimTime;
                    if (m_A >= 1f)
                        m_A = 1;
                }
                else
                    m_A = 1f;

                float alpha = 0;
                float easeA = 0;

                if (m_Show)
                {
                    easeA = EaseOutCubic(Mathf.Clamp01(m_A), 0, 1f, 1f);
                    alpha = EaseOutCubic(Mathf.Clamp01(m_A), 0, 1f, 1f);
                }
                else
                {
                    easeA = EaseOutCubic(Mathf.Clamp01(m_A), 0, 1f, 1f);
                    alpha = EaseOutCubic(Mathf.Clamp01(m_A), 0, 1f, 1f);
                }

                // Showing moves from the big start scale (first page) or the small one down to
                // unit scale. Hiding moves from unit scale to the big scale on the first page, or
                // to the small scale otherwise.
                if (m_Show)
                    transform.localScale = Vector3.Lerp(m_ToSmall ? m_BigScale : m_SmallScale, Vector3.one, easeA);
                else
                    transform.localScale = Vector3.Lerp(Vector3.one, m_FirstPage ? m_BigScale : m_SmallScale, easeA);

                m_CanvasGroup.alpha = m_Show ? alpha : 1 - alpha;

                if (m_A >= 1)
                {
                    m_Show = false;
                    m_Hide = false;
                }
            }
        }

        public void ShowImmediate()
        {
            if (m_CanvasGroup == null)
                m_CanvasGroup = GetComponent<CanvasGroup>();
            m_CanvasGroup.alpha = 1;
            m_CanvasGroup.interactable = true;
            m_CanvasGroup.blocksRaycasts = true;
        }

        public void HideImmediate()
        {
            if (m_CanvasGroup == null)
                m_CanvasGroup = GetComponent<CanvasGroup>();
            m_CanvasGroup.alpha = 0;
            m_CanvasGroup.interactable = false;
            m_CanvasGroup.blocksRaycasts = false;
        }

        public void Show(bool _FirstPage, float _Delay)
        {
            if (!this.gameObject.activeInHierarchy)
            {
                // Activating the object runs OnEnable first, which fetches the CanvasGroup used
                // below.
                this.gameObject.SetActive(true);
            }

            // Pages other than the first are moved to the last sibling so they draw over the
            // others.
            if (!_FirstPage)
                this.gameObject.transform.SetAsLastSibling();

            m_A = -_Delay;
            m_Show = true;
            m_Hide = false;

            transform.localScale = _FirstPage ? m_BigScale : m_SmallScale;
            m_CanvasGroup.alpha = 0;
            m_CanvasGroup.interactable = true;
            m_CanvasGroup.blocksRaycasts = true;
            m_ToSmall = _FirstPage;
        }

        public void Hide(bool _FirstPage, float _Delay)
        {
            if (!_FirstPage)
                this.gameObject.transform.SetAsLastSibling();

            m_A = -_Delay;
            m_Hide = true;
            m_Show = false;

            transform.localScale = Vector3.one;
            m_CanvasGroup.alpha = 1;
            m_CanvasGroup.interactable = false;
            m_CanvasGroup.blocksRaycasts = false;
            m_FirstPage = _FirstPage;
        }

        public CalendarLayoutGroup GetContentLayoutGroup()
        {
            return m_CalendarLayoutGroup;
        }

        protected override void OnEnable()
        {
            if (m_CanvasGroup == null)
                m_CanvasGroup = GetComponent<CanvasGroup>();

            if (m_Calendar == null)
                m_Calendar = GetComponentInParent<Calendar>();
        }

        float EaseOutCubic(float t, float b, float c, float d)
        {
            // With t=0.5 and d=1, t becomes -0.5, so the result is c*(-0.125+1)+b = 0.875. The
            // curve starts fast and slows near the end.
            t = (t / d - 1);
            return c * ((t) * t * t + 1) + b;
        }
    }
}
