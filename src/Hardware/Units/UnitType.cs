/*
 * Wraps a Type with its short name, which drives display, equality and hashing.
 */
using System;

namespace telmeren.SensorMat.Hardware.Units
{
	public class UnitType
	{
		public Type Type { get; private set; }
		public string ShortName { get; private set; }

		public UnitType(Type type)
		{
			Type = type;
			// Keeps the text after the last dot, e.g. "A.B.Meter" gives "Meter"; with no dot, -1 +
			// 1 = 0 keeps the whole name.
			ShortName = type.ToString().Substring(type.ToString().LastIndexOf('.') + 1);
		}

		public UnitType(string type) : this(Type.GetType(type)) { }

		public override string ToString()
		{
			return ShortName;
		}

		public override bool Equals(object other)
		{
			if (other == null) return false;
			if (!(other is UnitType)) return false;

			// A case-insensitive short-name match, so same-named types in different namespaces are
			// equal.
			return ShortName.ToString().ToLower().Equals(other.ToString().ToLower());
		}

		public override int GetHashCode()
		{
			// Hashes the lower-case short name, as Equals compares, so equal types hash alike.
			return ShortName.ToLower().GetHashCode();
		}
	}
}
