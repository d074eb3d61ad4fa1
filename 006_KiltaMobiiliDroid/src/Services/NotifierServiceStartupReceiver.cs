/*
 * Starts NotifierServiceKT whenever the device finishes booting or the service's own alarm
 * broadcast arrives, so polling resumes after a restart and continues on each alarm tick.
 */
using Android.App;
using Android.Content;

namespace KiltaMobiili.Droid.Services
{
    [BroadcastReceiver()]
    [IntentFilter(new[] { Intent.ActionBootCompleted, NotifierServiceKT.IntentIdKT },
                    Categories = new[] { Intent.CategoryDefault })]
    public class NotifierServiceStartupReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (null != context)
            {
                Intent pollIntent = new Intent(context, typeof(NotifierServiceKT));
                context.StartService(pollIntent);
            }
        }
    }
}
