using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quest.Schema.Common.Interfaces.Options
{
    /// <summary>Describes an option (or a snapshot header entry): its name, type and default value.</summary>
    public abstract class OptionInfo
    {
        protected OptionInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public abstract Type ValueType { get; }

        public abstract object DefaultValue { get; }

        public override string ToString()
        {
            return Name;
        }
    }

    public sealed class OptionInfo<T> : OptionInfo
    {
        private readonly T m_default;

        public OptionInfo(string name, T defaultValue = default(T))
            : base(name)
        {
            m_default = defaultValue;
        }

        public override Type ValueType
        {
            get { return typeof(T); }
        }

        public override object DefaultValue
        {
            get { return m_default; }
        }
    }

    /// <summary>Option values; an option that was not set has its default value.</summary>
    public sealed class OptionsStorage
    {
        private readonly Dictionary<OptionInfo, object> m_values = new Dictionary<OptionInfo, object>();

        public T Get<T>(OptionInfo option)
        {
            object value;
            if (!m_values.TryGetValue(option, out value))
                value = option.DefaultValue;
            return (T)value;
        }

        /// <summary>Sets a value of the option's type, or its text (enum names, numbers, true/false, versions).</summary>
        public void Set(OptionInfo option, object value)
        {
            var text = value as string;
            if (text != null && option.ValueType != typeof(string))
            {
                if (option.ValueType.IsEnum)
                    value = Enum.Parse(option.ValueType, text, true);
                else if (option.ValueType == typeof(Version))
                    value = Version.Parse(text);
                else
                    value = Convert.ChangeType(text, option.ValueType, CultureInfo.InvariantCulture);
            }
            m_values[option] = value;
        }
    }
}

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>The options of a model load that every platform has.</summary>
    public static class CommonOptions
    {
        public static class Model
        {
            public static class Load
            {
                /// <summary>The host asks to keep the model's objects in memory.</summary>
                public static readonly Options.OptionInfo<bool> StoreInMemory = new Options.OptionInfo<bool>("StoreInMemory", true);
            }
        }
    }
}
