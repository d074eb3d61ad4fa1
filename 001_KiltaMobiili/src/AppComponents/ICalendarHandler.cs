/*
 * Platform calendar contract: AskPermission takes a callback and returns a Task, and
 * AddEventToCalendar adds the event.
 */
using System.Threading.Tasks;

namespace KiltaMobiili.AppComponents
{
    public interface ICalendarHandler
    {
        Task AskPermission(System.Action addEventToCalendar);
        void AddEventToCalendar();
    }
}
