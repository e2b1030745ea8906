using System.Collections.Generic;

namespace Quest.Shared.Collections
{
    /// <summary>The shared empty sequence of <typeparamref name="T"/>.</summary>
    public static class NullEnumerable<T>
    {
        public static readonly IEnumerable<T> Instance = new T[0];
    }
}
