/*
 * Year-picker contract: react to a selected cell, lay out cells, apply culture.
 */
using System;

public interface IYearPickerHandler
{
    void OnCellSelected(Paroxe.SuperCalendar.Internal.CalendarCell cell);
    void SetupCellsLayout(DateTime date);
    void SetupCellsCulture(System.Globalization.CultureInfo culture);
}
