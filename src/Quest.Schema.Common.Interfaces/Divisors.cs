using System;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// A value that selects which declarations apply (server version, engine edition, load type...).
    /// Declarations are registered under a <see cref="Condition{TDvsr}"/> and a set is generated for one divisor value.
    /// </summary>
    public abstract class Divisor
    {
    }

    /// <summary>A divisor part compared by intervals (server version).</summary>
    public sealed class IntervalDivisor<T> : Divisor, IEquatable<IntervalDivisor<T>> where T : IComparable<T>
    {
        public IntervalDivisor(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public bool Equals(IntervalDivisor<T> other)
        {
            return !ReferenceEquals(other, null) && EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as IntervalDivisor<T>);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    /// <summary>A divisor part that is one of a list of values (engine edition, load type).</summary>
    public sealed class ArrayDivisor<T> : Divisor, IEquatable<ArrayDivisor<T>>
    {
        public ArrayDivisor(T value)
        {
            Value = value;
        }

        public T Value { get; }

        public bool Equals(ArrayDivisor<T> other)
        {
            return !ReferenceEquals(other, null) && EqualityComparer<T>.Default.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ArrayDivisor<T>);
        }

        public override int GetHashCode()
        {
            return EqualityComparer<T>.Default.GetHashCode(Value);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }

    /// <summary>A divisor made of two parts.</summary>
    public sealed class TwoPartDivisor<TFirst, TSecond> : Divisor, IEquatable<TwoPartDivisor<TFirst, TSecond>>
        where TFirst : Divisor
        where TSecond : Divisor
    {
        public TwoPartDivisor(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; }

        public TSecond Second { get; }

        public bool Equals(TwoPartDivisor<TFirst, TSecond> other)
        {
            return !ReferenceEquals(other, null) && Equals(First, other.First) && Equals(Second, other.Second);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as TwoPartDivisor<TFirst, TSecond>);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(First, Second);
        }

        public override string ToString()
        {
            return First + ", " + Second;
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Declarations
{
    /// <summary>A predicate over divisor values: a declaration applies to the divisors for which it is true.</summary>
    public sealed class Condition<TDvsr>
    {
        private readonly Func<TDvsr, bool> m_predicate;

        public Condition(Func<TDvsr, bool> predicate)
        {
            m_predicate = predicate;
        }

        public bool IsTrue(TDvsr divisor)
        {
            return m_predicate(divisor);
        }
    }
}
