/*
 * Turns property values of MSSQL model objects into dependency records while dependencies load.
 * Static nested classes group these methods by object kind. Each method takes a property value,
 * the object holding it and a DependLoadContext, and returns zero or more Depend values. Each
 * Depend pairs a DirectLink, resolved through the context or its model, with a DependType built
 * from flags and the property info. Some methods resolve the link themselves, while others hand
 * the value to a loader built once in a static field. Most methods are iterators, so no lookup
 * happens until the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEnumerator = System.Collections.IEnumerator;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Dependencies;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.BodyParsers;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.Loaders;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Schema.MSSQL.Interfaces.ObjectProperties;
using Quest.Schema.MSSQL.ModelLoad.Dependencies.Declarations.BodyParsers;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.MSSQL.Types;

namespace Quest.Schema.MSSQL.ModelLoad.Dependencies.Declarations
{
    // NOTE: Ошибки в исключениях учитывать не нужно! 
    // Логика: зренение будет, значит исключение также потенциально может быть - появление зависимости, 
    // но к тому времени как загрузки зависимостей должна была быть уже завершена
    internal abstract class DependMethods : Common.ModelLoad.Dependencies.DependMethods<PropertyHolderContext, DependLoadContext>
    {
        public static class ServerPrincipal
        {
            #region Поля и свойства: Private static

            /// <summary>
            /// Built once and reused for every default-database dependency, so each call does not
            /// create a new DependType.
            /// </summary>
            private static readonly DependType ms_defaultDatabaseDependType =
                new DependType(133u, ObjProperty.Infos.DefaultDatabase);

            #endregion

            #region Методы: Public static

            /// <summary>
            /// Wraps the database name in a single search level typed as Database, with a begin
            /// tree level of 3. It yields exactly one dependency on the link the model returns for
            /// that search.
            /// </summary>
            public static IEnumerable<Depend> DefaultDatabase(String value, IPropertyHolder holder, DependLoadContext context)
            {
                yield return new Depend(context.Model.GetDirectLink(new SearchLevels<string>(3, new SearchLevel<string>[] { new SearchLevel<string>(value, ObjType.Infos.Database.Index) }), true), ms_defaultDatabaseDependType);
            }
            /// <summary>
            /// Credential, asymmetric key and certificate names yield an empty sequence, so they
            /// add no dependencies.
            /// </summary>
            public static IEnumerable<Depend> CredentialName(String value, IPropertyHolder holder, DependLoadContext context)
            {
                yield break;
            }
            public static IEnumerable<Depend> AsymmetricKeyName(String value, IPropertyHolder holder, DependLoadContext context)
            {
                yield break;
            }
            public static IEnumerable<Depend> CertificateName(String value, IPropertyHolder holder, DependLoadContext context)
            {
                yield break;
            }

            #endregion
        }

        /// <summary>
        /// Chooses the body parser for each object kind. Both trigger kinds, functions and views
        /// share the schema-object parser, and procedures get their own. Default constraints,
        /// checks and columns share the object-part parser. Each field holds a reference to a
        /// singleton instance.
        /// </summary>
        public static class BodyParsers
        {
            #region Поля и свойства: Public static

            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> DDLTrigger = Declarations.BodyParsers.BodyParserForSchemaObjects.Instance;
            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> DMLTrigger = Declarations.BodyParsers.BodyParserForSchemaObjects.Instance;
            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> Function = Declarations.BodyParsers.BodyParserForSchemaObjects.Instance;
            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> Procedure = Declarations.BodyParsers.BodyParserForProcedure.Instance;
            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> View = Declarations.BodyParsers.BodyParserForSchemaObjects.Instance;
            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> DefaultDRI = Declarations.BodyParsers.BodyParserForObjectParts.Instance;
            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> Check = Declarations.BodyParsers.BodyParserForObjectParts.Instance;
            public static readonly BodyParser<PropertyHolderContext, DependLoadContext> Column = Declarations.BodyParsers.BodyParserForObjectParts.Instance;

            #endregion
        }

        public static class Column
        {
            #region Методы: Public static

            public static IEnumerable<Depend> Default(SearchLevels value, IPropertyHolder holder, DependLoadContext context)
            {
                // A default whose last search level is typed as DefaultDRI yields nothing. Any
                // other default yields one dependency with flags 3u on the Default property.
                if (value.LastLevelStrongTypeIndex != ObjType.Infos.DefaultDRI.Index)
                    yield return new Depend(context.Model.GetDirectLink(value, true), new DependType(3u, ObjProperty.Infos.Default));
            }

            #endregion
        }

        public static class PartitionParameter
        {
            #region Методы: Public static

            public static IEnumerable<Depend> NativeType(NativeTypes value, IPropertyHolder holder, DependLoadContext context)
            {
                // The link comes from the context's native-type lookup, not from a search in the
                // model.
                yield return new Depend(context.GetDirectLinkForNativeType(value), new DependType(3u, ObjProperty.Infos.NativeType));
            }

            #endregion
        }

        public static class Synonym
        {
            #region Поля и свойства: Private static

            /// <summary>
            /// Used only for synonym targets whose search starts below tree level 5. It resolves
            /// links through the shared GetDirectLink of the base class.
            /// </summary>
            private static readonly DependFromPropertyLoader<SearchLevels<string>, DependLoadContext> ms_loader =
                new DependFromPropertyLoader<SearchLevels<string>, DependLoadContext>(
                    5u, ObjProperty.Infos.BaseObjectSearchLevels,
                    Common.ModelLoad.Dependencies.DependMethods<PropertyHolderContext, DependLoadContext>.GetDirectLink);

            #endregion

            #region Методы: Public static

            public static IEnumerable<Depend> BaseObjectSearchLevels(SearchLevels<string> value, IPropertyHolder holder, DependLoadContext context)
            {
                // Targets that start below level 5 go through the shared loader with flags 5u.
                // Targets at level 5 or above are resolved directly with flags 2053u. For example,
                // BeginTreeLevel 3 takes the loader path, and 5 takes the direct path.
                if (value.BeginTreeLevel < 5)
                {
                    foreach (Depend depend in ms_loader.Load(value, holder, context))
                        yield return depend;
                }
                else
                {
                    yield return new Depend(context.Model.GetDirectLink(value, true),
                        new DependType(2053u, ObjProperty.Infos.BaseObjectSearchLevels));
                }
            }

            #endregion
        }

        public static class FullTextIndex
        {
            #region Поля и свойства: Private static

            /// <summary>
            /// Both loaders serve the stop-list property with the same flags. The second one also
            /// receives GetTypeIndex.
            /// </summary>
            private static readonly DependFromPropertyLoader<SearchLevels, DependLoadContext> ms_loader =
                new DependFromPropertyLoader<SearchLevels, DependLoadContext>(
                    DefaultTypeFlags, ObjProperty.Infos.FullTextStopList,
                    Common.ModelLoad.Dependencies.DependMethods<PropertyHolderContext, DependLoadContext>.GetDirectLink);

            private static readonly DependFromWithoutSystemPropertyLoader<SearchLevels, PropertyHolderContext, DependLoadContext> ms_withoutSystemLoader =
                new DependFromWithoutSystemPropertyLoader<SearchLevels, PropertyHolderContext, DependLoadContext>(
                    DefaultTypeFlags, ObjProperty.Infos.FullTextStopList,
                    Common.ModelLoad.Dependencies.DependMethods<PropertyHolderContext, DependLoadContext>.GetDirectLink, Common.ModelLoad.Dependencies.DependMethods<PropertyHolderContext, DependLoadContext>.GetTypeIndex);

            /// <summary>
            /// Because this is a const, both initializers above can use it even though it is
            /// declared after them. A static readonly field would still be zero at that point.
            /// </summary>
            private const uint DefaultTypeFlags = 3u;

            #endregion

            #region Методы: Public static

            public static IEnumerable<Depend> FullTextStopList(SearchLevels value, IPropertyHolder holder, DependLoadContext context)
            {
                // These methods are not iterators, so the check runs as soon as they are called. A
                // value equal to the OFF default returns the shared empty enumerable, and no
                // loader is called.
                if (PropertyDefaults.FullTextStopList_OFF.Value.Equals(value))
                    return NullEnumerable<Depend>.Instance;

                return ms_loader.Load(value, holder, context);
            }
            /// <summary>
            /// Matches FullTextStopList but hands the value to the loader that also takes
            /// GetTypeIndex.
            /// </summary>
            public static IEnumerable<Depend> FullTextStopListWithoutSystem(SearchLevels value, IPropertyHolder holder, DependLoadContext context)
             {
                if(PropertyDefaults.FullTextStopList_OFF.Value.Equals(value))
                    return NullEnumerable<Depend>.Instance;

                return ms_withoutSystemLoader.Load(value, holder, context);
            }

            #endregion
        }

        public static class Index
        {
            /// <summary>The dependencies of an index on its columns.</summary>
            public static Func<List<IndexColumn>, IPropertyHolder, DependLoadContext, IEnumerable<Depend>> ParseIndexedColumns(uint dependTypeFlags, Common.Interfaces.ObjectProperties.PropertyInfo<List<IndexColumn>> property)
            {
                // Each call builds its own loader, and the returned delegate captures it. Callers
                // should therefore keep the delegate rather than calling this method again for
                // every value.
                var loader = new DependFromPropertyLoader<IndexColumn, DependLoadContext>(dependTypeFlags, property, GetDirectLink);
                // SelectMany joins the dependencies of all columns in list order and runs lazily.
                // An empty column list yields nothing.
                return (value, holder, context) => value.SelectMany(column => loader.Load(column, holder, context));
            }

            #region Методы: Private static

            /// <summary>
            /// Adapts an IndexColumn to the shared link lookup by passing only its Column.
            /// </summary>
            private static DirectLink GetDirectLink(IndexColumn value, DependLoadContext context)
            {
                return Common.ModelLoad.Dependencies.DependMethods<PropertyHolderContext, DependLoadContext>.GetDirectLink(value.Column, context);
            }

            #endregion
        }
    }
}
