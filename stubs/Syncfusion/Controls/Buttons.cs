// Stands in for Syncfusion's button controls: SfButton (Syncfusion.WinForms.Controls) and SplitButton,
// ToggleButton and CheckBoxAdv (Syncfusion.Windows.Forms.Tools), built on the plain Windows Forms buttons.
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.WinForms.Controls.Styles;

namespace Syncfusion.WinForms.Controls.Styles
{
    public class ButtonVisualStyle
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color DisabledBackColor { get; set; }
        public Color DisabledForeColor { get; set; }
        public Color FocusedBackColor { get; set; }
        public Color FocusedForeColor { get; set; }
        public Color HoverBackColor { get; set; }
        public Color HoverForeColor { get; set; }
        public Color PressedBackColor { get; set; }
        public Color PressedForeColor { get; set; }
    }
}

namespace Syncfusion.WinForms.Controls
{
    /// <summary>A button that takes its colours from Style for the normal, hover, pressed, focused and disabled states.</summary>
    public class SfButton : Button
    {
        private bool hover, pressed;
        public ButtonVisualStyle Style { get; } = new ButtonVisualStyle();
        /// <summary>
        /// ImageSize is only stored here: the plain Button draws Image at its own size, while
        /// SfButton scales the image to ImageSize.
        /// </summary>
        public Size ImageSize { get; set; }

        private void UpdateColors()
        {
            var s = Style;
            Pick(!Enabled ? s.DisabledBackColor : pressed ? s.PressedBackColor : hover ? s.HoverBackColor : Focused ? s.FocusedBackColor : s.BackColor, s.BackColor, c => BackColor = c);
            Pick(!Enabled ? s.DisabledForeColor : pressed ? s.PressedForeColor : hover ? s.HoverForeColor : Focused ? s.FocusedForeColor : s.ForeColor, s.ForeColor, c => ForeColor = c);
        }

        private static void Pick(Color state, Color normal, Action<Color> apply)
        {
            var color = state.IsEmpty ? normal : state;
            if (!color.IsEmpty) apply(color);
        }

        protected override void OnCreateControl() { base.OnCreateControl(); UpdateColors(); }
        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); UpdateColors(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); UpdateColors(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); UpdateColors(); }
        protected override void OnMouseEnter(EventArgs e) { hover = true; base.OnMouseEnter(e); UpdateColors(); }
        protected override void OnMouseLeave(EventArgs e) { hover = false; base.OnMouseLeave(e); UpdateColors(); }
        protected override void OnMouseDown(MouseEventArgs e) { pressed = true; base.OnMouseDown(e); UpdateColors(); }
        protected override void OnMouseUp(MouseEventArgs e) { pressed = false; base.OnMouseUp(e); UpdateColors(); }
    }
}

namespace Syncfusion.Windows.Forms.Tools
{
    public enum Position { Left, Top, Right, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, LeftTop, LeftBottom, RightTop, RightBottom }
    public enum ToggleButtonState { Active, Inactive }
    public delegate void ToggleStateChangedEventHandler(object sender, ToggleStateChangedEventArgs e);

    public class ToggleStateChangedEventArgs : EventArgs
    {
        public ToggleStateChangedEventArgs(ToggleButtonState toggleState) { ToggleState = toggleState; }
        public ToggleButtonState ToggleState { get; }
    }

    /// <summary>A drop-down menu entry of a SplitButton.</summary>
    public class toolstripitem : ToolStripMenuItem
    {
    }

    public class SplitButtonRenderer
    {
        public SplitButton SplitButton { get; set; }
    }

    /// <summary>A button with a drop-down list of items; choosing one raises DropDowItemClicked.</summary>
    public class SplitButton : Button
    {
        private const int ArrowWidth = 16;
        private readonly ContextMenuStrip menu = new ContextMenuStrip();

        public SplitButton()
        {
            menu.ItemClicked += (s, e) => DropDowItemClicked?.Invoke(this, e);
        }

        public event ToolStripItemClickedEventHandler DropDowItemClicked;
        public ToolStripItemCollection DropDownItems => menu.Items;
        public Position DropDownPosition { get; set; } = Position.Bottom;
        public bool ShowDropDownOnButtonClick { get; set; }
        public SplitButtonRenderer Renderer { get; set; }
        /// <summary>
        /// Renderer, BeforeTouchSize and UseVisualStyle are only stored and change nothing here,
        /// whereas Syncfusion's SplitButton draws through its renderer and visual style.
        /// </summary>
        public Size BeforeTouchSize { get; set; }
        public bool UseVisualStyle { get; set; }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && e.X >= Width - ArrowWidth && !ShowDropDownOnButtonClick) ShowDropDown();
        }

        protected override void OnClick(EventArgs e)
        {
            if (ShowDropDownOnButtonClick) ShowDropDown();
            else if (PointToClient(Cursor.Position).X < Width - ArrowWidth) base.OnClick(e);
        }

        private void ShowDropDown()
        {
            var size = menu.GetPreferredSize(Size.Empty);
            switch (DropDownPosition)
            {
                case Position.Top: case Position.TopLeft: case Position.TopRight: menu.Show(this, new Point(0, -size.Height)); break;
                case Position.Left: case Position.LeftTop: case Position.LeftBottom: menu.Show(this, new Point(-size.Width, 0)); break;
                case Position.Right: case Position.RightTop: case Position.RightBottom: menu.Show(this, new Point(Width, 0)); break;
                default: menu.Show(this, new Point(0, Height)); break;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int x = Width - ArrowWidth / 2 - 4, y = Height / 2 - 2;
            using (var brush = new SolidBrush(ForeColor))
                pevent.Graphics.FillPolygon(brush, new[] { new Point(x, y), new Point(x + 8, y), new Point(x + 4, y + 4) });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) menu.Dispose();
            base.Dispose(disposing);
        }
    }

    public class ToggleStateCollection
    {
        public string Text { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Color HoverColor { get; set; }
    }

    public class ActiveStateCollection : ToggleStateCollection
    {
        public ActiveStateCollection() { Text = "On"; }
    }

    public class InactiveStateCollection : ToggleStateCollection
    {
        public InactiveStateCollection() { Text = "Off"; }
    }

    public class SliderCollection
    {
        public Color InactiveBackColor { get; set; }
        public Color InactiveHoverColor { get; set; }
    }

    public class ToggleButtonThemeStyle
    {
        public int BorderThickness { get; set; }
    }

    /// <summary>A push-style check box that switches between an active and an inactive state, each with its own caption.</summary>
    public class ToggleButton : CheckBox, System.ComponentModel.ISupportInitialize
    {
        private ActiveStateCollection activeState = new ActiveStateCollection();
        private InactiveStateCollection inactiveState = new InactiveStateCollection();

        public ToggleButton()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            UpdateState();
        }

        public event ToggleStateChangedEventHandler ToggleStateChanged;
        public ActiveStateCollection ActiveState { get => activeState; set { activeState = value; UpdateState(); } }
        public InactiveStateCollection InactiveState { get => inactiveState; set { inactiveState = value; UpdateState(); } }
        public SliderCollection Slider { get; set; } = new SliderCollection();
        public string ThemeName { get; set; }
        public ToggleButtonThemeStyle ThemeStyle { get; } = new ToggleButtonThemeStyle();

        public ToggleButtonState ToggleState
        {
            get => Checked ? ToggleButtonState.Active : ToggleButtonState.Inactive;
            set => Checked = value == ToggleButtonState.Active;
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Shows the caption and colours of the current state.</summary>
        private void UpdateState()
        {
            ToggleStateCollection state = Checked ? (ToggleStateCollection)activeState : inactiveState;
            if (state == null) return;
            Text = state.Text;
            if (!state.BackColor.IsEmpty) BackColor = state.BackColor;
            if (!state.ForeColor.IsEmpty) ForeColor = state.ForeColor;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            UpdateState();
            ToggleStateChanged?.Invoke(this, new ToggleStateChangedEventArgs(ToggleState));
        }
    }

    public class CheckBoxAdv : CheckBox, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// BeforeTouchSize is only stored, and the box is drawn by the plain CheckBox, unlike
        /// CheckBoxAdv, which draws its own themed check mark.
        /// </summary>
        public Size BeforeTouchSize { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
