using log4net;
using System.Windows.Forms;

namespace JaldeTix
{
    public partial class SalesWithInventoryWithBatchForm : Form
    {
        /// <summary>
        /// Static logger named after this form type, shared by all instances.
        /// </summary>
    }
}
