using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.ModelLoad.Load.Declarations.PropertyLoadMethods
{
    /// <summary>The base of a platform's property load methods: static methods that load one property from a row.</summary>
    public abstract class LoadMethods<TDivisor, THolderContext, TFieldIndexes, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
    }
}

namespace Quest.Schema.Common.ModelLoad.Load.Declarations.ExtraObjects
{
    /// <summary>Makes the objects that no script gives (before or after the scripts load), each under a condition.</summary>
    public class ExtraObjectsFiller<TLoadDivisor, TDivisor, THolderContext, TContext>
        where TContext : LoadContext<TDivisor, THolderContext>
    {
        private readonly Condition<TLoadDivisor> m_condition;
        private readonly List<KeyValuePair<Condition<TLoadDivisor>, Action<TContext>>> m_methods = new List<KeyValuePair<Condition<TLoadDivisor>, Action<TContext>>>();

        public ExtraObjectsFiller(Condition<TLoadDivisor> condition)
        {
            m_condition = condition;
        }

        public void AddMethod(Condition<TLoadDivisor> condition, Action<TContext> method)
        {
            m_methods.Add(new KeyValuePair<Condition<TLoadDivisor>, Action<TContext>>(condition, method));
        }

        /// <summary>Runs the methods whose condition holds for the divisor.</summary>
        public void Load(TLoadDivisor loadDivisor, TContext context)
        {
            if (!m_condition.IsTrue(loadDivisor))
                return;
            foreach (var method in m_methods)
            {
                if (method.Key.IsTrue(loadDivisor))
                    method.Value(context);
            }
        }
    }
}
