using System.Collections.ObjectModel;
using SYDENOR.SmartSPC.Common.BaseNotify;

namespace SYDENOR.SmartSPC.Models
{
    /// <summary>
    /// Points of one line chart (X-bar or R/s).
    /// </summary>
    public class DevLineChartModel : BindableAndDisposable
    {
        #region Properties
        private ObservableCollection<ILineModel> _Items = new ObservableCollection<ILineModel>();
        /// <summary>
        /// Gets or sets the points
        /// </summary>
        public ObservableCollection<ILineModel> Items
        {
            get => _Items;
            set => SetValue(ref _Items, value);
        }
        #endregion

        /// <summary>
        /// Removes all points.
        /// </summary>
        public void DataClear()
        {
            Items.Clear();
        }
    }

    /// <summary>
    /// One chart point: step is the point number, Cols the lot of the subgroup, Calc its value and
    /// IsColor the out-of-control flag.
    /// </summary>
    public class LineModel : BindableAndDisposable, ILineModel
    {
        #region Properties
        private string _LabelI_ID = "";
        /// <summary>
        /// Gets or sets the point label
        /// </summary>
        public string LabelI_ID
        {
            get => _LabelI_ID;
            set => SetValue(ref _LabelI_ID, value);
        }

        private decimal _Calc;
        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public decimal Calc
        {
            get => _Calc;
            set => SetValue(ref _Calc, value);
        }

        private string _Cols = "";
        /// <summary>
        /// Gets or sets the lot
        /// </summary>
        public string Cols
        {
            get => _Cols;
            set => SetValue(ref _Cols, value);
        }

        private int _step;
        /// <summary>
        /// Gets or sets the point number
        /// </summary>
        public int step
        {
            get => _step;
            set => SetValue(ref _step, value);
        }

        private bool _IsColor;
        /// <summary>
        /// Gets or sets whether the point is out of control
        /// </summary>
        public bool IsColor
        {
            get => _IsColor;
            set => SetValue(ref _IsColor, value);
        }
        #endregion
    }
}
