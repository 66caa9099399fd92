/*
 * Settings shared by the whole program: the linear unit in which heights are shown. It is read
 * from Properties.Settings at start and saved there on exit.
 */
using System.ComponentModel;

namespace Geoids
{
    public static class GeneralSettings
    {
        private static LinearUnit unit = LinearUnit.Meters;

        /// <summary>
        /// Raised when the unit changes; the sender is null.
        /// </summary>
        public static event PropertyChangedEventHandler PropertyChanged;

        public static LinearUnit Unit
        {
            get { return unit; }
            set
            {
                unit = value;
                if (PropertyChanged != null)
                    PropertyChanged(null, new PropertyChangedEventArgs("Unit"));
            }
        }

        /// <summary>
        /// Longueur de l'unité en mètres: pied 0.3048 m, pied d'arpentage américain 1200/3937 m.
        /// </summary>
        public static double MetersPerUnits
        {
            get
            {
                switch (unit)
                {
                    case LinearUnit.Feet: return 0.3048;
                    case LinearUnit.SurveyFeet: return 1200.0 / 3937.0;
                    default: return 1.0;
                }
            }
        }

        public static string UnitLabel
        {
            get
            {
                switch (unit)
                {
                    case LinearUnit.Feet: return "ft";
                    case LinearUnit.SurveyFeet: return "ftUS";
                    default: return "m";
                }
            }
        }

        public static void LoadDefaults()
        {
            unit = Properties.Settings.Default.LinearUnit;
        }

        public static void SaveDefaults()
        {
            Properties.Settings.Default.LinearUnit = unit;
            Properties.Settings.Default.Save();
        }
    }
}
