/*
 * Checks degree text conversion in GeoCoordinates, and number and angle conversion in Converts.
 */
using System;
using SoldeVex.Mathematics;
using Xunit;

namespace SoldeVex.Tests
{
  public class WinkelTests
  {
    [Fact]
    public void GradToGMSAndBack()
    {
      // The second argument is the number of decimals on the seconds; the fourth pads minutes and
      // seconds to two digits, as in 7°05'03".
      Assert.Equal("12°30'0\"", GeoCoordinates.GradToGMS(12.5, 0));
      Assert.Equal("12°30'15.0\"", GeoCoordinates.GradToGMS(12.5041666667, 1, false, true));
      Assert.Equal("7°05'03\"", GeoCoordinates.GradToGMS(7.0841666667, 0, false, true));
      // The third flag brings negative angles into 0..360, so −12.5 becomes 347°30' and −90
      // becomes 270.
      Assert.Equal("12°30'0\"", GeoCoordinates.GradToGMS(12.5, 0, true));
      Assert.Equal("347°30'0\"", GeoCoordinates.GradToGMS(-12.5, 0, true));
      Assert.Equal("12", GeoCoordinates.GradToDezimal(12, 0, true));
      Assert.Equal("270", GeoCoordinates.GradToDezimal(-90, 0, true));
      Assert.True(GeoCoordinates.GMSToGrad("12°30'15\"", out double grad));
      Assert.Equal(12.5041666667, grad, 9);
      Assert.True(GeoCoordinates.GMSToGrad("-12°30'", out grad));
      Assert.Equal(-12.5, grad, 12);
      // −0.5 has 0 whole degrees, so the sign must travel with the text for the round trip to give
      // −0.5 again.
      Assert.True(GeoCoordinates.GMSToGrad(GeoCoordinates.GradToGMS(-0.5, 0), out grad));
      Assert.Equal(-0.5, grad, 12);
      Assert.True(GeoCoordinates.GMSToGrad("-0°0'30\"", out grad));
      Assert.Equal(-1 / 120.0, grad, 12);
    }

    [Fact]
    public void GradToGMSKeepsTheSignOfNegativeValues()
    {
      // 12.9999999° is 59' 59.99964"; rounding the seconds to none carries up to 13°, and the sign
      // is kept.
      Assert.Equal("-13°0'0\"", GeoCoordinates.GradToGMS(-12.9999999, 0));
      Assert.Equal("13°0'0\"", GeoCoordinates.GradToGMS(12.9999999, 0));
      Assert.Equal("-0°30'0\"", GeoCoordinates.GradToGMS(-0.5, 0));
      Assert.Equal("-12°30'0\"", GeoCoordinates.GradToGMS(-12.5, 0));
    }

    [Fact]
    public void ConvertsTextAndAngles()
    {
      Assert.Equal(1.5, Converts.ToDouble("1.5"));
      // Unparsable text gives 0, and a null object gives the default passed in.
      Assert.Equal(0, Converts.ToDouble("abc"));
      Assert.Equal(7.25, Converts.ToDouble((object)null, 7.25));
      Assert.Equal(Math.PI, Converts.ToRadiant(180), 12);
      Assert.Equal(90, Converts.ToGrad(Math.PI / 2), 12);
    }
  }
}
