using System.Collections.Generic;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>
    /// An object type: its type index (main type in the high 16 bits) and name. A search type (a group of main types that
    /// share one id or name space, such as "object" or "column container") lists its member types.
    /// </summary>
    public sealed class TypeInfo
    {
        public const int MainTypeMask = unchecked((int)0xFFFF0000);

        private static readonly Dictionary<int, TypeInfo> ms_searchTypes = new Dictionary<int, TypeInfo>();

        private readonly TypeInfo[] m_members;

        public TypeInfo(int index, string name, params TypeInfo[] members)
        {
            Index = index;
            Name = name;
            m_members = members;
            if (members.Length != 0)
            {
                lock (ms_searchTypes)
                    ms_searchTypes[index & MainTypeMask] = this;
            }
        }

        public int Index { get; }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>The main type indexes that a search type index stands for.</summary>
        public static IEnumerable<int> GetMainTypes(int searchType)
        {
            TypeInfo info;
            lock (ms_searchTypes)
                ms_searchTypes.TryGetValue(searchType & MainTypeMask, out info);
            if (info == null)
                return new[] { searchType & MainTypeMask };
            return info.m_members.SelectMany(member => GetMainTypes(member.Index));
        }

        /// <summary>
        /// True when an item of <paramref name="typeIndex"/> answers a search for <paramref name="searchType"/>: its main type is
        /// the searched one (or a member of the searched search type) and it has every extension bit of the search.
        /// </summary>
        public static bool Matches(int searchType, int typeIndex)
        {
            if (searchType == 0)
                return true;
            int main = typeIndex & MainTypeMask;
            foreach (var searched in GetMainTypes(searchType))
            {
                if (searched == main)
                    return (searchType & MainTypeMask) != searched || (typeIndex & searchType) == searchType;
            }
            return false;
        }
    }
}
