namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The kind of an activity rule, as the panel sends it in two decimal digits.
    /// </summary>
    public enum ActivityRuleTypes
    {
        BED_OCCUPANCY_BED_SENSOR_EXIT_BED_THRESHOLD,
        DAILY_ACTIVITY_DETECTIONS,
        HOUR_ACTIVITY_DETECTIONS,
        HOUR_MAX_ACTIVITY_DETECTIONS,
        HOUR_MIN_ACTIVITY_DETECTIONS,
        MOTION_MAT_HEALTHY_LIMIT,
        QUARTER_DAY_DETECTIONS,
        QUARTER_DAY_MAX_DETECTIONS,
        QUARTER_DAY_MIN_DETECTIONS,
        UNAVAILABILITY
    }
}
