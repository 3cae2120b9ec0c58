/// <summary>
/// Unit of an AX time value; 0 (no member) means seconds.
/// </summary>
internal enum t_AX_time
{
    Hours = 1,
    QuarterHours = 2,
    Minutes = 3,
    AX_time_t1970 = 4,
}
