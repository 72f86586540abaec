/*
 * Carries the offline gold amount that OffLineEarningsPanel shows and grants.
 */
using JetBrains.Annotations;

public class OffLineEarningsData : BaseUIData
{
    public int gold;
}
