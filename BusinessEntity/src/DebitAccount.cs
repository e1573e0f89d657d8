/*
 * Name and parent pair for one debit account, plain data.
 */
namespace BusinessEntity
{
    public class DebitAccount
    {
        public string Name { get; set; }

        public string Parent { get; set; }
    }
}
