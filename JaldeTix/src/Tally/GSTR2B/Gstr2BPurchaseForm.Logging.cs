/*
 * Gives the purchase form one static log4net logger, shared by every instance.
 */
using System.Reflection;
using System.Windows.Forms;
using BusinessEntity;
using BusinessEntity.GSTR2B;
using BusinessLayer;
using log4net;
using PreProcessorUploader;
using Syncfusion.XlsIO;

namespace JaldeTix.Tally.GSTR2B
{
    public partial class Gstr2BPurchaseForm : Form
    {
        /// <summary>
        /// DeclaringType here is this class, so the logger is named after it.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
