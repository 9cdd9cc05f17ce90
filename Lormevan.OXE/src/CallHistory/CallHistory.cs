/*
 * Keeps a capped, serializable log of calls, each entry naming an entity and the devices that
 * placed and received the call. CallHistoryEntries owns the list. Add appends entries, trims to
 * 15000, and PurgeOldEntries drops those older than 30 days. Entries match in three ways:
 * CallHistoryEntry.Equals compares entity and both devices' names and numbers exactly,
 * CallHistoryDevice.Equals compares numbers only and ignores case, and CallHistoryEntryComparer
 * treats two calls as matching when any device of one shares a number with any device of the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EldaNix.Windows.Forms.Lists;

namespace Lormevan.OXE.CallHistory
{
    /// <summary>
    /// One endpoint of a call. Both properties start as empty strings rather than null, so callers
    /// can compare them without a null check.
    /// </summary>
    [DataContract]
    public class CallHistoryDevice
    {
        
        private string name;

        
        private string number;

        
        [DataMember(Name="name")]
        public string Name
        {
            
            get
            {
                return this.name;
            }
            
            set
            {
                this.name = value;
            }
        }

        
        [DataMember(Name="number")]
        public string Number
        {
            
            get
            {
                return this.number;
            }
            
            set
            {
                this.number = value;
            }
        }

        
        public CallHistoryDevice()
        {
            this.Name = string.Empty;
            this.Number = string.Empty;
        }

        
        /// <summary>
        /// Identity rests on Number alone, compared without regard to case. Two devices with
        /// different names but numbers "ab12" and "AB12" are equal.
        /// </summary>
        public bool Equals(CallHistoryDevice obj)
        {
            bool result = this.Number.Equals(obj.Number, StringComparison.InvariantCultureIgnoreCase);
            
            return result;
        }

        
        public override string ToString()
        {
            string result = string.Format("[Name:Number {0}:{1}]", this.Name, this.Number);
            
            return result;
        }
        /// <summary>
        /// Hashes the number only, the same field Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }
    }

    /// <summary>
    /// Holds the entries in insertion order, so index 0 is the oldest entry added. This order lets
    /// Add trim from the front.
    /// </summary>
    [DataContract]
    public class CallHistoryEntries
    {
        
        private const int MaxEntries = 15000;

        
        private const int MaxEntryAgeDays = 30;

        
        private List<CallHistoryEntry> entries;

        
        [DataMember(Name="entries")]
        public List<CallHistoryEntry> Entries
        {
            
            get
            {
                return this.entries;
            }
            
            set
            {
                this.entries = value;
            }
        }

        
        /// <summary>
        /// Reserves room for the full 15000 entries up front, so the list does not grow step by
        /// step as it fills.
        /// </summary>
        public CallHistoryEntries()
        {
            this.Entries = new List<CallHistoryEntry>(15000);
        }

        
        /// <summary>
        /// Age is measured from midnight of the entry's day, not from its exact time. An entry
        /// stamped 10:00 on day D, checked at 09:00 on D+30, is 30.375 days old and is removed.
        /// Returns how many entries went.
        /// </summary>
        public int PurgeOldEntries()
        {
            int num = this.Entries.RemoveAll((CallHistoryEntry e) => DateTime.Now.Subtract(e.TimeStamp.Date).TotalDays > 30.0);
            
            return num;
        }

        
        public void Add(CallHistoryEntry entry)
        {
            // At the cap, the first (oldest) item in the list is dropped before the new one is appended, so
            // Add never takes the count above 15000.
            bool flag = this.Entries.Count >= 15000;
            if (flag)
            {
                this.Entries.RemoveAt(0);
            }
            this.Entries.Add(entry);
        }

        
        /// <summary>
        /// A null or empty id changes nothing. Otherwise every entry whose Id matches exactly, by
        /// case-sensitive ordinal compare, is removed.
        /// </summary>
        public void Remove(string id)
        {
            bool flag = string.IsNullOrEmpty(id);
            if (flag)
            {
                return;
            }
            this.Entries.RemoveAll((CallHistoryEntry e) => e.Id.Equals(id));
        }

        
        /// <summary>
        /// Matches through CallHistoryEntry.Equals, which ignores Id, TimeStamp and CallType. So
        /// every logged call with the same entity and the same caller and called names and numbers
        /// goes, not just the instance passed in.
        /// </summary>
        public void Remove(CallHistoryEntry entry)
        {
            bool flag = (entry == null);
            if (flag)
            {
                return;
            }
            this.Entries.RemoveAll((CallHistoryEntry e) => e.Equals(entry));
        }

        
        public void Clear()
        {
            this.Entries.Clear();
        }
    }

    /// <summary>
    /// One logged call. Its Id is unique per entry, while equality covers only the entity and the
    /// two devices.
    /// </summary>
    [DataContract]
    public class CallHistoryEntry : IEquatable<CallHistoryEntry>
    {
        
        private string id;
        private DateTime timeStamp;
        private PhoneListItem.PhoneListCallType callType;

        private CallHistoryDevice caller;
        private CallHistoryDevice called;
        
        private string entity;

        [DataMember(Name="id")]
        public string Id
        {
            
            get
            {
                return this.id;
            }
            
            set
            {
                this.id = value;
            }
        }

        [DataMember(Name="timeStamp")]
        public DateTime TimeStamp
        {
            
            get
            {
                return this.timeStamp;
            }
            
            set
            {
                this.timeStamp = value;
            }
        }

        [DataMember(Name="callType")]
        public PhoneListItem.PhoneListCallType CallType
        {
            
            get
            {
                return this.callType;
            }
            
            set
            {
                this.callType = value;
            }
        }

        [DataMember(Name="caller")]
        public CallHistoryDevice Caller
        {
            
            get
            {
                return this.caller;
            }
            
            set
            {
                this.caller = value;
            }
        }

        [DataMember(Name="called")]
        public CallHistoryDevice Called
        {
            
            get
            {
                return this.called;
            }
            
            set
            {
                this.called = value;
            }
        }

        [DataMember(Name="entity")]
        public string Entity
        {
            
            get
            {
                return this.entity;
            }
            
            set
            {
                this.entity = value;
            }
        }

        
        /// <summary>
        /// Each new entry gets a fresh GUID string as Id and the local time of construction as its
        /// stamp. The devices start empty, not null, so Equals and ToString can read them at once.
        /// </summary>
        public CallHistoryEntry()
        {
            this.CallType = default(PhoneListItem.PhoneListCallType);
            this.TimeStamp = DateTime.Now;
            this.Entity = string.Empty;
            this.Called = new CallHistoryDevice();
            this.Caller = new CallHistoryDevice();
            
            this.Id = Guid.NewGuid().ToString();
        }

        
        /// <summary>
        /// Unlike CallHistoryDevice.Equals, this compares both names and both numbers with exact,
        /// case-sensitive string equality. Id, TimeStamp and CallType play no part.
        /// </summary>
        public bool Equals(CallHistoryEntry other)
        {
            if (other == null)
            {
                return false;
            }
            if (!this.Entity.Equals(other.Entity))
            {
                return false;
            }
            if (!this.Called.Number.Equals(other.Called.Number))
            {
                return false;
            }
            if (!this.Called.Name.Equals(other.Called.Name))
            {
                return false;
            }
            if (!this.Caller.Number.Equals(other.Caller.Number))
            {
                return false;
            }
            if (!this.Caller.Name.Equals(other.Caller.Name))
            {
                return false;
            }
            return true;
        }

        
        /// <summary>
        /// Combines by XOR the hashes of the five strings that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            int num = this.Called?.Number?.GetHashCode() ?? 0;
            num = (num ^ this.Called?.Name?.GetHashCode()) ?? 0;
            num = (num ^ this.Caller?.Number?.GetHashCode()) ?? 0;
            num = (num ^ this.Caller?.Name?.GetHashCode()) ?? 0;
            num = (num ^ this.Entity?.GetHashCode()) ?? 0;
            
            return num;
        }

        
        /// <summary>
        /// Each device appears through its own ToString, for example "Called [Name:Number
        /// Desk:200]".
        /// </summary>
        public override string ToString()
        {
            string result = string.Format("Called {0}, Caller {1}, Entity {2}, Timestamp {3}", new object[]
            {
                this.Called,
                this.Caller,
                this.Entity,
                this.TimeStamp
            });
            
            return result;
        }
    }

    /// <summary>
    /// A loose matcher for grouping calls that share a party, whatever its direction.
    /// </summary>
    public class CallHistoryEntryComparer : IEqualityComparer<CallHistoryEntry>
    {
        
        /// <summary>
        /// Returns false if either entry is null, even when both are. Otherwise it checks called
        /// against called, caller against caller, and then both cross pairs. For example, x from
        /// 100 to 200 and y from 200 to 300 fail the first three checks, but x.Called (200) matches
        /// y.Caller (200), so they count as equal.
        /// </summary>
        public bool Equals(CallHistoryEntry x, CallHistoryEntry y)
        {
            if (x == null)
            {
                return false;
            }
            if (y == null)
            {
                return false;
            }
            if (x.Called.Equals(y.Called))
            {
                return true;
            }
            if (x.Caller.Equals(y.Caller))
            {
                return true;
            }
            if (x.Caller.Equals(y.Called))
            {
                return true;
            }
            return x.Called.Equals(y.Caller);
        }

        
        /// <summary>
        /// Adds the two device hashes. Since addition is order-free, swapping caller and called
        /// leaves the hash the same, and a missing device adds 0.
        /// </summary>
        public int GetHashCode(CallHistoryEntry obj)
        {
            CallHistoryDevice called = obj.Called;
            int num = called != null ? called.GetHashCode() : 0;
            CallHistoryDevice caller = obj.Caller;
            int num2 = caller != null ? caller.GetHashCode() : 0;
            return num + num2;
        }
    }
}
