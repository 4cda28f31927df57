namespace SYDENOR.SmartSPC.Common.BaseNotify
{
    /// <summary>
    /// Content shown in a popup window or a panel; the view is chosen by its DataTemplate.
    /// </summary>
    public abstract class ContentModel : BindableAndDisposable
    {
    }
}
