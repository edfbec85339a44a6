/*
 * Builds and parses a 42-character identifier: the UTC time in whole seconds as 10 uppercase hex
 * digits, followed by a new GUID as 32 uppercase hex digits. The public constructors keep the
 * exact UTC time, while Parse and TryParse rebuild it from the seconds alone.
 */
using System;
using System.Globalization;

namespace Jalrator.Profit.Office
{
    /// <summary>
    /// Provides an unique 42 characters long hexadecimal timestamp: datetime seconds (10 hex chars) + guid (32 hex chars)
    /// </summary>
    public class UniqueTimestamp
    {
        public string Id { get; }
        private readonly DateTime _dateTimeUtc;

        public UniqueTimestamp()
            : this(DateTime.UtcNow)
        {
        }

        public UniqueTimestamp(DateTime dateTime)
        {
            _dateTimeUtc = dateTime.ToUniversalTime();
            // Dividing ticks by TicksPerSecond drops the fraction of a second. For example, 255
            // seconds after DateTime.MinValue becomes 00000000FF.
            Id = $"{_dateTimeUtc.Ticks / TimeSpan.TicksPerSecond:X10}" + Guid.NewGuid().ToString("N").ToUpper();
        }

        /// <summary>
        /// Used by TryParse to keep the given id text instead of generating a new GUID.
        /// </summary>
        private UniqueTimestamp(string id, DateTime dateTimeUtc)
        {
            Id = id;
            _dateTimeUtc = dateTimeUtc;
        }

        public DateTime DateTimeUtc => _dateTimeUtc;
        public TimeSpan ElapsedTime => DateTime.UtcNow - _dateTimeUtc;

        public static UniqueTimestamp Parse(string id)
        {
            if (!TryParse(id, out var timestamp))
                throw new Exception("Invalid unique timestamp signature: " + id);

            return timestamp;
        }

        public static bool TryParse(string id, out UniqueTimestamp timestamp)
        {
            // id must not be null, because its Length is read first. The first 10 characters must
            // parse as hex and the remaining 32 as a GUID.
            if (id.Length == 42 &&
                long.TryParse(id.Substring(0, 10), NumberStyles.HexNumber, null, out var seconds) &&
                Guid.TryParse(id.Substring(10), out _))
            {
                timestamp = new UniqueTimestamp(id, new DateTime(seconds*TimeSpan.TicksPerSecond, DateTimeKind.Utc).ToUniversalTime());
                return true;
            }

            timestamp = null;
            return false;
        }
    }
}
