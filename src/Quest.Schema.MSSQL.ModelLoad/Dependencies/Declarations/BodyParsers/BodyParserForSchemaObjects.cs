/*
 * Parses MSSQL schema-object bodies for dependencies. The dependency type flags depend on whether
 * the holder is schema-bound. A resolved name that points back to the owner itself is dropped.
 * BodyParserForProcedure reuses this logic and changes only the default flag value. Each class
 * exposes its own static Instance.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Parser;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.ModelLoad.Dependencies.Declarations.BodyParsers;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Shared;
using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Schema.MSSQL.ModelLoad.Dependencies.Declarations.BodyParsers
{
    internal class BodyParserForSchemaObjects : BodyParser<PropertyHolderContext, DependLoadContext>
    {
        public static readonly BodyParser<PropertyHolderContext, DependLoadContext> Instance = new BodyParserForSchemaObjects();
        /// <summary>
        /// Used in place of DependTypeFlags when the holder's Schemabound property is true.
        /// </summary>
        private const uint SchemaBindingDependTypeFlags = 1035u;

        protected BodyParserForSchemaObjects()
            : base(ProviderPlatforms.MsSql)
        {
        }

        protected override ITreeItem<string> ResolveQName(DependLoadContext context, QName name, int typeIndex)
        {
            var resolved = base.ResolveQName(context, name, typeIndex);
            if (object.ReferenceEquals(resolved, null))
                return null;
            // A reference whose search levels equal the owner's resolves to null, so an object
            // that names itself records no dependency on itself.
            if (resolved.GetSearchLevels().Equals(context.PropertyOwner.GetSearchLevels()))
                return null;
            return resolved;
        }

        protected override IEnumerable<KeyValuePair<ITreeItem<string>, DependType>> ParseBodyObjects(string value, IPropertyHolder holder, DependLoadContext context, uint dependFlags)
        {
            bool schemaBound = false;
            IPropertyValue<bool> schemaBoundValue;
            // schemaBound stays false when the Schemabound property is missing or null, and then
            // the overridable DependTypeFlags apply.
            if (holder.Properties.TryGetNotNullProperty<bool>(ObjProperty.Infos.Schemabound, out schemaBoundValue))
                schemaBound = schemaBoundValue.Value;

            return base.ParseBodyObjects(value, holder, context, schemaBound ? SchemaBindingDependTypeFlags : DependTypeFlags);
        }
    }

    internal sealed class BodyParserForProcedure : BodyParserForSchemaObjects
    {
        private BodyParserForProcedure()
        {
        }
        /// <summary>
        /// This hides the base Instance, so BodyParserForSchemaObjects.Instance still returns the
        /// base parser and not this one.
        /// </summary>
        public new static readonly BodyParser<PropertyHolderContext, DependLoadContext> Instance = new BodyParserForProcedure();
        /// <summary>
        /// This replaces only the default flags; a schema-bound procedure still uses
        /// SchemaBindingDependTypeFlags from the base.
        /// </summary>
        protected override uint DependTypeFlags { [DebuggerStepThrough] get { return 13u; } }
    }
}
