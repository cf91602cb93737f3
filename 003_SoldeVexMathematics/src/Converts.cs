/*
 * Turns text or objects into doubles, giving 0 or a caller's default on failure, and converts
 * angles with Transformation.RHO: ToRadiant divides by it and ToGrad multiplies by it.
 */
using System;
using SoldeVex.Utilities;

namespace SoldeVex.Mathematics
{
    public class Converts
    {
        public static double ToDouble(string s)   
        {
			try	
			{
                // Replacing the dot with the culture's separator lets "3.5" parse as 3.5 even
                // where the separator is a comma.
                return (Str.IsValid(s) && s != "NaN") ? Convert.ToDouble(s.Replace(".", System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)) : 0;
			}
			catch
			{
				return 0;
			}
        }

        public static double ToDouble(object obj)
        {
            return Str.IsValid(obj) ? ToDouble(obj.ToString()) : 0;
        }

        public static double ToDouble(object obj, double defaultValue)
        {
			try
			{
                return Str.IsValid(obj) ? ToDouble(obj.ToString()) : defaultValue;
			}
			catch
			{
				return defaultValue;
			}
        }

        public static double ToRadiant(string s)
        {
            return ToRadiant(ToDouble(s));
        }

        public static double ToRadiant(double db)
        {
            return db / Transformation.RHO;
        }

        public static double ToGrad(double db)
        {
            return db * Transformation.RHO;
        }
    }
}
