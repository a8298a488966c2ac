using System;

namespace ZalriLio.DtsCompare.ObjectModel
{
    /// <summary>
    /// Wrapper class as a replacement for COM objects
    /// </summary>
    [Serializable]
    public sealed class SubstituteComObject
    {
        /// <summary>
        /// Serialization keeps this field, so a deserialized copy compares equal to the object it
        /// came from.
        /// </summary>
        private readonly Guid _id;

        internal SubstituteComObject()
        {
            _id = Guid.NewGuid();
        }

        /// <summary>
        /// The unique ID of this object
        /// </summary>
        public Guid ID
        {
            get { return _id; }
        }

        /// <summary>
        /// Returns a formatted string for this object's Guid
        /// </summary>
        public override string ToString()
        {
            // The "b" format gives braced, hyphenated text such as
            // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            return _id.ToString("b");
        }

        /// <summary>
        /// Overriding the equality method
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            SubstituteComObject substitute = obj as SubstituteComObject;
            if (null == substitute)
            {
                return false;
            }
            if (Object.ReferenceEquals(this, substitute))
            {
                return true;
            }
            return _id.Equals(substitute._id);
        }

        /// <summary>
        /// Overriding the Hash code calculation method
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the same Guid that Equals compares, so equal objects always share a hash
            // code.
            return _id.GetHashCode();
        }

        /// <summary>
        /// Overriding the custom operator ==
        /// </summary>
        public static bool operator ==(SubstituteComObject subst1, SubstituteComObject subst2)
        {
            // Casting to object makes the null checks below compare references; testing the typed
            // parameters with == would call this operator again and never return.
            object o1 = subst1;
            object o2 = subst2;

            if (o1 == null && o2 == null)
            {
                return true;
            }

            if (o1 == null || o2 == null)
            {
                return false;
            }

            return subst1.Equals(subst2);
        }

        /// <summary>
        /// Overriding the custom operator !=
        /// </summary>
        public static bool operator !=(SubstituteComObject subst1, SubstituteComObject subst2)
        {
            return (!(subst1 == subst2));
        }
    }
}
