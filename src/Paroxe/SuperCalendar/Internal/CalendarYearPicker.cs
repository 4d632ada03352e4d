/*
 * Shows consecutive years in child cells starting at m_Calendar.NAKGIDBKJIP, and writes a chosen
 * year back into m_Calendar.EBKEGGANFGB. SetupCellsLayout labels the cells and sets their states;
 * OnCellSelected parses a label back as the year, then notifies the calendar.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Paroxe.SuperCalendar
{
	namespace Internal
	{
		public class CalendarYearPicker : UIBehaviour, IYearPickerHandler
		{
			public Calendar m_Calendar;

			private CalendarCell[] m_YearCells;

			private void FindYearCells()
			{
				// Only an empty or missing cache is refilled from the children.
				if (this.m_YearCells == null || this.m_YearCells.Length == 0)
				{
					this.m_YearCells = this.GetComponentsInChildren<CalendarCell>();
				}
			}

			public void SetupCellsCulture(System.Globalization.CultureInfo culture)
			{
			}

			public void OnCellSelected(CalendarCell cell)
			{
				// Keeps month, time and Kind but clamps the day to the new year's month length, so
				// Feb 29 2024 with 2023 picked becomes Feb 28.
				this.m_Calendar.EBKEGGANFGB = new DateTime(
				 System.Int32.Parse(cell.m_DayNumber.text),
				 this.m_Calendar.EBKEGGANFGB.Month,
				 Mathf.Clamp(this.m_Calendar.EBKEGGANFGB.Day, 1, System.DateTime.DaysInMonth(Int32.Parse(cell.m_DayNumber.text), this.m_Calendar.EBKEGGANFGB.Month)),
				 this.m_Calendar.EBKEGGANFGB.Hour,
				 this.m_Calendar.EBKEGGANFGB.Minute,
				 this.m_Calendar.EBKEGGANFGB.Second,
				 this.m_Calendar.EBKEGGANFGB.Millisecond,
				 this.m_Calendar.EBKEGGANFGB.Kind);
				m_Calendar.OnYearSelected();
			}

			public void SetupCellsLayout(DateTime date)
			{
				FindYearCells();


				int iStart = m_Calendar.NAKGIDBKJIP;
				for (int i = 0; i < m_YearCells.Length; i++)
				{
					m_YearCells[i].m_DayNumber.text = (iStart + i).ToString();
				}

				for (int i = 0; i < m_YearCells.Length; i++)
				{
					// Highlighting needs FFKLANFFKHE above zero or IBOIOPALPKC set; otherwise all
					// cells show Current.
					if ((int)m_Calendar.FFKLANFFKHE > 0 || m_Calendar.IBOIOPALPKC)
					{
						if (m_YearCells[i].m_DayNumber.text == date.Year.ToString())
						{
							m_YearCells[i].SetState(CalendarCell.CellState.Selected);
						}
						else
						{
							m_YearCells[i].SetState(CalendarCell.CellState.Current);
						}
					}
					else
					{
						m_YearCells[i].SetState(CalendarCell.CellState.Current);
					}

				}

			}

			protected override void OnEnable()
			{
				base.OnEnable();
				FindYearCells();
			}
		}
	}
}
