/*
 * Subclasses DevExpress's GridControl without adding behaviour; its constructor only calls the
 * base constructor.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DocumentViewer.Native;
using DevExpress.Xpf.Grid;
using System.Windows;

namespace SYDENOR.SmartSPC.Controls
{
    public class CustomGridControl : GridControl
    {
        public CustomGridControl() : base()
        {

        }
    }
}
