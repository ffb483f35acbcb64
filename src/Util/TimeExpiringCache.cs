using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace RenroDex.Licensing.Util {
    /// <summary>
    /// A simple hash table that retains the content of the table for some
    /// period of time.  After the specified expiration period , the subsequent 
    /// get operation after the insertion of an item will cause the cache to be cleared 
    /// and to return nothing.
    /// </summary>
    [ComVisible(false)]
    public class TimeExpiringCache {
        private readonly int _expirationMilliseconds;
        private readonly Hashtable _cache;
        private int _resetTime;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeExpiringCache"/> class.
        /// </summary>
        public TimeExpiringCache() : this(/* 5 minutes */ 300000) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeExpiringCache"/> class.
        /// </summary>
        /// <param name="expirationMilliseconds">The expiration milliseconds.</param>
        public TimeExpiringCache(int expirationMilliseconds) {
            _cache = new Hashtable();
            _expirationMilliseconds = expirationMilliseconds;
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Object"></see> at the specified key.
        /// </summary>
        public object this[object key] {
            get {
                // Reading Expired also clears the table, so an expired value is gone for good, not
                // just hidden.
                return Expired ? null : _cache[key];
            }
            set {
                // Any store restarts the period for every entry, not just the stored one.
                _cache[key] = value;
                ResetExpiration();
            }
        }

        /// <summary>
        /// Gets the current tick count.  This method exists simply for testability.
        /// </summary>
        /// <value>The current tick count.</value>
        protected virtual int CurrentTick {
            get {
                return Environment.TickCount;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this cache is expired based on
        /// whether the expiration milliseconds has passed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if expired; otherwise, <c>false</c>.
        /// </value>
        public bool Expired {
            get {
                // Zero marks a cache never reset. A reset at a tick of exactly zero also looks
                // unreset, and the cache reads as expired.
                bool expired = _resetTime == 0
                    ? true
                    // The absolute difference on long values addresses the TickCount wrap-around.
                    : Math.Abs((long)CurrentTick - _resetTime) >= _expirationMilliseconds;
                if (expired) {
                    // Clearing on expiry means the following store starts from an empty table.
                    Clear();
                }
                return expired;
            }            
        }

        /// <summary>
        /// Clears the contents of the cache.
        /// </summary>
        public void Clear() {
            _cache.Clear();
        }

        /// <summary>
        /// Restts expiration timer and marks cache as active.
        /// </summary>
        internal void ResetExpiration() {
            // Stores the tick without clearing, so entries held before the reset are valid again
            // if not already cleared.
            _resetTime = CurrentTick;
        }
    }
}
