namespace WeR.Infrastructure.Enums
{
    /// <summary>
    /// The activity a device reports, as the panel sends it in two decimal digits; the event
    /// uploader reads the same numbers as its ActivityTypes.
    /// </summary>
    public enum ActivityType
    {
        Unknown = 0,
        Fridge = 1,
        EntranceDoor = 2,
        Bedroom = 3,
        ToiletRoom = 4,
        Bathroom = 5,
        LivingRoom = 6,
        DiningRoom = 7
    }
}
