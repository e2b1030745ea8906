using System;
using System.Collections.Generic;
using System.Globalization;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;

namespace Quest.Schema.Common.Interfaces.Snapshot
{
    /// <summary>How a snapshot refers to objects: by ids (full load) or by names (granular load).</summary>
    public enum SnapshotLoadTypes
    {
        FullLoad = 1,
        GranularLoad = 2
    }

    /// <summary>The result of the catalog load scripts: a header and one result set (rows of named fields) per script.</summary>
    public sealed class SchemaSnapshot
    {
        private static readonly IList<IDictionary<string, object>> ms_noRows = new IDictionary<string, object>[0];

        private readonly Dictionary<string, IList<IDictionary<string, object>>> m_scripts =
            new Dictionary<string, IList<IDictionary<string, object>>>(StringComparer.OrdinalIgnoreCase);

        public SchemaSnapshot()
        {
            Metadata = new OptionsStorage();
        }

        /// <summary>The header: server, database, collations, version, engine edition, load type...</summary>
        public OptionsStorage Metadata { get; }

        public void SetRows(string scriptName, IList<IDictionary<string, object>> rows)
        {
            m_scripts[scriptName] = rows;
        }

        /// <summary>The rows of a script; none when the snapshot does not hold it.</summary>
        public IList<IDictionary<string, object>> GetRows(string scriptName)
        {
            IList<IDictionary<string, object>> rows;
            return m_scripts.TryGetValue(scriptName, out rows) ? rows : ms_noRows;
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Snapshot.Data.Structure
{
    /// <summary>A typed field (column) of a script's result set.</summary>
    public sealed class Field<T, TFieldIndexes>
    {
        public Field(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Snapshot.Data
{
    /// <summary>Reads the rows of one script's result set, one at a time.</summary>
    public sealed class DataReader<TFieldIndexes>
    {
        private readonly IList<IDictionary<string, object>> m_rows;
        private int m_position = -1;

        public DataReader(IList<IDictionary<string, object>> rows)
        {
            m_rows = rows;
        }

        public bool Read()
        {
            if (m_position >= m_rows.Count)
                return false;
            m_position++;
            return m_position < m_rows.Count;
        }

        public bool IsNull<T>(Field<T, TFieldIndexes> field)
        {
            return RawValue(field.Name) == null;
        }

        /// <summary>The field's value in the current row; the default of <typeparamref name="T"/> when it is null.</summary>
        public T GetValue<T>(Field<T, TFieldIndexes> field)
        {
            return ConvertValue<T>(RawValue(field.Name), field.Name);
        }

        private object RawValue(string name)
        {
            if (m_position < 0 || m_position >= m_rows.Count)
                throw new InvalidOperationException("The reader is not on a row");
            object value;
            if (!m_rows[m_position].TryGetValue(name, out value) || value is DBNull)
                return null;
            return value;
        }

        internal static T ConvertValue<T>(object value, string name)
        {
            if (value == null)
                return default(T);
            if (value is T)
                return (T)value;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            try
            {
                if (type.IsEnum)
                {
                    var text = value as string;
                    return (T)(text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture)));
                }
                if (type == typeof(byte[]))
                    return (T)(object)ToBytes((string)value);
                if (type == typeof(DateTime))
                    return (T)(object)DateTime.Parse((string)value, CultureInfo.InvariantCulture);
                if (type == typeof(Guid))
                    return (T)(object)Guid.Parse((string)value);
                return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (!(e is InvalidOperationException))
            {
                throw new InvalidCastException(string.Format("Field '{0}': can't read '{1}' as {2}", name, value, type.Name), e);
            }
        }

        /// <summary>Binary data written as hexadecimal (0x...) or base64.</summary>
        private static byte[] ToBytes(string text)
        {
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return Convert.FromHexString(text.Substring(2));
            return Convert.FromBase64String(text);
        }
    }
}
