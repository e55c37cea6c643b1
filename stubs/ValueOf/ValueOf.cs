// Stand-in for the ValueOf NuGet package (not served here): a value object wrapping one value,
// made with From and compared by that value. Only the members the project calls.
namespace ValueOf
{
    public class ValueOf<TValue, TThis> where TThis : ValueOf<TValue, TThis>, new()
    {
        public TValue Value { get; protected set; }

        public static TThis From(TValue value)
        {
            return new TThis { Value = value };
        }

        public override bool Equals(object obj)
        {
            return obj is ValueOf<TValue, TThis> other && obj.GetType() == GetType()
                && EqualityComparer<TValue>.Default.Equals(Value, other.Value);
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : EqualityComparer<TValue>.Default.GetHashCode(Value);
        }

        public static bool operator ==(ValueOf<TValue, TThis> a, ValueOf<TValue, TThis> b)
        {
            return a is null ? b is null : a.Equals(b);
        }

        public static bool operator !=(ValueOf<TValue, TThis> a, ValueOf<TValue, TThis> b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return Value?.ToString();
        }
    }
}
