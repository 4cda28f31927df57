using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// One constant line of a control chart (USL, LSL, UCL, CL, LCL). The view draws a line with
    /// IsChangedLineStyle solid or dashed by the filter's check; the others always solid.
    /// </summary>
    public class ChartConstantLineModel : BindableAndDisposable
    {
        #region Properties
        private double _ConstantValue;
        /// <summary>
        /// Gets or sets the value the line is drawn at
        /// </summary>
        public double ConstantValue
        {
            get => _ConstantValue;
            set => SetValue(ref _ConstantValue, value);
        }

        private string _ConstantTitle = "";
        /// <summary>
        /// Gets or sets the line title
        /// </summary>
        public string ConstantTitle
        {
            get => _ConstantTitle;
            set => SetValue(ref _ConstantTitle, value);
        }

        private bool _IsChangedLineStyle;
        /// <summary>
        /// Gets or sets whether the line style follows the filter's check
        /// </summary>
        public bool IsChangedLineStyle
        {
            get => _IsChangedLineStyle;
            set => SetValue(ref _IsChangedLineStyle, value);
        }
        #endregion
    }
}
