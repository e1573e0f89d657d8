/*
 * Gives the purchase form one static log4net logger, named after the declaring type found through
 * reflection and shared by all instances and all parts of this partial class.
 */
using BusinessEntity;
using BusinessEntity.GSTR2A;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Styles;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Utility;


namespace JaldeTix.Tally.GSTR2A
{
    public partial class Gstr2APurchaseForm : Form
    {
        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
