/*
 * Holds a scale break as two validated edges and reports it to IScaleDiapason callers as always
 * visible.
 */
namespace DevExpress.Xpf.Charts {
	#region using
	using System;
	using DevExpress.Charts.Native;
	using DevExpress.Xpf.Charts.Localization;
	#endregion using
	
	public class AutomaticScaleBreak : IScaleDiapason{
		readonly double edge1, edge2;
		public double Edge1 { get { return edge1; } }
		public double Edge2 { get { return edge2; } }		
		public AutomaticScaleBreak(double edge1, double edge2) {
			// Each edge is checked separately so the exception names the bad parameter; their
			// order is not checked, so edge1 may exceed edge2.
			if (!GeometricUtils.IsValidDouble(edge1)) {
				throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectDoubleValue), "edge1");
			}
			if (!GeometricUtils.IsValidDouble(edge2)) {
				throw new ArgumentException(ChartLocalizer.GetString(ChartStringId.MsgIncorrectDoubleValue), "edge2");
			}			
			this.edge1 = edge1;
			this.edge2 = edge2;
		}

		/// <summary>
		/// Explicit implementation: reachable only through IScaleDiapason.
		/// </summary>
		bool IScaleDiapason.Visible {
			get { return true; }
		}
	}
}
