/*
 * Enumerations shared across the application: combo item categories, column kinds, menu entries,
 * code levels and reporting periods.
 */
using System;

namespace SYDENOR.SmartSPC
{
    namespace Common
    {
        /// <summary>
        /// Explicit values keep each category's number fixed even if members are reordered.
        /// </summary>
        public enum ComboItem
        {
            ALL = 0,
            PRODUCT = 1,
            MANAGEMENT = 2,
            FACILITY = 3,
            CUSTOMER = 4,
            FACTORIES = 5,
            LINE = 6,
            PROCESS = 7,
            PARTNER = 8,
            MODEL = 9,
            ITEM = 10,
            SHAPES = 11,
            DEFAULTVALUE = 12,
            LOTUNIT = 13,
            PROBEUNIT = 14,

        }
        /// <summary>
        /// If a column's Type is a ColumnType, ColumnTemplateSelector uses the member name as a
        /// resource-key prefix: Check gives "CheckColumnTemplate". Renaming a member therefore
        /// needs a matching resource.
        /// </summary>
        public enum ColumnType
        {
            Default = 0,
            Combo = 1,
            Check = 2,
            Int32 = 3,
            Decimal = 4
        }

        /// <summary>
        /// Values are implicit and count up from zero in declaration order, so inserting a member
        /// shifts every later value.
        /// </summary>
        public enum MenuType
        {
            Data,
            Item,
            Code,

            SPC,
            SPC_RawDataInput,
            SPC_Summary,
            SPC_XBarR,
            SPC_XBarS,

            KPI,
            KPI_RawDataInput,
            KPI_Summary,
            KPI_Income,
            KPI_Process,
            KPI_Outcome,
            KPI_CapabilityIndex,
            KPI_KPI,

            Heterology
        }

        public enum CodeType
        {
            High = 0,
            Middle = 1,
            Low = 2
        }

        /// <summary>
        /// All is 5 and follows the periods, which run from shortest to longest.
        /// </summary>
        public enum PeriodType
        {
            Daily = 0,
            Weeks = 1,
            HalfMonth = 2,
            Monthly = 3,
            ThreeMonth = 4,
            All=5
        }
    }
}
