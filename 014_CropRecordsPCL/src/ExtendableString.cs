/*
 * Base for string-backed types whose equality and hash follow the wrapped text, while ToString
 * returns that text unchanged.
 */
namespace CropRecordsPCL
{
	public abstract class ExtendableString
	{
		protected readonly string _str;

		public ExtendableString(string str)
		{
			_str = str;
		}

		public override string ToString()
		{
			return _str;
		}

		#region Equals

		public static bool operator ==(ExtendableString obj1, ExtendableString obj2)
		{
			return obj1.Equals(obj2);
		}

		public static bool operator !=(ExtendableString obj1, ExtendableString obj2)
		{
			return !obj1.Equals(obj2);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			// Requiring the exact runtime type makes two different subclasses holding the same
			// text unequal.
			if (GetType().Equals(obj.GetType()) == false) return false;

			var es = (ExtendableString)obj;

			return this._str == es._str;
		}

		public override int GetHashCode()
		{
			return _str == null ? 0 : _str.GetHashCode();
		}
		#endregion

		public int Length
		{
			get { return _str.Length; }
		}
	}
}
