namespace BusinessEntity.ViewModel
{
    /// <summary>
    /// A company as shown in the company selection list.
    /// </summary>
    public class CompanyViewModel
    {
        public string CompanyName { get; set; }

        public string StateName { get; set; }
    }
}
