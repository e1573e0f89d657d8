// Stands in for Syncfusion's SpreadsheetRibbon and the ribbon settings (Tools namespace) that the
// screens' designers give it: a tool strip whose file menu opens and saves the spreadsheet's workbook.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace Syncfusion.Windows.Forms.Tools
{
    /// <summary>Docking places of a ribbon; they are the plain Windows Forms ones.</summary>
    public static class DockStyleEx
    {
        public const DockStyle None = DockStyle.None, Top = DockStyle.Top, Bottom = DockStyle.Bottom, Left = DockStyle.Left, Right = DockStyle.Right, Fill = DockStyle.Fill;
    }

    public enum LauncherStyle { Office12, Metro, Office2007, Office2010, Office2013, Office2016, MicrosoftOffice2016, Microsoft, LOB, Style3, FullDrawn, AutomaticSize, Start }

    public enum RibbonStyle { Office2007, Office2010, Office2013, Office2016, Metro }

    public enum RibbonHeaderImage { None }

    public class ToolStripEx : ToolStrip
    {
        public enum ColorScheme { Blue, Silver, Black, Managed, White, Office2013White, Office2016Colorful }
    }
}

namespace Syncfusion.Windows.Forms.Spreadsheet
{
    /// <summary>
    /// A plain tool strip with a FILE menu holding only Open and Save As; RibbonStyle,
    /// LauncherStyle, OfficeColorScheme, ThemeName and the other look settings are only stored,
    /// unlike Syncfusion's ribbon, which has command tabs and draws itself by them.
    /// </summary>
    public class SpreadsheetRibbon : ToolStripEx, ISupportInitialize
    {
        private readonly ToolStripDropDownButton menuButton = new ToolStripDropDownButton("FILE") { ShowDropDownArrow = false };
        private readonly ToolStripLabel title = new ToolStripLabel { Alignment = ToolStripItemAlignment.Right };

        public SpreadsheetRibbon()
        {
            GripStyle = ToolStripGripStyle.Hidden;
            OfficeMenu = menuButton.DropDown;
            OfficeMenu.Items.Add("Open...", null, (s, e) => OpenFile());
            OfficeMenu.Items.Add("Save As...", null, (s, e) => SaveFile());
            Items.Add(menuButton);
            Items.Add(title);
        }

        public Spreadsheet Spreadsheet { get; set; }
        public ToolStripDropDown OfficeMenu { get; }
        public RibbonSystemText SystemText { get; } = new RibbonSystemText();
        public Font CaptionFont { get; set; }
        public bool HideMenuButtonToolTip { get; set; }
        public LauncherStyle LauncherStyle { get; set; }
        public Font MenuButtonFont { get => menuButton.Font; set => menuButton.Font = value; }
        public string MenuButtonText { get => menuButton.Text; set => menuButton.Text = value; }
        public int MenuButtonWidth { get; set; }
        public Color MenuColor { get => menuButton.BackColor; set { menuButton.BackColor = value; menuButton.ForeColor = Color.White; } }
        public ColorScheme OfficeColorScheme { get; set; }
        public PictureBoxSizeMode QuickPanelImageLayout { get; set; }
        public RibbonHeaderImage RibbonHeaderImage { get; set; }
        public RibbonStyle RibbonStyle { get; set; }
        public bool ShowMinimizeButton { get; set; }
        public bool ShowQuickItemsDropDownButton { get; set; }
        public bool ShowRibbonDisplayOptionButton { get; set; }
        public string ThemeName { get; set; }
        public Color TitleColor { get => title.ForeColor; set => title.ForeColor = value; }
        public Font TitleFont { get => title.Font; set => title.Font = value; }
        public override string Text { get => title.Text ?? string.Empty; set => title.Text = value; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void OpenFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx|csv files (*.csv)|*.csv" })
                if (Spreadsheet != null && dialog.ShowDialog(this) == DialogResult.OK) Spreadsheet.Open(dialog.FileName);
        }

        private void SaveFile()
        {
            using (var dialog = new SaveFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx|csv files (*.csv)|*.csv", FileName = Spreadsheet?.FileName })
                if (Spreadsheet?.Workbook != null && dialog.ShowDialog(this) == DialogResult.OK) Spreadsheet.Workbook.SaveAs(dialog.FileName);
        }
    }

    public class RibbonSystemText
    {
        public string QuickAccessDialogDropDownName { get; set; }
        public string RenameDisplayLabelText { get; set; }
    }
}
