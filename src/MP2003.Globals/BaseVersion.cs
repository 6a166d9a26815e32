/*
 * An immutable pair of numbers whose equality, ordering, hash and text form all rest on one
 * private comparison, so the operators always agree with one another.
 */
namespace QuaneRen.MP2003.Globals
{
    /// <summary>
    /// A database version hi.lo, compared by the high part, then the low part.
    /// </summary>
    public class BaseVersion
    {
        private readonly int hiVer;
        private readonly int loVer;

        public BaseVersion(int hiVer, int loVer)
        {
            this.hiVer = hiVer;
            this.loVer = loVer;
        }

        public int HiVer
        {
            get { return hiVer; }
        }

        public int LoVer
        {
            get { return loVer; }
        }

        private static int Compare(BaseVersion a, BaseVersion b)
        {
            // Example: 1.10 against 2.0 is decided at the high part, so 1.10 is less; 2.3 against
            // 2.10 reaches the low parts, where 3 < 10.
            if (a.hiVer != b.hiVer) return a.hiVer.CompareTo(b.hiVer);
            return a.loVer.CompareTo(b.loVer);
        }

        public static bool operator ==(BaseVersion a, BaseVersion b)
        {
            if (ReferenceEquals(a, b)) return true;
            // Equality accepts null on either side, but < and > call Compare directly, so both
            // operands must be non-null there.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return Compare(a, b) == 0;
        }

        public static bool operator !=(BaseVersion a, BaseVersion b)
        {
            return !(a == b);
        }

        public static bool operator <(BaseVersion a, BaseVersion b)
        {
            return Compare(a, b) < 0;
        }

        public static bool operator >(BaseVersion a, BaseVersion b)
        {
            return Compare(a, b) > 0;
        }

        public override bool Equals(object obj)
        {
            return this == obj as BaseVersion;
        }

        public override int GetHashCode()
        {
            // Equal versions give equal hashes, as Equals requires; 2.5 hashes to 2005.
            return hiVer * 1000 + loVer;
        }

        public override string ToString()
        {
            return hiVer + "." + loVer;
        }
    }
}
