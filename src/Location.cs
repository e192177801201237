/*
 * Holds a map point as latitude and longitude with a description, all set by the one constructor,
 * though the public setters allow later changes.
 */
using Newtonsoft.Json;

namespace Obsalin
{
    public class Location
    {
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string description { get; set; }

        public Location(double latitude, double longitude, string description)
        {
            this.latitude = latitude;
            this.longitude = longitude;
            this.description = description;
        }
    }
}
