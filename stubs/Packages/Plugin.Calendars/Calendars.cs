// Stand-in for the Plugin.Calendars package (namespaces Plugin.Calendars and
// Plugin.Calendars.Abstractions), which no registry serves: the phone has one calendar, the
// events added to it are kept in memory (CalendarsImplementation.Events) and each is printed
// as one line.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Calendars.Abstractions;

namespace Plugin.Calendars.Abstractions
{
    public class Calendar
    {
        public string Name { get; set; }
    }

    public class CalendarEventReminder
    {
    }

    public class CalendarEvent
    {
        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public IList<CalendarEventReminder> Reminders { get; set; }
    }

    public interface ICalendars
    {
        Task<IList<Calendar>> GetCalendarsAsync();
        Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent);
    }
}

namespace Plugin.Calendars
{
    public static class CrossCalendars
    {
        public static ICalendars Current { get; } = new CalendarsImplementation();
    }

    public class CalendarsImplementation : ICalendars
    {
        /// <summary>The calendars of the phone.</summary>
        public static List<Calendar> Calendars { get; } = new List<Calendar> { new Calendar { Name = "Calendar" } };

        /// <summary>Every event added, with the calendar it went to, oldest first.</summary>
        public static List<(Calendar Calendar, CalendarEvent Event)> Events { get; } = new List<(Calendar, CalendarEvent)>();

        public Task<IList<Calendar>> GetCalendarsAsync()
        {
            lock (Calendars)
            {
                return Task.FromResult<IList<Calendar>>(new List<Calendar>(Calendars));
            }
        }

        /// <summary>Adds the event, or replaces it when this very event was added before.</summary>
        public Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            if (calendar == null) throw new ArgumentNullException(nameof(calendar));
            if (calendarEvent == null) throw new ArgumentNullException(nameof(calendarEvent));
            lock (Events)
            {
                var index = Events.FindIndex(e => ReferenceEquals(e.Event, calendarEvent));
                if (index >= 0)
                    Events[index] = (calendar, calendarEvent);
                else
                    Events.Add((calendar, calendarEvent));
            }
            Console.Out.WriteLine("[Calendar] " + calendar.Name + ": " + calendarEvent.Name + " " +
                calendarEvent.Start.ToString("yyyy-MM-dd HH:mm") + " - " + calendarEvent.End.ToString("yyyy-MM-dd HH:mm") +
                (string.IsNullOrEmpty(calendarEvent.Location) ? "" : " @ " + calendarEvent.Location) +
                " reminders=" + (calendarEvent.Reminders?.Count ?? 0));
            return Task.CompletedTask;
        }
    }
}
