// Stand-in for Google's calendar data class (package Google.Apis.Calendar.v3, not served here):
// only the creator of an event, which CalendarEvent and EventData use.
namespace Google.Apis.Calendar.v3.Data
{
    public class Event
    {
        public class CreatorData
        {
            public string DisplayName { get; set; }
            public string Email { get; set; }
        }
    }
}
