/// <summary>The period a career report covers.</summary>
public enum DataFilter
{
    DayWise,
    LastWeekWise,
    MonthWise
}
