/*
 * Supplies the Syncfusion grid with a list of tax ledger names, sorted by name, caching the loaded
 * ledgers in a static list that every instance shares.
 */
#pragma warning disable
namespace JaldeTix.Helper 
{ 
	using System.Linq;
	
	
	public class TaxLedgerSelector : Syncfusion.WinForms.DataGrid.IDataSourceSelector
	{
		public static System.Collections.Generic.List<BusinessEntity.Ledger> TaxLedgers;
		
		public System.Collections.IEnumerable GetDataSource(object record, object dataSource)
		{
			// Ignores record and dataSource. The cache is reloaded when it is null or empty, so an
			// empty load is retried on the next call.
			if ((TaxLedgers == null)
						|| (System.Linq.Enumerable.Any<BusinessEntity.Ledger>(TaxLedgers) != true))
			{
				BusinessLayer.ILedgerBL ledgerBL = new BusinessLayer.LedgerBL();
				TaxLedgers = ledgerBL.GetAllTaxesLedgers();
			}
			
			System.Collections.ObjectModel.ObservableCollection<JaldeTix.Helper.Entity.TaxLedgerMaster> ledgers = new System.Collections.ObjectModel.ObservableCollection<JaldeTix.Helper.Entity.TaxLedgerMaster>();
			foreach (var item in TaxLedgers)
			{
				ledgers.Add(new JaldeTix.Helper.Entity.TaxLedgerMaster(item.Name));
			}
			 // Each call builds a new collection.
			 return  ledgers.OrderBy(s => s.Name);
			
		}
	}
}
