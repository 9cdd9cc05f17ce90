/*
 * Mutable pair of two untyped values with value equality: two pairs are equal when their First
 * values and their Second values are each equal by object.Equals. The framework wrapper uses it to
 * carry a string and the caller's user state into its login event.
 */
using System;

namespace EldaNix.Integration.ICS.OT.Api
{
    public class ObjectPair : IEquatable<ObjectPair>
    {
        public object First { get; set; }
        public object Second { get; set; }

        public ObjectPair() : this(null, null) { }
        public ObjectPair(object first) : this(first, null) { }
        public ObjectPair(object first, object second)
        {
            First = first;
            Second = second;
        }

        public bool Equals(ObjectPair other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return Equals(other.First, First) && Equals(other.Second, Second);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type check means an instance of a subclass is never equal to an
            // ObjectPair.
            if (obj.GetType() != typeof(ObjectPair))
                return false;

            return Equals((ObjectPair)obj);
        }

        public override int GetHashCode()
        {
            // A null member counts as 0; for example, member hashes 1 and 2 give 1*397 ^ 2 = 399.
            // The properties are settable, so changing a pair held in a hashed collection changes
            // its hash.
            return ((First != null ? First.GetHashCode() : 0) * 397) ^ (Second != null ? Second.GetHashCode() : 0);
        }

        public static bool operator ==(ObjectPair left, ObjectPair right)
        {
            // object.Equals handles null on either side before it reaches the override, so null ==
            // null is true.
            return Equals(left, right);
        }

        public static bool operator !=(ObjectPair left, ObjectPair right)
        {
            return !Equals(left, right);
        }
    }
}
