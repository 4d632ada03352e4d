/*
 * Lays a month out on a grid of day cells and turns a clicked cell back into a date on the owning
 * calendar. The grid starts on Sunday. Cells before the 1st show the last days of the previous
 * month, and cells after the month's last day continue into the next month. SetupCellsLayout fills
 * the cells from a date. OnCellSelected reverses that mapping using the clicked cell's sibling
 * index, so the child order must match the grid order.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace Paroxe.SuperCalendar.Internal
{
    public class CalendarDayPicker : UnityEngine.EventSystems.UIBehaviour, IYearPickerHandler
    {
        /// <summary>
        /// Calendar whose SelectedDate is read and overwritten here and which is notified after a
        /// pick.
        /// </summary>
        public Calendar m_Calendar;
        /// <summary>
        /// Day cells in hierarchy order; index i is grid slot i, counted from the top-left Sunday.
        /// </summary>
        private CalendarCell[] m_Cells;

        public void SetupCellsCulture(CultureInfo culture)
        {
        }

        public void OnCellSelected(CalendarCell cell)
        {
            // Grid position of the clicked cell; this is only correct while cells are laid out as
            // direct siblings in grid order.
            int cellIndex = cell.transform.GetSiblingIndex();

            // DayOfWeek casts Sunday to 0, so this counts the leading cells that belong to the
            // previous month.
            int firstDayOffset = (int)new DateTime(m_Calendar.SelectedDate.Year, m_Calendar.SelectedDate.Month, 1).DayOfWeek;
            int daysInMonth = DateTime.DaysInMonth(m_Calendar.SelectedDate.Year, m_Calendar.SelectedDate.Month);
            int daysInPreviousMonth = 0;

            if (m_Calendar.SelectedDate.Month == 1)
            {
                daysInPreviousMonth = DateTime.DaysInMonth(m_Calendar.SelectedDate.Year - 1, 12);
            }
            else
            {
                daysInPreviousMonth = DateTime.DaysInMonth(m_Calendar.SelectedDate.Year, m_Calendar.SelectedDate.Month - 1);
            }
            // A leading cell maps to the previous month. With an offset of 3 and a 31-day previous
            // month, cell 1 gives 31 - 3 + 1 + 1 = 30.
            if (cellIndex < firstDayOffset)
            {
                // Year and month come from AddMonths(-1) so that January rolls back to December of
                // the prior year; the time of day and Kind are kept.
                m_Calendar.SelectedDate = new DateTime(m_Calendar.SelectedDate.AddMonths(-1).Year, m_Calendar.SelectedDate.AddMonths(-1).Month, daysInPreviousMonth - firstDayOffset + cellIndex + 1, m_Calendar.SelectedDate.AddMonths(-1).Hour, m_Calendar.SelectedDate.AddMonths(-1).Minute, m_Calendar.SelectedDate.AddMonths(-1).Second, m_Calendar.SelectedDate.AddMonths(-1).Millisecond, m_Calendar.SelectedDate.AddMonths(-1).Kind);
            }
            else if (cellIndex > firstDayOffset + daysInMonth - 1)
            {
                m_Calendar.SelectedDate = new DateTime(m_Calendar.SelectedDate.AddMonths(1).Year, m_Calendar.SelectedDate.AddMonths(1).Month, cellIndex - daysInMonth - firstDayOffset + 1, m_Calendar.SelectedDate.AddMonths(1).Hour, m_Calendar.SelectedDate.AddMonths(1).Minute, m_Calendar.SelectedDate.AddMonths(1).Second, m_Calendar.SelectedDate.AddMonths(1).Millisecond, m_Calendar.SelectedDate.AddMonths(1).Kind);
            }
            else
            {
                m_Calendar.SelectedDate = new DateTime(m_Calendar.SelectedDate.Year, m_Calendar.SelectedDate.Month, cellIndex - firstDayOffset + 1, m_Calendar.SelectedDate.Hour, m_Calendar.SelectedDate.Minute, m_Calendar.SelectedDate.Second, m_Calendar.SelectedDate.Millisecond, m_Calendar.SelectedDate.Kind);
            }
            // The callback fires only after SelectedDate has already been replaced.
            m_Calendar.OnDaySelected();
        }

        public void SetupCellsLayout(DateTime date)
        {
            if (m_Cells == null)
                m_Cells = GetComponentsInChildren<CalendarCell>();

            int firstDayOffset = (int)new DateTime(date.Year, date.Month, 1).DayOfWeek;
            int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);
            // Requires at least offset + daysInMonth cells, up to 6 + 31 = 37, or the indexing
            // below goes out of range.
            CacheCells();
            if (firstDayOffset != 0)
            {
                int daysInPreviousMonth = 0;
                if (date.Month == 1)
                {
                    daysInPreviousMonth = DateTime.DaysInMonth(date.Year - 1, 12);
                }
                else
                {
                    daysInPreviousMonth = DateTime.DaysInMonth(date.Year, date.Month - 1);
                }
                for (int i = 0; i < firstDayOffset; i++)
                {
                    m_Cells[i].m_DayNumber.text = (daysInPreviousMonth - firstDayOffset + i + 1).ToString();
                    m_Cells[i].SetState(CalendarCell.CellState.Other);
                }
            }
            for (int j = 0; j < daysInMonth; j++)
            {
                m_Cells[j + firstDayOffset].m_DayNumber.text = (j + 1).ToString();
                m_Cells[j + firstDayOffset].SetState(CalendarCell.CellState.Current);
                if (j + 1 == date.Day)
                {
                    // The picked day is shown as Selected only when SelectionMode's integer value
                    // exceeds 4 or HighlightSelectedDay is set.
                    if ((int)m_Calendar.SelectionMode > 4 || m_Calendar.HighlightSelectedDay)
                    {
                        m_Cells[j + firstDayOffset].SetState(CalendarCell.CellState.Selected);
                    }
                }
            }
            // Trailing cells count up from 1 as days of the next month.
            for (int k = firstDayOffset + daysInMonth; k < m_Cells.Length; k++)
            {
                m_Cells[k].m_DayNumber.text = (k - daysInMonth - firstDayOffset + 1).ToString();
                m_Cells[k].SetState(CalendarCell.CellState.Other);
            }
        }

        private void CacheCells()
        {
            if (m_Cells == null || m_Cells.Length == 0)
                m_Cells = GetComponentsInChildren<CalendarCell>();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Cells are looked up again on enable, so the array is filled before any layout call.
            CacheCells();
        }
    }
}
