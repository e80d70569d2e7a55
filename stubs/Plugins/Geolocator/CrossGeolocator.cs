// Stand-in for Plugin.Geolocator (a device API, not served): no position until the phone
// stand-in sets one; PositionChanged is raised while listening.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static GeolocatorImplementation Current { get; set; } = new GeolocatorImplementation();
    }

    public class GeolocatorImplementation
    {
        private Position _position;

        public double DesiredAccuracy { get; set; }
        public bool IsListening { get; private set; }
        public event EventHandler<PositionEventArgs> PositionChanged;

        /// <summary>The phone moved to this place.</summary>
        public void SetPosition(double latitude, double longitude)
        {
            _position = new Position(latitude, longitude);
            if (IsListening)
                PositionChanged?.Invoke(this, new PositionEventArgs(_position));
        }

        public Task<Position> GetLastKnownLocationAsync()
        {
            return Task.FromResult(_position);
        }

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            // With no position set this throws at once; the plugin waits up to the timeout for a
            // fix.
            if (_position == null)
                throw new TimeoutException("No position known.");
            return Task.FromResult(_position);
        }

        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false)
        {
            // Only flags listening; events come from SetPosition, not from a device.
            IsListening = true;
            return Task.FromResult(true);
        }

        public Task<bool> StopListeningAsync()
        {
            IsListening = false;
            return Task.FromResult(true);
        }
    }
}
