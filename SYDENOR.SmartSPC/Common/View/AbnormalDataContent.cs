/*
 * Holds what the abnormality detail panel shows: twelve filter codes and one report row, all
 * written together through SetData. Every setter goes through SetValue, so bindings refresh only
 * for values that actually changed. IsShow and the two commands are the only members the owner
 * writes directly; the codes and the row can change only through SetData.
 */
using SYDENOR.SmartSPC.Common.BaseNotify;
using SYDENOR.SmartSPC.Models;
using System.Windows;
using System.Windows.Input;

namespace SYDENOR.SmartSPC.Common.View
{
    /// <summary>
    /// Detail panel of the abnormality report: the filter codes chosen when a row was opened and
    /// that row's report. The owning view model supplies the cancel and print commands.
    /// </summary>
    public class AbnormalDataContent : ContentModel
    {
        #region Fields

        /// <summary>
        /// Backing fields for the bound values; each stays null until the first SetData call.
        /// </summary>
        private string _Product;
        private string _Management;
        private string _Facility;
        private string _Customer;
        private string _Factories;
        private string _Line;
        private string _Process;
        private string _Model;
        private string _Item;
        private string _Shapes;
        private string _DefaultValue;
        private string _LotUnit;
        private AbnormalityModel _Data;
        /// <summary>
        /// Starts Collapsed, so the panel stays hidden until the owner sets IsShow.
        /// </summary>
        private Visibility _IsShow = Visibility.Collapsed;

        #endregion

        #region Property binding

        /// <summary>
        /// Private setters, so only SetData changes these values and the codes always match the row
        /// shown with them.
        /// </summary>
        public string Product { get { return _Product; } private set { SetValue(ref _Product, value); } }
        public string Management { get { return _Management; } private set { SetValue(ref _Management, value); } }
        public string Facility { get { return _Facility; } private set { SetValue(ref _Facility, value); } }
        public string Customer { get { return _Customer; } private set { SetValue(ref _Customer, value); } }
        public string Factories { get { return _Factories; } private set { SetValue(ref _Factories, value); } }
        public string Line { get { return _Line; } private set { SetValue(ref _Line, value); } }
        public string Process { get { return _Process; } private set { SetValue(ref _Process, value); } }
        public string Model { get { return _Model; } private set { SetValue(ref _Model, value); } }
        public string Item { get { return _Item; } private set { SetValue(ref _Item, value); } }
        public string Shapes { get { return _Shapes; } private set { SetValue(ref _Shapes, value); } }
        public string DefaultValue { get { return _DefaultValue; } private set { SetValue(ref _DefaultValue, value); } }
        public string LotUnit { get { return _LotUnit; } private set { SetValue(ref _LotUnit, value); } }

        /// <summary>
        /// The report row shown in the panel.
        /// </summary>
        public AbnormalityModel Data { get { return _Data; } private set { SetValue(ref _Data, value); } }

        /// <summary>
        /// Public setter, so the owning view model can show or hide the panel without touching its
        /// data.
        /// </summary>
        public Visibility IsShow
        {
            get { return _IsShow; }
            set { SetValue(ref _IsShow, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Both start null; a button bound to either one does nothing until the owner assigns a
        /// command.
        /// </summary>
        public ICommand CommandCancel { get; set; }
        public ICommand CommandPrint { get; set; }

        #endregion

        /// <summary>
        /// The codes come in the order of the filter: product, management, facility, customer,
        /// factory, line, process, model, item, shape, default value, lot unit.
        /// </summary>
        public void SetData(string product, string management, string facility, string customer,
                            string factories, string line, string process, string model,
                            string item, string shapes, string defaultValue, string lotUnit,
                            AbnormalityModel data)
        {
            // Each assignment notifies only when its value differs: opening another row with the
            // same product code raises no Product event, while a different row object still
            // replaces Data and refreshes it.
            Product      = product;
            Management   = management;
            Facility     = facility;
            Customer     = customer;
            Factories    = factories;
            Line         = line;
            Process      = process;
            Model        = model;
            Item         = item;
            Shapes       = shapes;
            DefaultValue = defaultValue;
            LotUnit      = lotUnit;
            Data         = data;
        }
    }
}
