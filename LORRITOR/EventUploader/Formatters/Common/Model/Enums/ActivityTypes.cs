/*
 * Room and appliance categories for activity data, with Unknown as the zero default.
 */
namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public enum ActivityTypes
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
