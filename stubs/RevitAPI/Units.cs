// Stand-in for the Revit API: units and the formatting of lengths, fractional inches included.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Imitates Revit units: a length in feet becomes millimetres, or a count of accuracy steps
    /// reduced to lowest terms, so 0.125 ft at 1/256 gives 384/256 inch, printed as 1 1/2".
    /// </summary>
    public enum UnitSystem { Metric, Imperial }

    public class ForgeTypeId
    {
        public ForgeTypeId(string typeId) { TypeId = typeId; }
        public string TypeId { get; }
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId FractionalInches { get; } = new ForgeTypeId("autodesk.unit.unit:fractionalInches");
        public static ForgeTypeId Millimeters { get; } = new ForgeTypeId("autodesk.unit.unit:millimeters");
    }

    public static class SpecTypeId
    {
        public static ForgeTypeId Length { get; } = new ForgeTypeId("autodesk.spec.aec:length");
    }

    public class Units
    {
        public Units(UnitSystem system) { System = system; }
        internal UnitSystem System { get; }
    }

    public class FormatOptions
    {
        public FormatOptions(ForgeTypeId unitTypeId) { UnitTypeId = unitTypeId; }
        public ForgeTypeId UnitTypeId { get; }
        public double Accuracy { get; set; } = 1.0 / 256;
    }

    public class FormatValueOptions
    {
        private FormatOptions m_opts;
        public void SetFormatOptions(FormatOptions options) { m_opts = options; }
        public FormatOptions GetFormatOptions() => m_opts;
    }

    public static class UnitFormatUtils
    {
        /// <summary>Formats a length in feet: as fractional inches (3/32", 1 1/2") or as millimetres.</summary>
        public static string Format(Units units, ForgeTypeId specTypeId, double value, bool forEditing, FormatValueOptions options)
        {
            FormatOptions fo = options?.GetFormatOptions() ?? new FormatOptions(units.System == UnitSystem.Imperial ? UnitTypeId.FractionalInches : UnitTypeId.Millimeters);
            if (fo.UnitTypeId.TypeId != UnitTypeId.FractionalInches.TypeId)
                return (value * 304.8).ToString("0.###", CultureInfo.CurrentCulture);
            long denom = (long)Math.Round(1 / fo.Accuracy);
            long n = (long)Math.Round(value * 12 * denom);
            long whole = n / denom, num = n % denom;
            string str = whole != 0 || num == 0 ? whole.ToString() : "";
            if (num != 0)
            {
                long d = denom;
                while (num % 2 == 0 && d % 2 == 0) { num /= 2; d /= 2; }
                str += (str.Length > 0 ? " " : "") + num + "/" + d;
            }
            return str + "\"";
        }
    }
}
