/*
 * Builds EventData records from calendar event fields through the static NewEvent, which turns
 * optional date-times or date strings into concrete start and end values; the component itself
 * just holds one such record.
 */
using Google.Apis.Calendar.v3.Data;
using System;
using UnityEngine;

public class CalendarEvent : MonoBehaviour
{
    public EventData eventData;

    public static EventData NewEvent(string id, string summary, string description, string colorid, string startDate, DateTime? startDateTime, string endDate, DateTime? endDateTime, Event.CreatorData creator, DateTime? created, string link, string discordLink)
    {

        DateTime setStartDateTime;
        DateTime setEndDateTime;

        // A null startDateTime falls back to parsing the startDate string, and hasTime below stays
        // false.
        if (startDateTime == null)
        {
            setStartDateTime = CalendarManager.Calendar.ConvertToDateTime(startDate);
        }
        else
        {
            setStartDateTime = (DateTime)startDateTime;
        }

        if (endDateTime == null)
        {
            setEndDateTime = CalendarManager.Calendar.ConvertToDateTime(endDate);
        }
        else
        {
            setEndDateTime = (DateTime)endDateTime;
        }

        // Missing display names take the email up to its last "@", so "user@host" gives "user";
        // this changes the passed creator itself.
        if (creator.DisplayName == null)
        {
            creator.DisplayName = creator.Email.Remove(creator.Email.LastIndexOf("@"));
        }

        return new EventData
        {
            id = id,
            summary = summary,
            description = description,
            colorid = colorid,
            start = setStartDateTime,
            end = setEndDateTime,
            creator = creator,
            created = created,
            hasTime = startDateTime != null,
            link = link,
            discordLink = discordLink,
        };
    }
}
