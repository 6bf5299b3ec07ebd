using System;

public static class SaleManager
{
    // Saturdays and Sundays are sale days.
    public static bool IsSaleDay()
    {
        DayOfWeek today = DateTime.Now.DayOfWeek;
        return today == DayOfWeek.Saturday || today == DayOfWeek.Sunday;
    }
}
