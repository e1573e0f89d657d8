/*
 * Mirrors the nested layout of a GSTR1 JSON document as plain classes. Property names keep the
 * lower-case, underscore form of the keys, so renaming one changes the key it binds to under
 * name-based serialization. The root object holds header strings, two float totals, arrays of B2b,
 * Cdnr and B2cs, and single Hsn, Nil and Doc_Issue objects. B2b nests Inv1, then Itm, then
 * Itm_Det. Cdnr nests Nt, then Itm1, then Itm_Det1. Doc_Issue nests Doc_Det, then Doc.
 */
namespace BusinessEntity.GSTR1.JSON
{
    public class GSTR1JsonDataEntity
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        public string filing_typ { get; set; }
        /// <summary>
        /// float keeps about seven significant digits, so a total of 12345678.91 is stored as
        /// 12345679.
        /// </summary>
        public float gt { get; set; }
        public float cur_gt { get; set; }
        public B2b[] b2b { get; set; }
        public Cdnr[] cdnr { get; set; }
        public B2cs[] b2cs { get; set; }
        /// <summary>
        /// hsn, nil and doc_issue are single objects rather than arrays, and each wraps its own
        /// array under data, inv or doc_det.
        /// </summary>
        public Hsn hsn { get; set; }
        public Nil nil { get; set; }
        public Doc_Issue doc_issue { get; set; }
        public string fil_dt { get; set; }
    }
    public class Hsn
    {
        public string flag { get; set; }
        public Datum[] data { get; set; }
        public string chksum { get; set; }
    }
    public class Datum
    {
        public float csamt { get; set; }
        public float samt { get; set; }
        public float rt { get; set; }
        public string uqc { get; set; }
        public float txval { get; set; }
        /// <summary>
        /// qty and num are int while the amounts are float, so only whole-number counts fit these
        /// two fields.
        /// </summary>
        public int qty { get; set; }
        public int num { get; set; }
        public float camt { get; set; }
        public string hsn_sc { get; set; }
        public float iamt { get; set; }
        public string desc { get; set; }
    }
    public class Nil
    {
        public Inv[] inv { get; set; }
        public string flag { get; set; }
        public string chksum { get; set; }
    }
    public class Inv
    {
        public float expt_amt { get; set; }
        /// <summary>
        /// Unlike expt_amt, both nil_amt and ngsup_amt are int, so only whole amounts fit them.
        /// </summary>
        public int nil_amt { get; set; }
        public int ngsup_amt { get; set; }
        public string sply_ty { get; set; }
    }
    public class Doc_Issue
    {
        public string flag { get; set; }
        public Doc_Det[] doc_det { get; set; }
        public string chksum { get; set; }
    }
    public class Doc_Det
    {
        public Doc[] docs { get; set; }
        /// <summary>
        /// Each Doc_Det carries one int doc_num beside its docs array.
        /// </summary>
        public int doc_num { get; set; }
    }
    public class Doc
    {
        public int cancel { get; set; }
        public int num { get; set; }
        public int totnum { get; set; }
        /// <summary>
        /// from and to are strings, while every count in Doc is int.
        /// </summary>
        public string from { get; set; }
        public string to { get; set; }
        public int net_issue { get; set; }
    }
    /// <summary>
    /// B2B entries grouped by ctin.
    /// </summary>
    public class B2b
    {
        public string ctin { get; set; }
        public string cfs { get; set; }
        public Inv1[] inv { get; set; }
    }
    /// <summary>
    /// One B2B invoice. idt and inum are kept as written in the return.
    /// </summary>
    public class Inv1
    {
        public string inum { get; set; }
        public string idt { get; set; }
        public float val { get; set; }
        public Itm[] itms { get; set; }
    }
    /// <summary>
    /// Each Itm pairs its int num with one Itm_Det of six float values.
    /// </summary>
    public class Itm
    {
        public int num { get; set; }
        public Itm_Det itm_det { get; set; }
    }
    public class Itm_Det
    {
        public float csamt { get; set; }
        public float rt { get; set; }
        public float txval { get; set; }
        public float iamt { get; set; }
        public float samt { get; set; }
        public float camt { get; set; }
    }
    /// <summary>
    /// Cdnr repeats the cfs and ctin pair from B2b, but its entries are Nt objects instead of
    /// invoices.
    /// </summary>
    public class Cdnr
    {
        public string cfs { get; set; }
        public string ctin { get; set; }
        public Nt[] nt { get; set; }
    }
    /// <summary>
    /// Every Nt member except val and itms is a string, so no date or flag in it is parsed here.
    /// </summary>
    public class Nt
    {
        public float val { get; set; }
        public Itm1[] itms { get; set; }
        public string flag { get; set; }
        public string updby { get; set; }
        public string d_flag { get; set; }
        public string nt_num { get; set; }
        public string cflag { get; set; }
        public string nt_dt { get; set; }
        public string inv_typ { get; set; }
        public string pos { get; set; }
        public string ntty { get; set; }
        public string rchrg { get; set; }
        public string chksum { get; set; }
    }
    /// <summary>
    /// Itm1 and Itm_Det1 have the same members as Itm and Itm_Det but are separate types, so moving
    /// values between them means copying each field.
    /// </summary>
    public class Itm1
    {
        public int num { get; set; }
        public Itm_Det1 itm_det { get; set; }
    }
    public class Itm_Det1
    {
        public float csamt { get; set; }
        public float rt { get; set; }
        public float txval { get; set; }
        public float iamt { get; set; }
        public float samt { get; set; }
        public float camt { get; set; }
    }
    /// <summary>
    /// B2cs rows are flat: amounts are float, the rest are strings, and there is no nested array.
    /// </summary>
    public class B2cs
    {
        public float csamt { get; set; }
        public float samt { get; set; }
        public float rt { get; set; }
        public string flag { get; set; }
        public string pos { get; set; }
        public float txval { get; set; }
        public string typ { get; set; }
        public float camt { get; set; }
        public string chksum { get; set; }
        public float iamt { get; set; }
        public string sply_ty { get; set; }
    }
}
