using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Common.View
{
    /// <summary>
    /// Content for a new abnormality report; the report view model creates and exposes it.
    /// </summary>
    public class AbnormalityDataNewContent : ContentModel
    {
    }
}
