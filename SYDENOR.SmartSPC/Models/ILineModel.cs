/*
 * Properties a line model exposes, each readable and settable: LabelI_ID, Calc, Cols, step and
 * IsColor.
 */
using System.Runtime.CompilerServices;

namespace SYDENOR.SmartSPC.Models
{
    public interface ILineModel
    {
        string LabelI_ID { get; set; }
        decimal Calc { get; set; }
        string Cols { get; set; }
       
        int step { get; set; }
        bool IsColor { get; set; }
    }
}
