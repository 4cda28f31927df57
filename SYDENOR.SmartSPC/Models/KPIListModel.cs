using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Entry of the KPI screen's item list; the screen keeps the list but holds no fields in it yet.
    /// </summary>
    public class KPIListModel : BindableAndDisposable
    {
    }
}
