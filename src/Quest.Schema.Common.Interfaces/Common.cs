using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>The argument names of load messages.</summary>
    public static class CommonMsgArguments
    {
        public const string Obj = "Obj";
        public const string Id = "Id";
        public const string ObjName = "ObjName";
    }

    /// <summary>The name the host shows for a model.</summary>
    public sealed class FriendlyName
    {
        public FriendlyName(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>The host's side of a load: it may abort it.</summary>
    public interface ICallBack : ICanceling
    {
    }

    /// <summary>An object that has properties.</summary>
    public interface IPropertyHolder
    {
        PropertyCollection Properties { get; }
    }

    /// <summary>Services registered per platform; a service class that nobody registered is created on first use.</summary>
    public static class GlobalServices
    {
        private static readonly Dictionary<Tuple<Type, ProviderPlatforms>, object> ms_services = new Dictionary<Tuple<Type, ProviderPlatforms>, object>();

        public static void Register<TService, TImplementation>(ProviderPlatforms platform)
            where TImplementation : TService, new()
        {
            lock (ms_services)
                ms_services[Tuple.Create(typeof(TService), platform)] = new TImplementation();
        }

        public static TService Get<TService>(ProviderPlatforms platform)
        {
            var key = Tuple.Create(typeof(TService), platform);
            lock (ms_services)
            {
                object service;
                if (!ms_services.TryGetValue(key, out service))
                {
                    if (typeof(TService).IsAbstract || typeof(TService).GetConstructor(Type.EmptyTypes) == null)
                        throw new InvalidOperationException(string.Format("No {0} is registered for {1}", typeof(TService).Name, platform));
                    service = Activator.CreateInstance(typeof(TService));
                    ms_services.Add(key, service);
                }
                return (TService)service;
            }
        }
    }

    public static class BitWorker
    {
        /// <summary>True when every bit of the mask is set in the value.</summary>
        public static bool ContainsBitMask(this int value, int mask)
        {
            return (value & mask) == mask;
        }

        /// <summary>True when the value contains one of the masks.</summary>
        public static bool ContainsBitMask(this int value, params int[] masks)
        {
            return masks.Any(mask => ContainsBitMask(value, mask));
        }
    }

    /// <summary>Selects children of a tree item: those of a group (a type or search type), optionally only of some types.</summary>
    public sealed class ItemsIndex
    {
        private readonly int m_group;
        private readonly int[] m_typeMasks;

        public ItemsIndex(int group, params int[] typeMasks)
        {
            m_group = group;
            m_typeMasks = typeMasks;
        }

        public bool Matches(int typeIndex)
        {
            return TypeInfo.Matches(m_group, typeIndex) && (m_typeMasks.Length == 0 || m_typeMasks.Any(mask => TypeInfo.Matches(mask, typeIndex)));
        }
    }
}
