namespace BusinessLayer
{
    /// <summary>
    /// Connection settings must be set through this interface before the other business classes
    /// read from the accounting software.
    /// </summary>
    public interface IBaseBL
    {
        /// <summary>
        /// this method will set tally information.
        /// </summary>
        /// <param name="portNumber"></param>
        /// <param name="platform"></param>
        void SetTallyInformation(string portNumber, string platform);

        /// <summary>
        /// this method will return tally connection string.
        /// </summary>
        /// <returns></returns>
        string GetTallyConnectionString();
    }
}
