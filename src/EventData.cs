/*
 * Plain holder for one event's data, filled by CalendarEvent.NewEvent, which never sets isDone, so
 * it starts false.
 */
using Google.Apis.Calendar.v3.Data;
using System;

public class EventData
{
    public string id;

    public string summary;

    public string description;

    public string colorid;

    public DateTime start;

    public DateTime end;

    public Event.CreatorData creator;

    public DateTime? created;

    public bool hasTime;

    public bool isDone;

    public string link;

    public string discordLink;
}
