// Stand-in for the calendar asset's Calendar (Paroxe.SuperCalendar), missing from the repository. It holds ONE date
// and time, which the pages read and write under several names (EBKEGGANFGB on the year page, SelectedDate on the
// day page, m_Date on the month page, m_CurrentTime on the clock, OnDateChanged in the example), and one highlight
// switch and selection mode, under three and two spellings. It shows one page at a time (days, months or years, each a
// CalendarBottomContent with its picker), pages through them, lays the shown page out again whenever the date
// changes, tells the clock hands (m_OnTimeChanged) and raises m_OnDateTimeChanged when a day is chosen.
using System;
using System.Globalization;
using Paroxe.SuperCalendar.Internal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Paroxe.SuperCalendar
{
    public class Calendar : UIBehaviour
    {
        public CalendarBottomContent m_DayPage;
        public CalendarBottomContent m_MonthPage;
        public CalendarBottomContent m_YearPage;
        public Text m_Title;
        public Text m_DateText;
        public bool m_Animate = true;
        public UnityEvent m_OnDateTimeChanged = new UnityEvent();

        public event Action<DateTime> m_OnTimeChanged;

        private DateTime m_Value = DateTime.Now;
        private bool m_Highlight = true;
        private int m_Mode;
        private CalendarBottomContent m_Shown;

        public DateTime m_CurrentTime
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value)
                {
                    return;
                }
                m_Value = value;
                Refresh();
                if (m_OnTimeChanged != null)
                {
                    m_OnTimeChanged(value);
                }
            }
        }

        public DateTime m_Date { get { return m_CurrentTime; } set { m_CurrentTime = value; } }
        public DateTime SelectedDate { get { return m_CurrentTime; } set { m_CurrentTime = value; } }
        public DateTime EBKEGGANFGB { get { return m_CurrentTime; } set { m_CurrentTime = value; } }
        public DateTime OnDateChanged { get { return m_CurrentTime; } set { m_CurrentTime = value; } }

        public bool HighlightSelectedDay { get { return m_Highlight; } set { m_Highlight = value; } }
        public bool HighlightSelectedMonth { get { return m_Highlight; } set { m_Highlight = value; } }
        public bool IBOIOPALPKC { get { return m_Highlight; } set { m_Highlight = value; } }

        public int SelectionMode { get { return m_Mode; } set { m_Mode = value; } }
        public int FFKLANFFKHE { get { return m_Mode; } set { m_Mode = value; } }

        /// <summary>The first year on the year page.</summary>
        public int NAKGIDBKJIP;

        protected override void Start()
        {
            m_MonthPage.GetComponentInChildren<CalendarMonthPicker>(true).SetupCellsCulture(CultureInfo.InvariantCulture);
            m_MonthPage.gameObject.SetActive(false);
            m_YearPage.gameObject.SetActive(false);
            Open(m_DayPage);
        }

        public void ShowMonths() { Open(m_MonthPage); }

        public void ShowYears()
        {
            NAKGIDBKJIP = m_Value.Year - m_Value.Year % 12;
            Open(m_YearPage);
        }

        public void OnYearSelected() { Open(m_MonthPage); }
        public void OnMonthSelected() { Open(m_DayPage); }
        public void OnDaySelected() { m_OnDateTimeChanged.Invoke(); }

        public void NextPage() { Page(1); }
        public void PreviousPage() { Page(-1); }

        // A month on the day page, a year on the month page, a page of years on the year page.
        private void Page(int step)
        {
            if (m_Shown == m_YearPage)
            {
                NAKGIDBKJIP += step * m_YearPage.GetComponentsInChildren<CalendarCell>().Length;
                Refresh();
            }
            else
            {
                m_CurrentTime = m_Shown == m_DayPage ? m_Value.AddMonths(step) : m_Value.AddYears(step);
            }
        }

        private void Open(CalendarBottomContent page)
        {
            if (m_Shown != null && m_Shown != page)
            {
                m_Shown.HideImmediate();
                m_Shown.gameObject.SetActive(false);
            }
            m_Shown = page;
            page.Show(false, 0f);
            Refresh();
        }

        private void Refresh()
        {
            if (m_Shown == null)
            {
                return;
            }
            m_Shown.GetComponentInChildren<IYearPickerHandler>().SetupCellsLayout(m_Value);
            CultureInfo culture = CultureInfo.InvariantCulture;
            if (m_Shown == m_DayPage)
            {
                m_Title.text = m_Value.ToString("MMMM yyyy", culture);
            }
            else if (m_Shown == m_MonthPage)
            {
                m_Title.text = m_Value.ToString("yyyy", culture);
            }
            else
            {
                m_Title.text = NAKGIDBKJIP + " - " + (NAKGIDBKJIP + m_YearPage.GetComponentsInChildren<CalendarCell>().Length - 1);
            }
            m_DateText.text = m_Value.ToString("yyyy-MM-dd HH:mm:ss", culture);
        }
    }
}
