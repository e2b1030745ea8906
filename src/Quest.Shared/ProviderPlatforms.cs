namespace Quest.Shared
{
    /// <summary>Database platforms a service is registered for.</summary>
    public enum ProviderPlatforms
    {
        MSSQL = 1,
        MsSql = MSSQL
    }
}
