/*
 * Checks Matrizen against inverses and solutions worked out exactly. Full symmetric matrices are
 * inverted in place, and the products that build normal equations are checked. A packed lower
 * triangle is inverted. The banded Cholesky routine solves for the unknowns and leaves the inverse
 * band in the matrix.
 */
using System.Linq;
using SoldeVex.Mathematics;
using Xunit;

namespace SoldeVex.Tests
{
  // Inverses worked out exactly in fractions. Banded storage is 1-based, row by row from the
  // diagonal to the band edge.
  public class MatrizenTests
  {
    /// <summary>
    /// Drops leading entries, such as index 0 of the 1-based arrays, and rounds to nine places so
    /// results compare with exact fractions.
    /// </summary>
    private static double[] Round(double[] values, int from)
    {
      return values.Skip(from).Select(v => System.Math.Round(v, 9)).ToArray();
    }

    [Fact]
    public void CholeskyInverseInvertsInPlace()
    {
      // Determinant 11, so the inverse [3, −1; −1, 4] / 11 is written back into q.
      double[,] q = { { 4, 1 }, { 1, 3 } };
      Assert.True(Matrizen.CholeskyInverse(q, 2));
      Assert.Equal(Round(new[] { 3 / 11.0, -1 / 11.0, -1 / 11.0, 4 / 11.0 }, 0), Round(q.Cast<double>().ToArray(), 0));
      // [1, 2; 2, 1] has determinant −3, is not positive definite, and the inversion reports
      // failure.
      Assert.False(Matrizen.CholeskyInverse(new double[,] { { 1, 2 }, { 2, 1 } }, 2));
      Assert.True(Matrizen.IsEinheitsmatrix(new double[,] { { 1, 1e-9 }, { 0, 1 } }, 2));
      Assert.False(Matrizen.IsEinheitsmatrix(new double[,] { { 1, 0.1 }, { 0, 1 } }, 2));
    }

    [Fact]
    public void MultiplyGivesTheProduct()
    {
      double[,] c = Matrizen.Multiply(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } }, new double[,] { { 7, 8 }, { 9, 10 }, { 11, 12 } }, 2, 3, 2);
      Assert.Equal(new double[,] { { 58, 64 }, { 139, 154 } }, c);
      Assert.Equal(new double[,] { { 19, 22 }, { 43, 50 } }, Matrizen.Multiply(new double[,] { { 1, 2 }, { 3, 4 } }, new double[,] { { 5, 6 }, { 7, 8 } }, 2));
      // Aᵀ·Y and Aᵀ·P·Y
      Assert.Equal(new double[] { 9, 12 }, Matrizen.Multiply(new double[,] { { 1, 2 }, { 4, 5 } }, new double[] { 1, 2 }, 2, 2));
      Assert.Equal(new double[] { 17, 22 }, Matrizen.Multiply(new double[,] { { 1, 2 }, { 4, 5 } }, new double[] { 1, 2 }, new double[] { 1, 2 }, 2, 2));
    }

    [Fact]
    public void UdmInverseInvertsThePackedLowerTriangle()
    {
      // Triangle rows in sequence: 9 | 3, 26 | −6, −7, 9 | 12, −11, 7, 65, the same matrix as q
      // below.
      double[] a = { 9, 3, 26, -6, -7, 9, 12, -11, 7, 65 };
      Assert.True(Matrizen.UdmInverse(a, 4, 4));
      Assert.Equal(Round(new[] { 179 / 60.0, 1 / 60.0, 1 / 20.0, 53 / 20.0, 1 / 20.0, 5 / 2.0, -5 / 6.0, 0, -3 / 4.0, 1 / 4.0 }, 0), Round(a, 0));
      // An all-zero triangle is singular and rejected.
      Assert.False(Matrizen.UdmInverse(new double[3], 2, 2));
      Matrizen.Test("UdmInverse");
      Matrizen.Test("Cholesky");
    }

    [Fact]
    public void BandedCholeskySolvesAndBuildsQxx()
    {
      // Tridiagonal 5×5, diagonal 6..10, off-diagonal 1.5; right side for x = 1..5.
      double[] mat = { 0, 6, 1.5, 7, 1.5, 8, 1.5, 9, 1.5, 10 };
      // Right side row by row: 6·1 + 1.5·2 = 9, 1.5 + 14 + 4.5 = 20, on to 6 + 50 = 56; afterwards
      // abv holds the solution 1..5 and mat the band of the inverse.
      double[] abv = { 0, 9, 20, 33, 48, 56 };
      Assert.True(Matrizen.CholeskyInverse(mat, abv, new double[3], 2, 5, 3));
      Assert.Equal(new double[] { 1, 2, 3, 4, 5 }, Round(abv, 1));
      Assert.Equal(new[] { 0.176533368, -0.039466806, 0.157867224, -0.03058024, 0.135062729, -0.023087646, 0.11790672, -0.017686008, 0.102652901 }, Round(mat, 1));
      // Band as wide as the order: Qxx is the full inverse.
      double[,] q = { { 9, 3, -6, 12 }, { 3, 26, -7, -11 }, { -6, -7, 9, 7 }, { 12, -11, 7, 65 } };
      double[] band = { 0, 9, 3, -6, 12, 26, -7, -11, 9, 7, 65 };
      Assert.True(Matrizen.CholeskyInverse(band, new double[5], new double[5], 4, 4, 3));
      Assert.True(Matrizen.CholeskyInverse(q, 4));
      Assert.Equal(Round(new[] { q[0, 0], q[0, 1], q[0, 2], q[0, 3], q[1, 1], q[1, 2], q[1, 3], q[2, 2], q[2, 3], q[3, 3] }, 0), Round(band, 1));
      // The 2×2 band [1, 2; 2, 1] is not positive definite; the next call fails with the last
      // argument changed to 7.
      Assert.False(Matrizen.CholeskyInverse(new double[] { 0, 1, 2, 1 }, new double[3], new double[3], 2, 2, 3));
      Assert.False(Matrizen.CholeskyInverse(mat, abv, new double[3], 2, 5, 7));
    }

    [Fact]
    public void BandedCholeskyQxxWithBandWidth3()
    {
      double[] mat = { 0, 6, 1.5, 0.5, 7, 1.5, 0.5, 8, 1.5, 0.5, 9, 1.5, 10 };
      // Width-3 band, row 2: 1.5·1 + 7·2 + 1.5·3 + 0.5·4 = 22.
      double[] abv = { 0, 10.5, 22, 36, 49, 57.5 };
      Assert.True(Matrizen.CholeskyInverse(mat, abv, new double[4], 3, 5, 3));
      Assert.Equal(new double[] { 1, 2, 3, 4, 5 }, Round(abv, 1));
      Assert.Equal(new[] { 0.176299328, -0.036995605, -0.004605122, 0.156760179, -0.026333275, -0.00465586, 0.134261284, -0.020302643, -0.003667668, 0.117522416, -0.01661323, 0.102675368 }, Round(mat, 1));
    }
  }
}
