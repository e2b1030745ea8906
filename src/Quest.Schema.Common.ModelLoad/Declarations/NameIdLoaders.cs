using System.Linq;
using Quest.Schema.Common.Interfaces.Scripts;
using Quest.Schema.Common.Interfaces.Snapshot.Data;
using Quest.Schema.Common.Interfaces.Snapshot.Data.Structure;
using Quest.Schema.Common.ModelLoad.Declarations.ParentSearchers;

namespace Quest.Schema.Common.ModelLoad.Declarations.NameLoaders
{
    /// <summary>Gives the name (tree index) of the object a row describes.</summary>
    public abstract class NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext>
    {
        /// <summary>The name; null when the row gives no object.</summary>
        public abstract string GetName(DataReader<TFieldIndexes> reader, TContext context, ScriptInfo info, ParentSearchContext parentContext);
    }

    /// <summary>The name is the value of a field.</summary>
    public sealed class NameLoaderByField<TDivisor, THolderContext, TFieldIndexes, TContext> : NameLoader<TDivisor, THolderContext, TFieldIndexes, TContext>
    {
        private readonly Field<string, TFieldIndexes> m_field;

        public NameLoaderByField(Field<string, TFieldIndexes> field)
        {
            m_field = field;
        }

        public override string GetName(DataReader<TFieldIndexes> reader, TContext context, ScriptInfo info, ParentSearchContext parentContext)
        {
            return reader.GetValue(m_field);
        }
    }
}

namespace Quest.Schema.Common.ModelLoad.Declarations.IdLoaders
{
    /// <summary>Gives the snapshot ids of the object a row describes (the key other rows find it by).</summary>
    public abstract class IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext>
    {
        public abstract int[] GetId(DataReader<TFieldIndexes> reader, TContext context);
    }

    /// <summary>The ids are the values of int fields.</summary>
    public sealed class IdLoaderByFields<TDivisor, THolderContext, TFieldIndexes, TContext> : IdLoader<TDivisor, THolderContext, TFieldIndexes, TContext>
    {
        private readonly Field<int, TFieldIndexes>[] m_fields;

        public IdLoaderByFields(params Field<int, TFieldIndexes>[] fields)
        {
            m_fields = fields;
        }

        public override int[] GetId(DataReader<TFieldIndexes> reader, TContext context)
        {
            return m_fields.Select(reader.GetValue).ToArray();
        }
    }
}
