/*
 * Supplies the MSSQL model context and the MSSQL presence rules. SingleModelContext uses
 * reflection over ObjType.Infos to build, once, a map from main-type index to TypeInfo. The rest
 * are ContextEnabledMethod delegates that decide from an object's other properties whether a
 * property is Present, Optional or NotPresent. The inputs are the native type, flags, the parent
 * object or the child columns. The nested static classes group these rules by object kind, mostly
 * reusing the private helpers. PropertyDeclarationCollection.GetPresence calls them, and a
 * property without a rule counts as Present. A missing or null value is read as default(T) by
 * GetValue, so the rules treat it like false or a zero value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TypeInfo = Quest.Schema.Common.Interfaces.Types.TypeInfo;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.Enums;
using Quest.Schema.MSSQL.Interfaces.SystemTypes;
using Quest.Shared.MSSQL.Types;

namespace Quest.Schema.MSSQL.Declarations.Model
{
    /// <summary>What the model knows of the MSSQL types.</summary>
    public sealed class SingleModelContext : ModelContext
    {
        /// <summary>
        /// Shared single instance; the constructor is private, so the reflection scan in it runs
        /// only once.
        /// </summary>
        public static readonly SingleModelContext Instance = new SingleModelContext();

        /// <summary>
        /// Main types keyed by their type index, whose item part is always zero here.
        /// </summary>
        private readonly Dictionary<int, TypeInfo> m_types;

        private SingleModelContext()
        {
            // Every public static field of ObjType.Infos must hold a TypeInfo, or the cast throws.
            // Only types with no item bits are kept, so item types drop out. When several fields
            // share an index, the first one GetFields returns is kept instead of ToDictionary
            // throwing on the duplicate key.
            m_types = typeof(ObjType.Infos).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(field => (TypeInfo)field.GetValue(null))
                .Where(type => (type.Index & ~TypeInfo.MainTypeMask) == 0)
                .GroupBy(type => type.Index).ToDictionary(group => group.Key, group => group.First());
        }

        /// <summary>
        /// Masks off the item part, so any full type index resolves to its main type. An unknown
        /// main type gives null rather than an exception.
        /// </summary>
        public override TypeInfo GetMainType(int typeIndex)
        {
            TypeInfo type;
            return m_types.TryGetValue(typeIndex & TypeInfo.MainTypeMask, out type) ? type : null;
        }
    }
}

namespace Quest.Schema.MSSQL.Declarations.ObjectProperties
{
    /// <summary>The MSSQL presence rules: whether a property applies to an object, from its other properties.</summary>
    public static class ContextEnabledMethods
    {
        /// <summary>
        /// False maps to NotPresent, never to Optional; rules that need Optional return it
        /// themselves.
        /// </summary>
        private static PropertyPresence PresentIf(bool condition)
        {
            return condition ? PropertyPresence.Present : PropertyPresence.NotPresent;
        }

        /// <summary>
        /// A missing or null value yields default(T), so callers compare against it as if it were
        /// set. For a bool property, absence reads as false.
        /// </summary>
        private static T GetValue<T>(IPropertyHolder holder, PropertyInfo<T> property)
        {
            IPropertyValue<T> value;
            return holder.Properties.TryGetNotNullProperty(property, out value) ? value.Value : default(T);
        }

        private static bool Has<T>(IPropertyHolder holder, PropertyInfo<T> property)
        {
            IPropertyValue<T> value;
            return holder.Properties.TryGetNotNullProperty(property, out value);
        }

        /// <summary>Whether the object's native type is declared with the parameter (length, precision, scale) or has a collation.</summary>
        private static PropertyPresence TypeHas(IPropertyHolder holder, PropertyHolderContext context, TypeParameters parameter)
        {
            // Without a native type the parameter cannot be judged, so it is Optional rather than
            // NotPresent.
            IPropertyValue<NativeTypes> type;
            if (!holder.Properties.TryGetNotNullProperty(ObjProperty.Infos.NativeType, out type))
                return PropertyPresence.Optional;
            var descriptor = context.SystemTypes.GetDescriptor(type.Value);
            // Every bit of the requested parameter must be set in the descriptor. For a descriptor
            // whose Parameters hold only Length, Length gives Present and Precision gives
            // NotPresent.
            return PresentIf((descriptor.Content.Parameters & parameter) == parameter);
        }

        private static PropertyPresence Length(IPropertyHolder holder, PropertyHolderContext context)
        {
            return TypeHas(holder, context, TypeParameters.Length);
        }

        private static PropertyPresence Precision(IPropertyHolder holder, PropertyHolderContext context)
        {
            return TypeHas(holder, context, TypeParameters.Precision);
        }

        private static PropertyPresence Scale(IPropertyHolder holder, PropertyHolderContext context)
        {
            return TypeHas(holder, context, TypeParameters.Scale);
        }

        private static PropertyPresence Collation(IPropertyHolder holder, PropertyHolderContext context)
        {
            return TypeHas(holder, context, TypeParameters.Collation);
        }

        /// <summary>
        /// Present only when the type is xml and an XML collection is set; an xml value without a
        /// collection gives NotPresent.
        /// </summary>
        private static PropertyPresence IsXml(IPropertyHolder holder, PropertyHolderContext context)
        {
            return PresentIf(GetValue(holder, ObjProperty.Infos.NativeType) == NativeTypes.xml && Has(holder, ObjProperty.Infos.XmlCollection));
        }

        /// <summary>The EXECUTE AS principal is there when the module executes as a named principal.</summary>
        public static PropertyPresence ExecutePrincipal(IPropertyHolder holder, PropertyHolderContext context)
        {
            // Any other principal type gives NotPresent, so the principal is compared only for a
            // named principal.
            return PresentIf(GetValue(holder, ObjProperty.Infos.ExecutePrincipalType) == ExecutePrincipalTypes.PrincipalName);
        }

        /// <summary>
        /// The Column fields reuse the shared private rules through method-group conversion, so the
        /// rules are shared across object kinds.
        /// </summary>
        public static class Column
        {
            public static readonly ContextEnabledMethod<PropertyHolderContext> Collation = ContextEnabledMethods.Collation;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Length = ContextEnabledMethods.Length;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Prescision = ContextEnabledMethods.Precision;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Scale = ContextEnabledMethods.Scale;
            public static readonly ContextEnabledMethod<PropertyHolderContext> IsXMLDocument = IsXml;

            /// <summary>The nullability of a computed column is its own only when the column is persisted.</summary>
            public static PropertyPresence PersistedNullable(IPropertyHolder holder, PropertyHolderContext context)
            {
                // A missing IsPersisted reads as false, so the rule then gives NotPresent.
                return PresentIf(GetValue(holder, ObjProperty.Infos.IsPersisted));
            }

            public static PropertyPresence IsRowGUID(IPropertyHolder holder, PropertyHolderContext context)
            {
                // Present only for a uniqueidentifier column; for any other native type the row
                // GUID flag does not apply.
                return PresentIf(GetValue(holder, ObjProperty.Infos.NativeType) == NativeTypes.uniqueidentifier);
            }

            public static PropertyPresence XmlCollection(IPropertyHolder holder, PropertyHolderContext context)
            {
                // For xml the collection is Optional rather than Present, because an xml column
                // may have no collection; other types give NotPresent.
                return GetValue(holder, ObjProperty.Infos.NativeType) == NativeTypes.xml ? PropertyPresence.Optional : PropertyPresence.NotPresent;
            }
        }

        public static class Parameter
        {
            public static readonly ContextEnabledMethod<PropertyHolderContext> Length = ContextEnabledMethods.Length;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Prescision = ContextEnabledMethods.Precision;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Scale = ContextEnabledMethods.Scale;
            public static readonly ContextEnabledMethod<PropertyHolderContext> IsXMLDocument = IsXml;
            public static readonly ContextEnabledMethod<PropertyHolderContext> XmlCollection = Column.XmlCollection;
            /// <summary>
            /// A parameter default is compared only when it is set; a missing one is no difference.
            /// </summary>
            public static readonly ContextEnabledMethod<PropertyHolderContext> DefaultValue = ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.DefaultValue);
        }

        public static class PartitionParameter
        {
            public static readonly ContextEnabledMethod<PropertyHolderContext> Collation = ContextEnabledMethods.Collation;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Length = ContextEnabledMethods.Length;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Prescision = ContextEnabledMethods.Precision;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Scale = ContextEnabledMethods.Scale;
        }

        public static class Type
        {
            public static readonly ContextEnabledMethod<PropertyHolderContext> Collation = ContextEnabledMethods.Collation;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Length = ContextEnabledMethods.Length;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Precision = ContextEnabledMethods.Precision;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Scale = ContextEnabledMethods.Scale;
        }

        public static class FederationDistribution
        {
            public static readonly ContextEnabledMethod<PropertyHolderContext> Length = ContextEnabledMethods.Length;
        }

        public static class Sequence
        {
            public static readonly ContextEnabledMethod<PropertyHolderContext> Prescision = ContextEnabledMethods.Precision;
            public static readonly ContextEnabledMethod<PropertyHolderContext> Scale = ContextEnabledMethods.Scale;

            /// <summary>The cache size is there when the sequence caches.</summary>
            public static PropertyPresence CacheSize(IPropertyHolder holder, PropertyHolderContext context)
            {
                // Cache missing or false gives NotPresent, so a sequence without caching has no
                // cache size to compare.
                return PresentIf(GetValue(holder, ObjProperty.Infos.Cache));
            }
        }

        public static class FullTextIndexColumn
        {
            /// <summary>
            /// The type column of a full-text index column is compared only when it is set.
            /// </summary>
            public static readonly ContextEnabledMethod<PropertyHolderContext> TypeColumn = ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.TypeColumn);
        }

        public static class Index
        {
            /// <summary>
            /// Only a loaded object with a parent can count as a table type's index. The parent's
            /// item bits are masked, so any item type of the Type main type matches. Any other
            /// holder reads as not of a table type.
            /// </summary>
            private static bool IsOfTableType(IPropertyHolder holder)
            {
                var index = holder as ILoadModelObject;
                return index != null && index.Parent != null && (index.Parent.TypeIndex & TypeInfo.MainTypeMask) == ObjType.Infos.Type.Index;
            }

            /// <summary>The storage options of an index do not apply to the indexes of table types.</summary>
            public static PropertyPresence NotPresentForTableType(IPropertyHolder holder, PropertyHolderContext context)
            {
                return PresentIf(!IsOfTableType(holder));
            }

            public static PropertyPresence Dataspace(IPropertyHolder holder, PropertyHolderContext context)
            {
                // Outside table types the dataspace is Optional, not Present, so a missing
                // dataspace is no difference.
                return IsOfTableType(holder) ? PropertyPresence.NotPresent : PropertyPresence.Optional;
            }

            /// <summary>The grid densities of a spatial index do not apply to the auto grid tessellations.</summary>
            public static PropertyPresence NotAutoGrid(IPropertyHolder holder, PropertyHolderContext context)
            {
                // A missing scheme reads as default(TessellationSchemes). That counts as not auto
                // grid unless the default equals one of the two auto grid members.
                var scheme = GetValue(holder, ObjProperty.Infos.TessellationScheme);
                return PresentIf(scheme != TessellationSchemes.GeographyAutoGrid && scheme != TessellationSchemes.GeometryAutoGrid);
            }
        }

        public static class Table
        {
            /// <summary>
            /// The Table fields here are Present when the value is set and Optional when it is not,
            /// so one side lacking it is no difference.
            /// </summary>
            public static readonly ContextEnabledMethod<PropertyHolderContext> FilestreamDataspace = ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.FilestreamDataspace);
            public static readonly ContextEnabledMethod<PropertyHolderContext> LOBDataspace = ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.LOBDataspace);
            public static readonly ContextEnabledMethod<PropertyHolderContext> FederatedColumn = ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.FederatedColumn);
            public static readonly ContextEnabledMethod<PropertyHolderContext> FederatedDistribution = ContextEnabledMethods<PropertyHolderContext>.OptionalIfNull(ObjProperty.Infos.FederatedDistribution);

            /// <summary>
            /// Scans the table's children of the Column main type. A column matches if its native
            /// type is listed or, when maxLength is set, its Length is -1. A holder that is not a
            /// loaded object has no columns, so the result is false.
            /// </summary>
            private static bool HasColumnOf(IPropertyHolder holder, bool maxLength, params NativeTypes[] types)
            {
                var table = holder as ILoadModelObject;
                return table != null && table.GetChildren(new[] { ObjType.Infos.Column.Index })
                    .Any(column => types.Contains(GetValue(column, ObjProperty.Infos.NativeType)) || maxLength && GetValue(column, ObjProperty.Infos.Length) == -1);
            }

            /// <summary>The text in row limit applies to the tables with text, ntext or image columns.</summary>
            public static PropertyPresence TextInRowLimit(IPropertyHolder holder, PropertyHolderContext context)
            {
                // For example, a table with one ntext column gives Present; a table of only int
                // and varchar columns gives NotPresent.
                return PresentIf(HasColumnOf(holder, false, NativeTypes.text, NativeTypes.ntext, NativeTypes.image));
            }

            /// <summary>Where large values are stored applies to the tables with large value or xml columns.</summary>
            public static PropertyPresence LargeValueTypesOutOfRow(IPropertyHolder holder, PropertyHolderContext context)
            {
                // Any xml column, or any column of length -1 such as an nvarchar(max) one, makes
                // the option Present.
                return PresentIf(HasColumnOf(holder, true, NativeTypes.xml));
            }
        }
    }
}
