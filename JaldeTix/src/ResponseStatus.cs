namespace JaldeTix
{
    /// <summary>
    /// Status of a master row in a creation grid, before and after Tally's answer.
    /// </summary>
    public enum ResponseStatus
    {
        NotStarted,
        Uploaded,
        Created,
        Failed
    }
}
