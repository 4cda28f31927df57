// Stand-in for DevExpress (not to be had from any registry). The program and the chart files in
// DevExpress.Xpf.Charts name these namespaces only in using directives; one empty type makes each
// exist.

namespace DevExpress.Xpf.Core
{
    internal static class CoreNamespace { }
}

namespace DevExpress.Xpf.Printing
{
    internal static class PrintingNamespace { }
}

namespace DevExpress.Xpf.DocumentViewer.Native
{
    internal static class DocumentViewerNamespace { }
}

namespace DevExpress.Xpf.Utils
{
    internal static class UtilsNamespace { }
}

namespace DevExpress.Xpf.Charts.Native
{
    internal static class ChartsNativeNamespace { }
}
