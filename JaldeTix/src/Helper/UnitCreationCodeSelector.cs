/*
 * Feeds a grid row's drop-down with a fixed list of unit codes, built anew on each call and
 * returned sorted by Code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.WinForms.DataGrid;
using JaldeTix.Helper.Entity;
using System.Linq;

namespace JaldeTix.Helper
{
    public class UnitCreationCodeSelector : IDataSourceSelector
    {
        public IEnumerable GetDataSource(object record, object dataSource)
        {
            // A null row gets no list; the dataSource argument is never read.
            if (record == null)
                return null;

            // The entries are fixed literals, so adding or changing a unit means editing this
            // initializer. Nothing is loaded from the business layer, unlike the ledger and
            // voucher type selectors.
            var unitCodes = new ObservableCollection<CodeUnit>
            {
                new CodeUnit("KLR-KILOLITRE"),
                new CodeUnit("MLT-MILILITRE"),
                new CodeUnit("KGS-KILOGRAMS"),
                new CodeUnit("GMS-GRAMMES"),
                new CodeUnit("SQF-SQUARE FEET"),
                new CodeUnit("CBM-CUBIC METERS"),
                new CodeUnit("MTR-METERS"),
                new CodeUnit("YDS-YARDS"),
                new CodeUnit("CMS-CENTIMETERS"),
                new CodeUnit("TON-TONNES"),
                new CodeUnit("SQY-SQUARE YARDS"),
                new CodeUnit("SQM-SQUARE METERS"),
                new CodeUnit("BAG-BAGS"),
                new CodeUnit("BAL-BALE"),
                new CodeUnit("BDL-BUNDLES"),
                new CodeUnit("BKL-BUCKLES"),
                new CodeUnit("BOU-BILLION OF UNITS"),
                new CodeUnit("BOX-BOX"),
                new CodeUnit("BTL-BOTTLES"),
                new CodeUnit("BUN-BUNCHES"),
                new CodeUnit("CAN-CANS"),
                new CodeUnit("CCM-CUBIC CENTIMETERS"),
                new CodeUnit("CTN-CARTONS"),
                new CodeUnit("DOZ-DOZENS"),
                new CodeUnit("DRM-DRUMS"),
                new CodeUnit("GGK-GREAT GROSS"),
                new CodeUnit("GRS-GROSS"),
                new CodeUnit("GYD-GROSS YARDS"),
                new CodeUnit("KME-KILOMETRE"),
                new CodeUnit("LTR-LITRES"),
                new CodeUnit("MTS-METRIC TON"),
                new CodeUnit("NOS-NUMBERS"),
                new CodeUnit("OTH-OTHERS"),
                new CodeUnit("PAC-PACKS"),
                new CodeUnit("PRS-PAIRS"),
                new CodeUnit("QTL-QUINTAL"),
                new CodeUnit("ROL-ROLLS"),
                new CodeUnit("SET-SETS"),
                new CodeUnit("SQM-SQUARE METERES"),
                new CodeUnit("TBS-TABLETS"),
                new CodeUnit("TGM-TEN GROSS"),
                new CodeUnit("THD-THOUSANDS"),
                new CodeUnit("TUB-TUBES"),
                new CodeUnit("UGS-US GALLONS"),
                new CodeUnit("UNIT-UNITS")         
            };

            // OrderBy is a stable sort, so entries whose Code compares equal keep the order they
            // have above. The sort runs only when the grid enumerates the result, not on this
            // line.
            return unitCodes.OrderBy(u => u.Code);
        }
    }
}
