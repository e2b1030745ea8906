using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ModelLoad.Declarations.IdLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.NameLoaders;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;
using Quest.Schema.Common.ModelLoad.Declarations.PropertyLoaders;
using Quest.Schema.Common.ModelLoad.Load.Declarations.ParentSearchers;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.ModelLoad.Declarations.ObjectLoaders
{
    /// <summary>Loads the rows of one script into the model.</summary>
    public abstract class ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        /// <summary>The values the row's extension properties gave for its type index: the row's properties take them as they are.</summary>
        protected readonly Dictionary<Interfaces.ObjectProperties.PropertyInfo, IPropertyValue> m_typeIndexValues = new Dictionary<Interfaces.ObjectProperties.PropertyInfo, IPropertyValue>();

        /// <summary>The script the loader loads.</summary>
        public ScriptInfo ScriptInfo { get; private set; }

        /// <summary>The main type of the objects the loader creates or fills (none for loaders of other things).</summary>
        public TypeInfo ObjectType { get; private set; }

        internal void Initialize(ScriptInfo script, TypeInfo objectType,
            PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> set,
            IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> idLoader, NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> nameLoader,
            ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> parentSearcher, int extraExtension)
        {
            ScriptInfo = script;
            ObjectType = objectType;
            InternalInitialize(set, idLoader, nameLoader, parentSearcher, extraExtension);
        }

        /// <summary>Takes the property set of the divisor and the loaders the script is declared with.</summary>
        protected abstract void InternalInitialize(
            PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> set,
            IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> idLoader, NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> nameLoader,
            ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> parentSearcher, int extraExtension);

        public abstract void LoadObjects(ICanceling cancel, DataReader<TFieldIndexes> reader, TContext context);

        /// <summary>The property loaders of an item type.</summary>
        public static PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext> GetPropertyLoaders(
            ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> itemType)
        {
            return itemType.Properties;
        }

        /// <summary>The property loaders of an item type that the collection picks.</summary>
        public static PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext> GetPropertyLoaders(
            ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> itemType,
            LoadedPropertyCollection loadProperties)
        {
            return itemType.Properties.Where(property => loadProperties.IsLoaded(property.Info));
        }

        /// <summary>Loads the properties from the current row into the object; a property the row gives no value for is left as it is.</summary>
        protected void FillObject(DataReader<TFieldIndexes> reader, ILoadModelObject obj, TContext context,
            PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext> propertyLoaders)
        {
            context.CurrentObj = obj;
            foreach (var property in propertyLoaders)
            {
                IPropertyValue value;
                if (!m_typeIndexValues.TryGetValue(property.Info, out value))
                    value = property.LoadProperty(reader, context, ScriptInfo);
                if (value != null)
                    obj.Properties.Set(property.Info, value);
            }
            m_typeIndexValues.Clear();
        }
    }

    /// <summary>A loader that makes one object of each row: parent, ids, name, type index, properties.</summary>
    public abstract class CommonObjectLoaderBase<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> : ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        public ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> ParentSearcher { get; private set; }

        public IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> IdLoader { get; private set; }

        public NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> NameLoader { get; private set; }

        /// <summary>The main type of the objects, from the property set of the divisor.</summary>
        public MainType<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
            IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>> MainType { get; private set; }

        /// <summary>The item bits the script gives all its objects (such as the language of SQL or CLR modules).</summary>
        public int ExtraExtension { get; private set; }

        protected override void InternalInitialize(
            PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> set,
            IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> idLoader, NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> nameLoader,
            ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> parentSearcher, int extraExtension)
        {
            IdLoader = idLoader;
            NameLoader = nameLoader;
            ParentSearcher = parentSearcher;
            ExtraExtension = extraExtension;
            MainType = set.GetObject(ObjectType);
        }

        public override void LoadObjects(ICanceling cancel, DataReader<TFieldIndexes> reader, TContext context)
        {
            var searchContext = new ParentSearchContext(context.Model);
            while (reader.Read())
            {
                if (cancel.IsAborted)
                    return;
                var obj = LoadObject(reader, context, searchContext);
                if (obj != null)
                    obj.SaveProperties();
            }
        }

        /// <summary>Loads the object of the current row; null when the row gives none.</summary>
        public abstract ILoadModelObject LoadObject(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext);

        /// <summary>Whether the row's object is to be loaded under the parent found.</summary>
        protected virtual bool CheckParent(ITreeItem<string> parent, DataReader<TFieldIndexes> reader, TContext context)
        {
            return true;
        }

        /// <summary>The type index of the row's object.</summary>
        protected virtual int GetTypeIndex(DataReader<TFieldIndexes> reader, TContext context)
        {
            return MainType.Index.Index | ExtraExtension;
        }

        /// <summary>
        /// The flow of a plain row: parent, check, ids, name; the object is added (current while the extension properties
        /// complete its type index), keyed by its ids and filled.
        /// </summary>
        protected ILoadModelObject CreateObject(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext)
        {
            ParentSearcher.GetParent(reader, context, searchContext);
            if (!CheckParent(searchContext.Parent, reader, context))
                return null;
            if (searchContext.Parent == null)
                throw new InvalidOperationException(string.Format("{0}: the parent of the row's {1} is not in the model", ScriptInfo, ObjectType));
            int[] ids = IdLoader == null ? null : IdLoader.GetId(reader, context);
            string name = NameLoader.GetName(reader, context, ScriptInfo, searchContext);
            if (name == null)
                return null;
            var obj = context.Model.Add(searchContext.Parent, MainType.Index.Index | ExtraExtension, name);
            context.CurrentObj = obj;
            var itemType = MainType.ItemTypes[GetTypeIndex(reader, context)];
            context.Model.SetTypeIndex(obj, itemType.Index);
            if (ids != null)
                context.AddObjectToIdDictionary(obj.Item, ids);
            FillObject(reader, obj, context, GetPropertyLoaders(itemType));
            return obj;
        }
    }

    /// <summary>A loader that makes one object of each row, of the main type's item type the script's extra bits give.</summary>
    public class CommonObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> : CommonObjectLoaderBase<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        public override ILoadModelObject LoadObject(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext)
        {
            return CreateObject(reader, context, searchContext);
        }
    }

    /// <summary>A loader whose rows give the item type: the extension properties (sub type, define) complete the type index.</summary>
    public class CommonObjectLoaderWithExtension<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> : CommonObjectLoaderBase<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        public override ILoadModelObject LoadObject(DataReader<TFieldIndexes> reader, TContext context, ParentSearchContext searchContext)
        {
            return CreateObject(reader, context, searchContext);
        }

        protected override int GetTypeIndex(DataReader<TFieldIndexes> reader, TContext context)
        {
            int result = base.GetTypeIndex(reader, context);
            foreach (var property in MainType.ExtensionProperties)
            {
                var value = (IPropertyValue<int>)property.LoadProperty(reader, context, ScriptInfo);
                if (value != null)
                {
                    result |= value.Value;
                    m_typeIndexValues[property.Info] = value;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// A loader of a script whose rows give more properties to objects another script made (the parent searcher finds the
    /// object itself): only the load methods declared for this script run.
    /// </summary>
    public class ObjectPropertiesLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> : ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        private PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
            IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> m_set;
        private ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> m_searcher;

        protected override void InternalInitialize(
            PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> set,
            IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> idLoader, NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> nameLoader,
            ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> parentSearcher, int extraExtension)
        {
            m_set = set;
            m_searcher = parentSearcher;
        }

        public override void LoadObjects(ICanceling cancel, DataReader<TFieldIndexes> reader, TContext context)
        {
            var searchContext = new ParentSearchContext(context.Model);
            while (reader.Read())
            {
                if (cancel.IsAborted)
                    return;
                m_searcher.GetParent(reader, context, searchContext);
                ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> itemType;
                if (searchContext.Parent == null || !m_set.TryGetItemType(searchContext.Parent.TypeIndex, out itemType))
                    continue;
                var obj = context.Model.GetObject(searchContext.Parent);
                FillObject(reader, obj, context, itemType.Properties.Where(property => property.Script == ScriptInfo));
                obj.SaveProperties();
            }
        }
    }

    /// <summary>
    /// A loader of properties that several consecutive rows give an existing object (columns of an index, parts of a body...):
    /// the single-line properties are loaded from the object's first row, the values of all its rows make the multi-line ones.
    /// </summary>
    public abstract class ObjectLoaderMultilinePropertyBase<T, TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext> :
        ObjectLoaderMultilinePropertyBase<T, TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext, object>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        protected sealed override object CreateMultilineContext(DataReader<TFieldIndexes> reader, TContext context, ScriptInfo scriptInfo)
        {
            return null;
        }

        protected sealed override void FillObjectMultiLineProperties(ILoadModelObject obj, List<T> list, DataReader<TFieldIndexes> reader, TContext context, object multilineContext, ScriptInfo script)
        {
            FillObjectMultiLineProperties(obj, list, reader, context, script);
        }

        protected abstract void FillObjectMultiLineProperties(ILoadModelObject obj, List<T> list, DataReader<TFieldIndexes> reader, TContext context, ScriptInfo script);
    }

    /// <summary>
    /// A multi-line loader that keeps, for each object, a context made from the object's first row (the reader is on the next
    /// object's row when the object is completed).
    /// </summary>
    public abstract class ObjectLoaderMultilinePropertyBase<T, TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext, TMultilineContext> :
        ObjectLoader<TLoadDivisor, TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        protected ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> ParentSearcher { get; private set; }

        protected override void InternalInitialize(
            PropertySet<ItemType<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>>,
                IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, PropertyDeclarationCollection<IProperty<TDivisor, THolderContext, TFieldIndexes, TContext>, THolderContext>> set,
            IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext> idLoader, NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext> nameLoader,
            ParentSearcher<TDivisor, THolderContext, TFieldIndexes, TContext> parentSearcher, int extraExtension)
        {
            ParentSearcher = parentSearcher;
        }

        public override void LoadObjects(ICanceling cancel, DataReader<TFieldIndexes> reader, TContext context)
        {
            var searchContext = new ParentSearchContext(context.Model);
            ILoadModelObject current = null;
            var values = new List<T>();
            TMultilineContext multilineContext = default(TMultilineContext);
            bool first = true;
            while (reader.Read())
            {
                if (cancel.IsAborted)
                    return;
                ParentSearcher.GetParent(reader, context, searchContext);
                if (first || searchContext.IsParentChanged)
                {
                    first = false;
                    if (current != null)
                        Complete(current, values, reader, context, multilineContext);
                    values = new List<T>();
                    current = GetFillingObject(searchContext, context, reader);
                    if (current != null)
                    {
                        multilineContext = CreateMultilineContext(reader, context, ScriptInfo);
                        FillObjectSingleLineProperties(current, reader, context, ScriptInfo);
                    }
                }
                if (current != null)
                {
                    // a row without a value (such as the null body of an encrypted module) adds nothing to the object's values
                    var value = LoadValue(searchContext, reader, context, ScriptInfo);
                    if (value != null)
                        values.Add(value);
                }
            }
            if (current != null)
                Complete(current, values, reader, context, multilineContext);
        }

        private void Complete(ILoadModelObject obj, List<T> values, DataReader<TFieldIndexes> reader, TContext context, TMultilineContext multilineContext)
        {
            context.CurrentObj = obj;
            FillObjectMultiLineProperties(obj, values, reader, context, multilineContext, ScriptInfo);
            obj.SaveProperties();
        }

        /// <summary>The object the rows of the current parent fill: the parent itself.</summary>
        protected virtual ILoadModelObject GetFillingObject(ParentSearchContext searchContext, TContext context, DataReader<TFieldIndexes> reader)
        {
            return searchContext.ParentObject;
        }

        /// <summary>Fills the properties that the object's first row gives; none by default.</summary>
        protected virtual void FillObjectSingleLineProperties(ILoadModelObject obj, DataReader<TFieldIndexes> reader, TContext context, ScriptInfo script)
        {
        }

        protected abstract TMultilineContext CreateMultilineContext(DataReader<TFieldIndexes> reader, TContext context, ScriptInfo scriptInfo);

        /// <summary>The value of one row.</summary>
        protected abstract T LoadValue(ParentSearchContext parentContext, DataReader<TFieldIndexes> reader, TContext context, ScriptInfo scriptInfo);

        /// <summary>Sets the properties that the values of all the object's rows make.</summary>
        protected abstract void FillObjectMultiLineProperties(ILoadModelObject obj, List<T> list, DataReader<TFieldIndexes> reader, TContext context, TMultilineContext multilineContext, ScriptInfo script);
    }
}
