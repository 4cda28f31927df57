/*
 * Defines a legend title that reuses TitleBase and only changes inherited defaults: horizontal
 * alignment becomes centered and content defaults to a localized string.
 */
using System.Windows;
using System.ComponentModel;
using DevExpress.Xpf.Utils;
using System.Windows.Controls;
using DevExpress.Xpf.Charts.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Charts.Localization;
namespace DevExpress.Xpf.Charts {
	public class LegendTitle : TitleBase {
		/// <summary>
		/// Forwards to the base property; the attributes hide it from designers and serialization.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DXBrowsable(false)]
		public VerticalAlignment VerticalAlignment {
			get { return base.VerticalAlignment; }
			set { base.VerticalAlignment = value; }
		}
		static LegendTitle() {
			FrameworkElement.HorizontalAlignmentProperty.OverrideMetadata(typeof(LegendTitle),
				new FrameworkPropertyMetadata(HorizontalAlignment.Center, FrameworkPropertyMetadataOptions.AffectsArrange));
			// Read once at type initialization, so this default content is fixed for the lifetime
			// of the type.
			string defaultContent = ChartLocalizer.GetString(ChartStringId.LegendTitleDefaultContent);
			ContentProperty.OverrideMetadata(typeof(LegendTitle), new FrameworkPropertyMetadata(defaultContent,
				new PropertyChangedCallback(TitleBase.ContentChanged)));
		}
		public LegendTitle() {
			// Makes theme style lookup target LegendTitle instead of the base type.
			this.DefaultStyleKey = typeof(LegendTitle);
		}
	}
}
