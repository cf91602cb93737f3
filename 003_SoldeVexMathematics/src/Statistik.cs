/*
 * Runs a Dean–Dixon outlier test on the smallest or largest value of a sample. The static
 * constructor parses the text table once into the list of significance labels and, for each row,
 * the sample size with its critical values. Each instance sorts its values and picks the table row
 * for its size. Test then compares a gap-to-range quotient with the critical value for the chosen
 * label.
 */
using System;
using System.Collections.Generic;
using SoldeVex.Utilities;

namespace SoldeVex.Mathematics
{
    public class Statistik
    {
    }

    /// <summary>
    /// Mit dem Dean-Dixon-Ausreißertest können einzelne Ausreißer am Anfang oder Ende einer Messreihe erkannt werden. 
    /// </summary>
    public class DeanDixon
    {
        /// <summary>
        /// The header row lists the significance labels; each further row gives a sample size
        /// followed by one critical value per label, separated by spaces.
        /// </summary>
        private static readonly string[] s_strings =
        {
            " N   0.1%  0.2%  0.5%   1%    2%    5%    10%   20%",
            "  3 0.999 0.998 0.994 0.988 0.976 0.941 0.886 0.782",
            "  4 0.964 0.949 0.921 0.889 0.847 0.766 0.679 0.561",
            "  5 0.895 0.869 0.824 0.782 0.729 0.643 0.559 0.452",
            "  6 0.822 0.792 0.744 0.698 0.646 0.563 0.484 0.387",
            "  7 0.763 0.731 0.681 0.636 0.587 0.507 0.433 0.344",
            "  8 0.799 0.769 0.724 0.682 0.633 0.554 0.480 0.386",
            "  9 0.750 0.720 0.675 0.634 0.586 0.512 0.441 0.352",
            " 10 0.713 0.683 0.637 0.597 0.551 0.477 0.409 0.325",
            " 11 0.770 0.746 0.708 0.674 0.636 0.575 0.518 0.445",
            " 12 0.739 0.714 0.676 0.643 0.605 0.546 0.489 0.420",
            " 13 0.713 0.687 0.649 0.617 0.580 0.522 0.467 0.399",
            " 14 0.732 0.708 0.672 0.640 0.603 0.546 0.491 0.422",
            " 15 0.708 0.685 0.648 0.617 0.582 0.524 0.470 0.403",
            " 16 0.691 0.667 0.630 0.598 0.562 0.505 0.453 0.386",
            " 17 0.671 0.647 0.611 0.580 0.545 0.489 0.437 0.373",
            " 18 0.652 0.628 0.594 0.564 0.529 0.475 0.424 0.361",
            " 19 0.640 0.617 0.581 0.551 0.517 0.462 0.412 0.349",
            " 20 0.627 0.604 0.568 0.538 0.503 0.450 0.401 0.339",
            " 25 0.574 0.550 0.517 0.489 0.457 0.406 0.359 0.302",
            " 30 0.539 0.517 0.484 0.456 0.425 0.376 0.332 0.278",
            " 35 0.511 0.490 0.459 0.431 0.400 0.354 0.311 0.260",
            " 40 0.490 0.469 0.438 0.412 0.382 0.337 0.295 0.246",
            " 45 0.475 0.454 0.423 0.397 0.368 0.323 0.283 0.234",
            " 50 0.460 0.439 0.410 0.384 0.355 0.312 0.272 0.226",
            " 60 0.437 0.417 0.388 0.363 0.336 0.294 0.256 0.211",
            " 70 0.422 0.403 0.374 0.349 0.321 0.280 0.244 0.201",
            " 80 0.408 0.389 0.360 0.337 0.310 0.270 0.234 0.192",
            " 90 0.397 0.377 0.350 0.326 0.300 0.261 0.226 0.185",
            "100 0.387 0.368 0.341 0.317 0.292 0.253 0.219 0.179"
        };

        /// <summary>
        /// Labels such as "5%", which Test matches as exact text.
        /// </summary>
        private static readonly string[] s_prozente;
        private static readonly Pair<int, double[]>[] s_listOfPairs;

        private List<double> m_values;
        /// <summary>
        /// Index into s_listOfPairs of the row used for this sample size.
        /// </summary>
        private int m_posAnzahl = -1;

        static DeanDixon()
        {
            // RemoveEmptyEntries allows the columns to be aligned with any number of spaces.
            string[] split = s_strings[0].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            s_prozente = new string[split.Length - 1];
            for (int i = 1; i < split.Length; ++i)
                s_prozente[i - 1] = split[i];

            s_listOfPairs = new Pair<int, double[]>[s_strings.Length - 1];

            for( int i = 1; i < s_strings.Length; ++i )
            {
                split = s_strings[i].Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                int anz = Convert.ToInt32(split[0]);
                List<double> list = new List<double>();
                for( int k = 1; k < split.Length; ++k )
                    list.Add(Str.ToDouble(split[k]));
                    
                s_listOfPairs[i-1] = new Pair<int, double[]>(anz, list.ToArray());
            }
        }

        public DeanDixon(params double[] values)
        {
            if (values == null || values.Length < 3 )
                throw new Exception("Dean-Dixon Ausreißertest: Die Liste ist null oder enthält weniger als 3 Werte.");

            // The values are copied and sorted ascending, so the caller's array stays unchanged.
            m_values = new List<double>(values);
            m_values.Sort();

            int anz = m_values.Count;

            // Sizes above the last tabulated one use the last row, and a size between two
            // tabulated ones uses the smaller, so 22 values take row 20. Because fewer than 3
            // values are rejected and the table starts at 3, i − 1 is never negative.
            m_posAnzahl = s_listOfPairs.Length - 1;

            for( int i = 0; i < s_listOfPairs.Length; ++i )
            {
                if( s_listOfPairs[i].First == anz )
                {
                    m_posAnzahl = i;
                    break;
                }
                else if( anz < s_listOfPairs[i].First )
                {
                    m_posAnzahl = i-1;
                    break;
                }
            }
        }

        public double? TestMin(string alphaInProzent)
        {
            return Test(alphaInProzent, false);
        }


        public double? TestMax(string alphaInProzent)
        {
            return Test(alphaInProzent, true);
        }

        private double? Test(string alphaInProzent, bool fTestMax)
        {
            int posProz = -1;

            for (int i = 0; i < s_prozente.Length; ++i)
                if (alphaInProzent == s_prozente[i])
                {
                    posProz = i;
                    break;
                }

            // The label must match the table text exactly, for example "5%", not "5" or "0.05".
            if( posProz == -1 )
                throw new Exception("Dean-Dixon: Der Wert " + alphaInProzent + " konnte nicht zugeordnet werden." + Environment.NewLine + "Erlaubt sind folgende Angaben: 0.1%, 0.2%, 0.5%, 1%, 2%, 5%, 10% und 20%");

            double min = s_listOfPairs[m_posAnzahl].Second[posProz];

            int anz = m_values.Count;
            int last = anz - 1;
            // m_values stays in whatever order the previous call left, so the order is checked and
            // reversed as needed to put the tested extreme at index 0: descending for TestMax,
            // ascending for TestMin.
            bool fSortMinMax = (m_values[0] < m_values[last]);
            if( fSortMinMax && fTestMax )
                m_values.Reverse();
            else if( !fSortMinMax && !fTestMax )
                m_values.Reverse();

            double val = m_values[0];
            double quotient = 1;
            // With x1 as the tested value, the quotient divides the gap next to it by a range that
            // skips more values at the far end as n grows: n 3–7 uses x2 and xn, 8–10 uses x2 and
            // xn−1, 11–13 uses x3 and xn−1, and from 14 it uses x3 and xn−2.
            if (anz < 8)
            {
                double val1 = m_values[1];
                double val2 = m_values[last];
                quotient = (val - val1) / (val - val2);
            }
            else if (anz < 11)
            {
                double val1 = m_values[1];
                double val2 = m_values[last-1];
                quotient = (val - val1) / (val - val2);
            }
            else if (anz < 14)
            {
                double val1 = m_values[2];
                double val2 = m_values[last-1];
                quotient = (val - val1) / (val - val2);
            }
            else
            {
                double val1 = m_values[2];
                double val2 = m_values[last-2];
                quotient = (val - val1) / (val - val2);
            }

            // Example: 1, 2, 3, 4, 10 with TestMax("5%") gives (10 − 4)/(10 − 1) ≈ 0.667 > 0.643,
            // so 10 is returned; with "1%" (0.782) the result is null. All-equal values give 0/0 =
            // NaN, which never exceeds the limit, so the result is null.
            return quotient > min ? (double?)m_values[0] : null;
        }

        /// <summary>
        /// Returns the array Test matches against, not a copy.
        /// </summary>
        public static string[] ListeAlphaInProzent
        {
            get { return s_prozente; }
        }
    }
}
