/*
 * Expects the AutomaticScaleBreak constructor to throw an ArgumentException whose ParamName names
 * the one edge that is NaN or infinite, while the other edge stays finite.
 */
using System;
using DevExpress.Xpf.Charts;
using Xunit;

namespace SYDENOR.SmartSPC.Tests
{
    public class ChartTests
    {
        [Theory]
        [InlineData(double.NaN, 1, "edge1")]
        [InlineData(1, double.NegativeInfinity, "edge2")]
        public void AutomaticScaleBreak_RefusesEdgeThatIsNotFinite(double edge1, double edge2, string paramName)
        {
            var ex = Assert.Throws<ArgumentException>(() => new AutomaticScaleBreak(edge1, edge2));

            Assert.Equal(paramName, ex.ParamName);
        }
    }
}
