namespace Quest.Shared.Processing
{
    /// <summary>Tells a long process that it should stop.</summary>
    public interface ICanceling
    {
        bool IsAborted { get; }
    }
}
