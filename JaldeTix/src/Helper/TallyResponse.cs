namespace JaldeTix.Helper
{
    /// <summary>
    /// Outcome of one Tally reply, as read by UIHelper.ParseTallyResponse.
    /// </summary>
    public class TallyResponse
    {
        public string Status { get; set; }

        public string StatusComments { get; set; }
    }
}
