/*
 * Provides a base for fixed lists of named values: each subclass fills a static array once,
 * lazily, and the static members search it by name or by value. The static field is per closed
 * generic type, so every subclass keeps its own array.
 */
namespace System.Collections.Generic
{
    abstract class NameValueCollection<TValue, TClass> : IComparable
        where TValue : IComparable
        where TClass : NameValueCollection<TValue, TClass>, new()
    {
        protected static TClass[] _cache;

        protected abstract void InitializeCache();

        protected NameValueCollection() { }

        protected NameValueCollection(string name, TValue value)
        {
            Name = name;
            Value = value;
        }

        public static TClass[] Available
        {
            get
            {
                // InitializeCache is an instance method that assigns the static field, so a
                // throwaway instance built through the new() constraint runs it; GetByName and
                // GetByValue repeat this check.
                if (_cache == null)
                {
                    TClass instance = new TClass();
                    instance.InitializeCache();
                }
                return _cache;
            }
        }

        public string Name { get; protected set; }

        public TValue Value { get; protected set; }

        public int CompareTo(object obj)
        {
            NameValueCollection<TValue, TClass> other = obj as NameValueCollection<TValue, TClass>;
            // Anything that is not of this collection type, null included, ranks after this entry
            // and never equals it.
            if (other == null)
            {
                return 1;
            }
            return String.Compare(Name, other.Name, true);
        }

        public static TClass GetByName(string name)
        {
            if (_cache == null)
            {
                TClass instance = new TClass();
                instance.InitializeCache();
            }
            foreach (TClass item in _cache)
            {
                // Names compare without regard to case, and the first match wins; no match gives
                // null.
                if (String.Compare(name, item.Name, true) == 0)
                {
                    return item;
                }
            }
            return default(TClass);
        }

        public static TClass GetByValue(TValue value)
        {
            if (_cache == null)
            {
                TClass instance = new TClass();
                instance.InitializeCache();
            }
            foreach (TClass item in _cache)
            {
                if (item.Value.CompareTo(value) == 0)
                {
                    return item;
                }
            }
            return default(TClass);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Equality, like ordering, goes by name alone, so two entries with different values but
        /// one name count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }

        public override int GetHashCode()
        {
            // Equal names, whatever their case, give equal hashes, as Equals holds them equal.
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name ?? string.Empty);
        }
    }
}
