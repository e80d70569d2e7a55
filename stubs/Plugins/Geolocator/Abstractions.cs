// Stand-in for Plugin.Geolocator.Abstractions: a position and the event that carries it.
using System;

namespace Plugin.Geolocator.Abstractions
{
    /// <summary>
    /// Only two coordinates; the plugin's Position also has timestamp, accuracy and heading.
    /// </summary>
    public class Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }
}
