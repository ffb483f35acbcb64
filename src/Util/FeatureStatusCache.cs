using System;

namespace RenroDex.Licensing.Util
{
    /// <summary>
    /// A singleton cache of recently-verified features. Used to avoid re-processing of
    /// licensed features during high-frequency checks (such as within control rendering code).
    /// </summary>
    internal class FeatureStatusCache
    {
        /// <summary>
        /// Entries expire by time, so a status set here can read back as null later even though
        /// Clear was never called.
        /// </summary>
        private readonly TimeExpiringCache _cache;

        public FeatureStatusCache()
        {
            _cache = new TimeExpiringCache();
        }

        /// <summary>
        /// Looks up the FeatureStatus corresponding to the specified feature
        /// from this cache and returns it. Returns null if the status is not
        /// found or has expired.
        /// </summary>
        /// <param name="feature">The LicensedFeature for which to look up a FeatureStatus.</param>
        /// <returns>The FeatureStatus corresponding to the specified feature.</returns>
        public FeatureStatus this[LicensedFeature feature]
        {
            get
            {
                // A null feature reads as a cache miss instead of throwing.
                if (feature == null) return null;
                return (FeatureStatus) _cache[KeyFor(feature)];
            }
            set { _cache[KeyFor(feature)] = value; }
        }

        /// <summary>
        /// Clears the cache.
        /// </summary>
        public void Clear()
        {
            _cache.Clear();
        }

        private static string KeyFor(LicensedFeature feature)
        {
            // Name and version together form the key, so one name with two versions gets two
            // entries; for example "Foo" and "1.0" give "Foo__1.0".
            return ConvertTo.String(feature.Name) + "__" + ConvertTo.String(feature.Version);
        }
    }
}
