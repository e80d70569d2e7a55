/*
 * Runs an action repeatedly, waiting one period before each call, until the token is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LorraLia.Carsharing.Mobile.Portable.Tools
{
    public class PeriodicTask
    {
        public static async Task Run(Action action, TimeSpan period, CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Cancelling during the wait makes Task.Delay throw, so Run ends cancelled; the
                // check below covers cancellation that arrives just after the delay.
                await Task.Delay(period, cancellationToken);

                if (!cancellationToken.IsCancellationRequested)
                    action();
            }
        }

        public static Task Run(Action action, TimeSpan period)
        {
            return Run(action, period, CancellationToken.None);
        }
    }
}
