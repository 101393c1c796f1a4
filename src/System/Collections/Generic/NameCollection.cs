/*
 * Base for types that offer a lazily built list of named instances. A derived type fills the
 * static _cache in InitializeCache, and each closed type NameCollection<T> has its own cache.
 * Equality and ordering go by name, ignoring case.
 */
using System;

namespace System.Collections.Generic
{
	public abstract class NameCollection<T> : IComparable where T : NameCollection<T>, new()
	{
		protected static T[] _cache;

		protected abstract void InitializeCache();

		public static T[] Available
		{
			get
			{
				if (_cache == null)
				{
					// This instance serves only to reach the instance method InitializeCache.
					T item = new T();
					item.InitializeCache();
				}

				return _cache;
			}
		}

		public string Name { get; set; }

		public int CompareTo(object obj)
		{
			NameCollection<T> item = obj as NameCollection<T>;

			if (item == null)
			{
				// Null, or an object of another type, sorts after this one.
				return 1;
			}

			return string.Compare(Name, item.Name, true);
		}

		public static T GetByName(string name)
		{
			if (_cache == null)
			{
				T item = new T();
				item.InitializeCache();
			}

			foreach (T item in _cache)
			{
				if (string.Compare(name, item.Name, true) == 0)
				{
					return item;
				}
			}

			// No match gives null, since T is a class.
			return default(T);
		}
		public override string ToString()
		{
			return Name;
		}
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
