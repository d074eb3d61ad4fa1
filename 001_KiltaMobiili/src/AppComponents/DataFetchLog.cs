using System;
using System.Collections.Generic;

namespace KiltaMobiili.AppComponents
{
    public class DataFetchLog
    {
        private Dictionary<string, DateTime> logData = new Dictionary<string, DateTime>();

        public void SetDataFetched(string key)
        {
            logData[key] = DateTime.Now;
        }

        /// <summary>
        /// Gets the data age or return null if no data stored.
        /// </summary>
        public TimeSpan? GetDataAge(string key)
        {
            if (logData.ContainsKey(key) == false)
            {
                return null;
            }
            else
            {
                return DateTime.Now - logData[key];
            }
        }

        /// <summary>
        /// Gets the data age in minutes or null, if no data stored.
        /// </summary>
        public double? GetDataAgeInMinutes(string key)
        {
            var ageTs = GetDataAge(key);
            if (ageTs == null)
            {
                return null;
            }
            else
            {
                return ageTs.Value.TotalMinutes;
            }
        }

        public bool IsDataFetched(string key)
        {
            if (logData.ContainsKey(key))
            {
                var data = logData[key];
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
