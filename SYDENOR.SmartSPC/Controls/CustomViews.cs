/*
 * Named subclasses of WPF borders, buttons, radio buttons, panels, grids and text blocks. Each
 * adds nothing but a constructor that calls the base one. A distinct type still matters in WPF,
 * because an implicit style keyed on Button or StackPanel does not apply to subclasses, so each of
 * these takes only styles aimed at its own type.
 */
using System.Windows.Controls;

namespace SYDENOR.SmartSPC.Controls
{
    public class MessageBorder : Border
    {
        public MessageBorder() : base()
        { }
    }

    /// <summary>
    /// These window buttons add no click handling here; minimizing, maximizing, closing or logging
    /// out happens only if something is attached to them.
    /// </summary>
    public class WindowMinButton : Button
    {
        public WindowMinButton() : base()
        { }
    }

    public class WindowMaxButton : Button
    {
        public WindowMaxButton() : base()
        { }
    }

    public class WindowCloseButton : Button
    {
        public WindowCloseButton() : base()
        { }
    }

    public class LogoutButton : Button
    {
        public LogoutButton() : base()
        { }
    }

    public class PopupBtnCommon : Button
    {
        public PopupBtnCommon() : base()
        { }
    }

    public class PeriodRdoButton : RadioButton
    {
        public PeriodRdoButton() : base()
        { }
    }

    public class HorizonPanel : StackPanel
    {
        public HorizonPanel() : base()
        { }
    }

    public class VerticalPanel : StackPanel
    {
        public VerticalPanel() : base()
        { }
    }

    public class RightPanel : StackPanel
    {
        public RightPanel() : base()
        { }
    }

    public class MessageBoxPanel : StackPanel
    {
        public MessageBoxPanel() : base()
        { }
    }

    public class PopupGrid : Grid
    {
        public PopupGrid() : base()
        { }
    }

    public class PopupTextBlock : TextBlock
    {
        public PopupTextBlock() : base()
        { }
    }

    public class PopupTextBlockHeader : TextBlock
    {
        public PopupTextBlockHeader() : base()
        { }
    }
}
