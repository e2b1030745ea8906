namespace Quest.Schema.Common.Interfaces.Scripts
{
    /// <summary>A catalog load script: its result set is one of a snapshot's scripts.</summary>
    public sealed class ScriptInfo
    {
        public ScriptInfo(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
