/*
 * Shows a month grid for the calendar, where each child cell stands for the month one above its
 * sibling index. Picking a cell moves the calendar date to that month and notifies the calendar,
 * and the layout and culture setters refresh cell states and labels.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Paroxe.SuperCalendar.Internal
{
    public class CalendarMonthPicker : UIBehaviour, IYearPickerHandler
    {
        public Calendar m_Calendar;

        private CalendarCell[] m_Cells;

        public void OnCellSelected(CalendarCell cell)
        {
            // The day is clamped to the new month's length, so 31 January becomes 28 or 29
            // February; year, time and Kind stay.
            m_Calendar.m_Date = new DateTime(m_Calendar.m_Date.Year, cell.transform.GetSiblingIndex() + 1, Mathf.Clamp(m_Calendar.m_Date.Day, 1, DateTime.DaysInMonth(m_Calendar.m_Date.Year, cell.transform.GetSiblingIndex() + 1)), m_Calendar.m_Date.Hour, m_Calendar.m_Date.Minute, m_Calendar.m_Date.Second, m_Calendar.m_Date.Millisecond, m_Calendar.m_Date.Kind);
            m_Calendar.OnMonthSelected();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            EnsureCells();
        }

        public void SetupCellsLayout(System.DateTime date)
        {
            EnsureCells();
            for (int i = 0; i < m_Cells.Length; i++)
            {
                // A selection mode above 2, or the highlight flag, marks the date's month
                // Selected; every other cell gets Current.
                if ((int)m_Calendar.SelectionMode > 2 || m_Calendar.HighlightSelectedMonth)
                {
                    if ((m_Cells[i].transform.GetSiblingIndex() + 1) == date.Month)
                    {
                        m_Cells[i].SetState(CalendarCell.CellState.Selected);
                        continue;
                    }
                }
                m_Cells[i].SetState(CalendarCell.CellState.Current);
            }
        }

        public void SetupCellsCulture(System.Globalization.CultureInfo culture)
        {
            EnsureCells();
            // Labels follow array order (i + 1), not sibling index.
            for (int i = 0; i < m_Cells.Length; i++)
                m_Cells[i].m_DayNumber.text = culture.DateTimeFormat.GetAbbreviatedMonthName(i + 1);
        }

        private void EnsureCells()
        {
            // Children are gathered only while the cache is empty.
            if (m_Cells == null || m_Cells.Length == 0)
                m_Cells = GetComponentsInChildren<CalendarCell>();
        }
    }
}
