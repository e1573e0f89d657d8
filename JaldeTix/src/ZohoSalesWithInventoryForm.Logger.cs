/*
 * Gives the partial ZohoSalesWithInventoryForm class one static log4net logger named after its
 * type.
 */
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class ZohoSalesWithInventoryForm : Form
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
