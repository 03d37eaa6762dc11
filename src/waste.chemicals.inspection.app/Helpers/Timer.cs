using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

namespace waste.chemicals.inspection.app.Helpers
{
    /// <summary>
    /// A cancellation source used as a repeating timer. Dispose only cancels it; it does not
    /// release the token source.
    /// </summary>
    sealed class Timer : CancellationTokenSource, IDisposable
    {
        public Timer(TimerCallback callback, object state, int dueTime, int period)
        {
            // If cancelled before dueTime, the delay ends cancelled and OnlyOnRanToCompletion
            // skips the loop entirely.
            Task.Delay(dueTime, Token).ContinueWith(async (t, s) =>
            {
                var tuple = (Tuple<TimerCallback, object>)s;

                while (true)
                {
                    // Checked once per tick, so after Dispose the loop may wait up to one period
                    // before it stops, but it starts no further callback.
                    if (IsCancellationRequested)
                        break;

                    // Not awaited, so a callback slower than the period overlaps the next one.
                    Task.Run(() => tuple.Item1(tuple.Item2));
                    await Task.Delay(period);
                }
            }, Tuple.Create(callback, state),
                CancellationToken.None,
                TaskContinuationOptions.OnlyOnRanToCompletion | TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
        }

        public new void Dispose()
        {
            Cancel();
        }
    }
}
