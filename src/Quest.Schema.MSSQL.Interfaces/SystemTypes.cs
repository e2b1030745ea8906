/*
 * Keeps one static table of SQL Server system types, each with its name, user_type_id, native
 * type, declaration parameters and the first major server version that has it. A
 * SystemTypeCollection built for a version keeps only the rows that version has, in table order,
 * and wraps each in a descriptor. PropertyHolderContext builds that collection from the major
 * version in its divisor. The lookups by native type, system_type_id, user_type_id or name each
 * return the first matching row of the filtered list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces.SystemTypes;
using Quest.Schema.MSSQL.ModelLoad.LoadModel;
using Quest.Shared.MSSQL.Types;
using ModelConditions = Quest.Schema.Common.Interfaces.TwoPartDivisor<Quest.Schema.Common.Interfaces.IntervalDivisor<System.Version>, Quest.Schema.Common.Interfaces.ArrayDivisor<Quest.Schema.MSSQL.Interfaces.ServerEngineEditions>>;

namespace Quest.Schema.MSSQL.Interfaces.SystemTypes
{
    /// <summary>What is known of a system type: its name, reference and the parameters a declaration of it has.</summary>
    public sealed class SystemTypeContent
    {
        /// <summary>
        /// This index (ServerObjectTypes.DataType, 3145728) is added as the last search level after
        /// the type's name, so every system type is referenced as a type under the sys owner.
        /// </summary>
        private const int TypeTypeIndex = ServerObjectTypes.DataType;

        internal SystemTypeContent(string name, int userTypeId, NativeTypes nativeType, TypeParameters parameters, int version)
        {
            Name = name;
            UserTypeId = userTypeId;
            NativeType = nativeType;
            Parameters = parameters;
            Version = version;
            // Only Length, Precision and Scale count here, not Collation. So varchar gets 5
            // through Length, sysname (Collation only) gets 3, geography gets 5 through udt, and
            // int gets 3.
            SubType = PropertyValue<int>.GetCached((parameters & (TypeParameters.Length | TypeParameters.Precision | TypeParameters.Scale)) != 0 || nativeType == NativeTypes.udt ? 5 : 3);
            // Starts from a clone of the sys owner levels and appends the type's name, giving the
            // sys.name reference.
            SearchLevelsString = LoadDefaults.SysOwnerLevels.Clone();
            SearchLevelsString.Add(name, TypeTypeIndex);
        }

        public string Name { get; }

        public int UserTypeId { get; }

        public NativeTypes NativeType { get; }

        public TypeParameters Parameters { get; }

        /// <summary>The first server version (major) that has the type.</summary>
        public int Version { get; }

        /// <summary>The sub type of the type's item type: 5 for the types declared with parameters (and CLR types), 3 for the others.</summary>
        public PropertyValue<int> SubType { get; }

        /// <summary>The reference to the type in the model: sys.name.</summary>
        public SearchLevels<string> SearchLevelsString { get; }
    }

    /// <summary>The parameters a declaration of a type has (and whether its values have a collation).</summary>
    [Flags]
    public enum TypeParameters
    {
        /// <summary>
        /// Flags combine, so varchar's Length | Collation is 9 and decimal's Precision | Scale is
        /// 6.
        /// </summary>
        None = 0,
        Length = 1,
        Precision = 2,
        Scale = 4,
        Collation = 8
    }

    /// <summary>The system types of a server version.</summary>
    public sealed class SystemTypeCollection
    {
        /// <summary>
        /// The rows are in user_type_id order, and the lookups depend on that order. hierarchyid,
        /// geometry and geography all use NativeTypes.udt, so a lookup by udt finds hierarchyid.
        /// sysname shares nvarchar's native type but comes after nvarchar, so a lookup by nvarchar
        /// finds nvarchar.
        /// </summary>
        private static readonly SystemTypeContent[] ms_all =
        {
            Type("image", 34, NativeTypes.image, TypeParameters.None, 8),
            Type("text", 35, NativeTypes.text, TypeParameters.Collation, 8),
            Type("uniqueidentifier", 36, NativeTypes.uniqueidentifier, TypeParameters.None, 8),
            Type("date", 40, NativeTypes.date, TypeParameters.None, 10),
            Type("time", 41, NativeTypes.time, TypeParameters.Scale, 10),
            Type("datetime2", 42, NativeTypes.datetime2, TypeParameters.Scale, 10),
            Type("datetimeoffset", 43, NativeTypes.datetimeoffset, TypeParameters.Scale, 10),
            Type("tinyint", 48, NativeTypes.tinyint, TypeParameters.None, 8),
            Type("smallint", 52, NativeTypes.smallint, TypeParameters.None, 8),
            Type("int", 56, NativeTypes.@int, TypeParameters.None, 8),
            Type("smalldatetime", 58, NativeTypes.smalldatetime, TypeParameters.None, 8),
            Type("real", 59, NativeTypes.real, TypeParameters.None, 8),
            Type("money", 60, NativeTypes.money, TypeParameters.None, 8),
            Type("datetime", 61, NativeTypes.datetime, TypeParameters.None, 8),
            Type("float", 62, NativeTypes.@float, TypeParameters.Precision, 8),
            Type("sql_variant", 98, NativeTypes.sql_variant, TypeParameters.None, 8),
            Type("ntext", 99, NativeTypes.ntext, TypeParameters.Collation, 8),
            Type("bit", 104, NativeTypes.bit, TypeParameters.None, 8),
            Type("decimal", 106, NativeTypes.@decimal, TypeParameters.Precision | TypeParameters.Scale, 8),
            Type("numeric", 108, NativeTypes.numeric, TypeParameters.Precision | TypeParameters.Scale, 8),
            Type("smallmoney", 122, NativeTypes.smallmoney, TypeParameters.None, 8),
            Type("bigint", 127, NativeTypes.bigint, TypeParameters.None, 8),
            Type("hierarchyid", 128, NativeTypes.udt, TypeParameters.None, 10),
            Type("geometry", 129, NativeTypes.udt, TypeParameters.None, 10),
            Type("geography", 130, NativeTypes.udt, TypeParameters.None, 10),
            Type("varbinary", 165, NativeTypes.varbinary, TypeParameters.Length, 8),
            Type("varchar", 167, NativeTypes.varchar, TypeParameters.Length | TypeParameters.Collation, 8),
            Type("binary", 173, NativeTypes.binary, TypeParameters.Length, 8),
            Type("char", 175, NativeTypes.@char, TypeParameters.Length | TypeParameters.Collation, 8),
            Type("timestamp", 189, NativeTypes.timestamp, TypeParameters.None, 8),
            Type("nvarchar", 231, NativeTypes.nvarchar, TypeParameters.Length | TypeParameters.Collation, 8),
            Type("nchar", 239, NativeTypes.nchar, TypeParameters.Length | TypeParameters.Collation, 8),
            Type("xml", 241, NativeTypes.xml, TypeParameters.None, 9),
            Type("sysname", 256, NativeTypes.nvarchar, TypeParameters.Collation, 8)
        };

        private readonly List<SystemTypeDescriptor<SystemTypeContent>> m_types;

        public SystemTypeCollection(int version)
        {
            // For example, version 9 keeps xml but drops the seven rows of version 10 (date, time,
            // datetime2, datetimeoffset, hierarchyid, geometry, geography), leaving 27 of the 34
            // rows. Version 10 keeps all 34.
            m_types = ms_all.Where(type => type.Version <= version).Select(type => new SystemTypeDescriptor<SystemTypeContent>(type)).ToList();
        }

        private static SystemTypeContent Type(string name, int userTypeId, NativeTypes nativeType, TypeParameters parameters, int version)
        {
            return new SystemTypeContent(name, userTypeId, nativeType, parameters, version);
        }

        /// <summary>The system type of a native type (the first one, for the CLR types).</summary>
        public SystemTypeDescriptor<SystemTypeContent> GetDescriptor(NativeTypes type)
        {
            // First throws InvalidOperationException when no row matches, for example
            // NativeTypes.date in a collection built for version 9.
            return m_types.First(descriptor => descriptor.Content.NativeType == type);
        }

        /// <summary>The system type of a system_type_id.</summary>
        public SystemTypeDescriptor<SystemTypeContent> GetDescriptor(byte systemTypeId)
        {
            // The byte is cast to the enum unchecked, so an id with no row throws through First.
            // For example, 240 (udt) gives hierarchyid in a version 10 collection.
            return GetDescriptor((NativeTypes)systemTypeId);
        }

        /// <summary>The system type of a user_type_id.</summary>
        public bool TryGetDescriptor(int userTypeId, out SystemTypeDescriptor<SystemTypeContent> descriptor)
        {
            // Matches the user_type_id rather than the native type, so 256 finds sysname and 128
            // finds hierarchyid. An id with no row, such as 240, leaves descriptor null and
            // returns false.
            descriptor = m_types.FirstOrDefault(type => type.Content.UserTypeId == userTypeId);
            return descriptor != null;
        }

        public bool TryGetDescriptor(string name, out SystemTypeDescriptor<SystemTypeContent> descriptor)
        {
            // The ordinal, case-insensitive comparison lets "INT" or "SysName" match their rows.
            descriptor = m_types.FirstOrDefault(type => string.Equals(type.Content.Name, name, StringComparison.OrdinalIgnoreCase));
            return descriptor != null;
        }
    }
}

namespace Quest.Schema.MSSQL.Interfaces
{
    /// <summary>The description of a system type.</summary>
    public sealed class SystemTypeDescriptor<T>
    {
        public SystemTypeDescriptor(T content)
        {
            Content = content;
        }

        public T Content { get; }
    }

    /// <summary>What the properties of MSSQL objects depend on: the system types of the server version.</summary>
    public sealed class PropertyHolderContext
    {
        public PropertyHolderContext(ModelConditions divisor)
        {
            Divisor = divisor;
            // Takes the major number of the version in the divisor's first part. For example,
            // server 10.50.1600 gives 10, so the context's collection holds all 34 types.
            SystemTypes = new SystemTypeCollection(divisor.First.Value.Major);
        }

        public ModelConditions Divisor { get; }

        public SystemTypeCollection SystemTypes { get; }
    }
}
