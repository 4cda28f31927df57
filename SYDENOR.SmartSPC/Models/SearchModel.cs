using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Search condition held by the main window; the screens search through the shared
    /// FilterModel, so it carries nothing yet.
    /// </summary>
    public class SearchModel : BindableAndDisposable
    {
    }
}
