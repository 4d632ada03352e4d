/*
 * Logs the serialized calendar's OnDateChanged value, then overwrites it with a fixed DateTime.
 */
using UnityEngine;
using Paroxe.SuperCalendar;

public class CalendarEventExample : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector, or the handler throws on first access.
    /// </summary>
    [SerializeField]
    private Calendar m_Calendar;

    public void OnCalendarDateTimeChanged()
    {
        Debug.Log(m_Calendar.OnDateChanged);
        m_Calendar.OnDateChanged = new System.DateTime(2020, 5, 2);
    }
}
