// Stands in for the enumerations of Syncfusion XlsIO that the program sets.
namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel97to2003, Excel2007, Excel2010, Excel2013, Excel2016, Xlsx }

    public enum WorksheetVisibility { Visible, Hidden, StrongHidden }

    public enum ExcelErrorStyle { Stop, Warning, Info }

    /// <summary>Kind of value a data validation accepts; User is a list taken from a range.</summary>
    public enum ExcelDataType { Any, Integer, Decimal, User, Date, Time, TextLength, Formula, List = User }

    public enum ExcelDataValidationComparisonOperator
    {
        Between, NotBetween, Equal, NotEqual, Greater, Less, GreaterOrEqual, LessOrEqual,
        GreaterThanOrEqual = GreaterOrEqual
    }

    public enum ExcelKnownColors { Black = 8, White = 9, Red = 10, Green = 17, Blue = 12 }

    public enum ExcelHAlign { HAlignGeneral, HAlignLeft, HAlignCenter, HAlignRight }

    public enum ExcelPattern { None, Solid, Percent50, Percent75, Percent25, DarkHorizontal, DarkVertical, DarkDownwardDiagonal, DarkUpwardDiagonal, ForwardDiagonal, Angle, LightHorizontal, LightVertical, LightDownwardDiagonal, LightUp, Grid, ThinHorizontalCrosshatch }

    public enum ExcelClearOptions { ClearAll, ClearContent, ClearFormat, ClearComment, ClearDataValidations }

    public enum ExcelCalculationMode { Manual, Automatic }
}
