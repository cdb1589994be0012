using System;
using System.Globalization;
using UnityEngine;

public class CalendarManager : MonoBehaviour
{
    public static class Calendar
    {
        /// <summary>
        /// Google Calendar gives an all-day event's date as "yyyy-MM-dd".
        /// </summary>
        public static DateTime ConvertToDateTime(string date)
        {
            return DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
