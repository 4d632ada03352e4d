/*
 * A clock-hand UI element that both shows and edits the time held by a parent Calendar. While
 * idle, Update eases the needle toward a target rotation that is recomputed whenever the calendar
 * reports a time change. While it is being dragged, the pointer sets the rotation directly, and
 * each angle change is turned into a new calendar time. OnEnable finds the Calendar, subscribes
 * once and syncs the needle, OnDisable unsubscribes, and the drag flag stops Update from pulling
 * against the user.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Paroxe.SuperCalendar.Internal
{
    public class CalendarNeedle : UIBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public enum NeedleUnit
        {
            Second,
            Minute,
            Hour
        }

        public NeedleUnit m_NeedleType;

        /// <summary>
        /// Target rotation. Only UpdateNeedleTimeValue writes it, and Update eases toward it.
        /// </summary>
        private Quaternion m_NeedleRotation = Quaternion.identity;
        /// <summary>
        /// Screen point of the pointer, rebuilt from the press position plus every drag delta since
        /// then.
        /// </summary>
        private Vector2 m_DownPosition;

        private Calendar m_Calendar;

        private bool m_CalendarListenerSet;
        private bool m_IsDragged;

        /// <summary>
        /// Angles are negated because a positive Unity z rotation turns counter-clockwise. Hour
        /// uses 30° per hour plus the minute fraction, so 3:30 gives -(90 + 15) = -105°, and hours
        /// 13–23 wrap onto the same dial. Minute uses 6° per minute plus the second fraction, and
        /// second uses 6° per whole second.
        /// </summary>
        private void UpdateNeedleTimeValue(DateTime time)
        {
            if (m_NeedleType == NeedleUnit.Hour)
                m_NeedleRotation = Quaternion.Euler(0f, 0f, -(time.Hour * 30f + time.Minute / 60f * 30f));
            else if (m_NeedleType == NeedleUnit.Minute)
                m_NeedleRotation = Quaternion.Euler(0f, 0f, -(time.Minute * 6f + time.Second / 60f * 6f));
            else if (m_NeedleType == NeedleUnit.Second)
                m_NeedleRotation = Quaternion.Euler(0f, 0f, -time.Second * 6f);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            m_DownPosition = eventData.pressPosition;
            m_IsDragged = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            m_DownPosition += eventData.delta;

            Vector3 upPosition;
            if(RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, m_DownPosition, 
                eventData.pressEventCamera, out upPosition))
            {
                // Trace: a pointer straight above the pivot gives direction (0,-1), atan2 -90,
                // then 270, then 90, so z = 0 (twelve o'clock). A pointer to the right gives
                // (-1,0), then 180, then 180, so z = -90 (three o'clock).
                var directionNormalized = (transform.position - upPosition).normalized;
                var newAngle = Mathf.Atan2(directionNormalized.y, directionNormalized.x) * Mathf.Rad2Deg;

                if (newAngle < 0)
                    newAngle = 360 + newAngle;

                newAngle = 360 - newAngle;

                // Kept before the overwrite so the change since the last drag event can be turned
                // into a time delta.
                var oldRotation = transform.localRotation;
                transform.localRotation = Quaternion.Euler(0f, 0f, -newAngle + 90f);

                if (m_NeedleType == NeedleUnit.Hour)
                {

                    // Calculate time shift

                    {
                        var currentHour = m_Calendar.m_CurrentTime.Hour;
                        // eulerAngles.z lies in [0,360). For example z = 270 gives 9, and 12 - 9
                        // gives hour 3, while z = 0 gives 12 % 12 = 0.
                        var oldHour = (12 - (int) oldRotation.eulerAngles.z / 30) % 12;
                        var newHour = (12 - (int) transform.localRotation.eulerAngles.z / 30) % 12;

                        // Crossing twelve clockwise, for example from 11 to 1, turns new into 13
                        // and gives an offset of +2. The reverse crossing gives a negative offset.
                        if (oldHour > 9 && oldHour < 12 && newHour < oldHour && newHour < 3)
                        {
                            newHour += 12;
                        }
                        else if (newHour > 9 && newHour < 12 && oldHour < newHour && oldHour < 3)
                        {
                            newHour -= 12;
                        }

                        if (currentHour != oldHour)
                        {
                            oldHour += 12;
                            newHour += 12;
                        }

                        // AddHours lets the date roll over when the time crosses midnight.
                        var offset = newHour - oldHour;

                        var shifted = m_Calendar.m_CurrentTime.AddHours(offset);
                        m_Calendar.m_CurrentTime = new DateTime(shifted.Year, shifted.Month, shifted.Day,
                            shifted.Hour, shifted.Minute, shifted.Second, shifted.Millisecond, shifted.Kind);
                    }

                }
                else if (m_NeedleType == NeedleUnit.Minute)
                {
                    // z = 90 gives 15, and 60 - 15 gives minute 45.
                    var oldMinute = (60 - (int) oldRotation.eulerAngles.z / 6) % 60;
                    var newMinute = (60 - (int) transform.localRotation.eulerAngles.z / 6) % 60;

                    var offset = 0;

                    // Passing twelve clockwise, for example from 58 to 2, adds an hour, and
                    // passing it backward subtracts one. The minute is then set directly from the
                    // dial.
                    if (oldMinute > 45 && oldMinute < 60 && newMinute < oldMinute && newMinute < 15)
                    {
                        offset = 1;
                    }
                    else if (newMinute > 45 && newMinute < 60 && oldMinute < newMinute && oldMinute < 15)
                    {
                        offset = -1;
                    }

                    var shifted = m_Calendar.m_CurrentTime.AddHours(offset);
                    m_Calendar.m_CurrentTime = new DateTime(shifted.Year, shifted.Month, shifted.Day,
                        shifted.Hour, newMinute, shifted.Second, shifted.Millisecond, shifted.Kind);
                }
                else if (m_NeedleType == NeedleUnit.Second)
                {
                    var oldSecond = (60 - (int)oldRotation.eulerAngles.z / 6) % 60;
                    var newSecond = (60 - (int) transform.localRotation.eulerAngles.z / 6) % 60;

                    var offset = 0;

                    // Same wrap rule as the minute hand, but the carry goes into minutes.
                    if (oldSecond > 45 && oldSecond < 60 && newSecond < oldSecond && newSecond < 15)
                    {
                        offset = 1;
                    }
                    else if (newSecond > 45 && newSecond < 60 && oldSecond < newSecond && oldSecond < 15)
                    {
                        offset = -1;
                    }

                    var shifted = m_Calendar.m_CurrentTime.AddMinutes(offset);
                    m_Calendar.m_CurrentTime = new DateTime(shifted.Year, shifted.Month, shifted.Day,
                        shifted.Hour, shifted.Minute, newSecond, shifted.Millisecond, shifted.Kind);
                }
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            m_IsDragged = false;
        }

        private void Update()
        {
            // Skipping the lerp during a drag keeps the needle from being pulled back toward the
            // old time.
            if (m_IsDragged) return;

            // Moving a fraction of deltaTime × 5 each frame gives an easing that slows as the
            // needle nears the target.
            transform.localRotation = Quaternion.Lerp(transform.localRotation, m_NeedleRotation, Time.deltaTime * 5f);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if(m_Calendar == null)
                m_Calendar = GetComponentInParent<Calendar>();

            // The flag prevents a second subscription. The needle syncs right after subscribing.
            if (m_CalendarListenerSet) return;
            m_Calendar.m_OnTimeChanged += UpdateNeedleTimeValue;
            m_CalendarListenerSet = true;
            UpdateNeedleTimeValue(m_Calendar.m_CurrentTime);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // The flag is cleared so that the next OnEnable subscribes again and resyncs.
            if(!m_CalendarListenerSet) return;
            m_Calendar.m_OnTimeChanged -= UpdateNeedleTimeValue;
            m_CalendarListenerSet = false;

        }
    }
}
