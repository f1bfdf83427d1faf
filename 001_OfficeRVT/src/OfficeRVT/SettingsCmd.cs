/*
 * Holds the settings command. VerifyScales walks the imperial favourite scales and checks each
 * mapped entry's text-size map against itself and against the entry's Y scale. Entries without a
 * map and the "2 Points" entry are skipped.
 */
#region Namespaces

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Controls.Primitives;

#endregion

namespace OfficeRVT
    {
    /// <summary>
    /// Revit recognizes this class as a Command eligible class by the IExternalCommand base interface.
    /// </summary>
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]

    public partial class SettingsCmd : IExternalCommand
        {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
            {
            PeltaviaUtils.Init(commandData);
            using (SettingsDlg dlg = new SettingsDlg(false))
                {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return Autodesk.Revit.UI.Result.Cancelled;
                }
            VerifyScales();
            return Autodesk.Revit.UI.Result.Succeeded;
            }

        /// <summary>
        /// checks whether the value for a favorite scale matches calculated values
        /// </summary>
        public void VerifyScales()
            {
            double d;
            bool b_range = false;
            bool b_small = false;
            bool b_large = false;
            foreach (ScaleItem item in PeltaviaUtils.scalesImperial)
                {
                if (item.b_useMap == false)
                    continue;
                if (item.str_name == "2 Points")
                    continue;

                b_range = false;
                b_small = false;
                b_large = false;
                int n = 0;
                double minVal = 0;
                double maxVal = 0;
                double curr = 0;

                // Each pair gives a ratio of value to key; the minimum, maximum and running sum
                // collect them. For example, pairs 1→48 and 2→100 give ratios 48 and 50 and a mean
                // of 49.
                foreach (var pair in item.textSizeMap)
                    {
                    d = pair.Value / pair.Key;
                    // Zero marks the bound as not yet set, so the first ratio always fills it.
                    if (minVal == 0 || d < minVal)
                        minVal = d;
                    if (maxVal == 0 || d > maxVal)
                        maxVal = d;
                    curr += d;
                    ++n;
                    }
                // An entry with an empty map has no mean and is skipped.
                if (n == 0)
                    continue;
                curr = curr / n;

                string msg = "";
                // An entry is flagged when its largest ratio exceeds its smallest by more than
                // half (75 over 48 is 1.56). It is also flagged when its Y scale is below 0.666 or
                // above 1.5 times the mean ratio.
                if (maxVal / minVal > 1.5)
                    b_range = true;
                d = item.d_scaleY / curr;
                if (d < 0.666)
                    b_small = true;
                if (d > 1.5)
                    b_large = true;
                msg = "";
                if (b_range || b_small || b_large)
                    msg += "Please check \"" + item.str_name + "\" entry. ";
                if (b_range)
                    msg += "Its text sizes don't follow one scale. ";
                if (b_small || b_large)
                    msg += "Its scale is too " + (b_small ? "small" : "large") + " for its text sizes.";
                if (msg != "")
                    TaskDialog.Show("OfficeRVT scales", msg);
                }
            }
        }
    }
