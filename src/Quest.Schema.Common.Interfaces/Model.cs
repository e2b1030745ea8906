using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Dependencies;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.Model.Dependencies;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Model
{
    /// <summary>A model the host hands in and gets back from a load.</summary>
    public interface ISingleModel
    {
        FriendlyName FriendlyName { get; }

        /// <summary>The root of the tree (level 1).</summary>
        ITreeItem<string> Tree { get; }

        IEnumerable<Message> LoadMessages { get; }

        ILoadModelObject GetObject(ITreeItem<string> item);
    }

    /// <summary>An object of the model: a tree item with its properties and dependencies.</summary>
    public interface ILoadModelObject : IPropertyHolder
    {
        ITreeItem<string> Item { get; }

        int TypeIndex { get; }

        string Name { get; }

        ILoadModelObject Parent { get; }

        int Link { get; }

        TreeItemStatus TreeItemStatus { get; set; }

        DependCollection Depends { get; }

        /// <summary>Keeps the changes of the properties.</summary>
        void SaveProperties();

        /// <summary>Keeps the changes of the dependencies.</summary>
        void SaveDepends();

        SearchLink GetSearchLink();

        SearchLevels<string> GetSearchLevels();

        DirectLink GetDirectLink();

        IEnumerable<ILoadModelObject> GetChildren(int[] typeMasks);

        /// <summary>Makes the object the current item of its tree level.</summary>
        void SetCurrentForLevel();
    }

    /// <summary>The model as the load builds it.</summary>
    public interface ILoadModel<THolderContext> : ISingleModel
    {
        THolderContext HolderContext { get; }

        ITreeItem<string> GetCurrentByLevel(byte level);

        ILoadModelObject Add(byte level, int typeIndex, string name);

        ILoadModelObject Add(byte level, int typeIndex, string name, IEqualityComparer<string> childrenComparer);

        ILoadModelObject Add(ITreeItem<string> parent, int typeIndex, string name);

        ILoadModelObject Add(ITreeItem<string> parent, int typeIndex, string name, IEqualityComparer<string> childrenComparer);

        ILoadModelObject GetObject(SearchLevels levels);

        ILoadModelObject GetObjectByLink(int link);

        ITreeItem<string> GetTreeItem(SearchLevels levels);

        SearchLink GetSearchLink(SearchLevels levels, bool keepUnresolved);

        DirectLink GetDirectLink(SearchLevels levels, bool keepUnresolved);

        SearchLevels<string> ResolveLevels(SearchLevels levels, bool keepUnresolved);

        IEnumerable<ITreeItem<string>> GetAllItems(byte level, params ItemsIndex[] path);

        void AddLoadMessage(Message message);

        void DropByLink(int link);
    }

    /// <summary>The model as the dependency pass sees it.</summary>
    public interface IDependLoadModel<THolderContext> : ISingleModel
    {
        THolderContext HolderContext { get; }

        ITreeItem<string> GetCurrentByLevel(byte level);

        ITreeItem<string> GetTreeItem(SearchLevels levels);

        DirectLink GetDirectLink(SearchLevels levels, bool keepUnresolved);
    }

    public static class ModelObjectExtensions
    {
        public static bool IsNull(this object value)
        {
            return ReferenceEquals(value, null);
        }
    }
}

namespace Quest.Schema.Common.Interfaces.Model.Dependencies
{
    /// <summary>The dependencies of an object: the objects it depends on (above) and those that depend on it (under).</summary>
    public sealed class DependCollection
    {
        public List<Depend> Above { get; } = new List<Depend>();

        public List<Depend> Under { get; } = new List<Depend>();
    }
}

namespace Quest.Schema.Common.Interfaces.Dependencies
{
    public enum DependencyTypes
    {
        Requires = 1
    }

    /// <summary>How one object depends on another: flags and the property it comes from (if any).</summary>
    public sealed class DependType
    {
        public DependType(uint flags, ObjectProperties.PropertyInfo sourceProperty)
        {
            Flags = flags;
            SourceProperty = sourceProperty;
        }

        public DependType(DependencyTypes type)
        {
            Type = type;
        }

        public uint Flags { get; }

        public ObjectProperties.PropertyInfo SourceProperty { get; }

        public DependencyTypes Type { get; }

        public bool IsBroken { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as DependType;
            return other != null && other.Flags == Flags && other.SourceProperty == SourceProperty && other.Type == Type;
        }

        public override int GetHashCode()
        {
            return (int)Flags ^ (int)Type;
        }

        public override string ToString()
        {
            var text = SourceProperty != null ? SourceProperty.Name : Type != 0 ? Type.ToString() : "body";
            return Flags != 0 ? text + " (" + Flags + ")" : text;
        }
    }

    /// <summary>A dependency on the object behind a link.</summary>
    public sealed class Depend
    {
        public Depend(DirectLink target, DependType type)
        {
            Target = target;
            Type = type;
        }

        public DirectLink Target { get; }

        public DependType Type { get; }

        public override string ToString()
        {
            return Target + " " + Type + (Type.IsBroken || Target.IsBroken ? " broken" : "");
        }
    }
}
