/*
 * Holds two or three values fixed at construction, since the setters are private. The triple
 * extends the pair, so it can be passed where a pair of its first two types is expected.
 */
namespace Ixvatro.Utility.Tuples
{
    /// <summary>A pair of values.</summary>
    public class Tuple<T1, T2>
    {
        public Tuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; private set; }

        public T2 Item2 { get; private set; }
    }

    /// <summary>A triple of values.</summary>
    public class Tuple<T1, T2, T3> : Tuple<T1, T2>
    {
        public Tuple(T1 item1, T2 item2, T3 item3)
            : base(item1, item2)
        {
            Item3 = item3;
        }

        public T3 Item3 { get; private set; }
    }
}
