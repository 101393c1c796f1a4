namespace Chuletas.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's resources (Resources.resx), one property each.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Chuletas.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string Common
        {
            get { return ResourceManager.GetString("Common", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_find
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_find", resourceCulture); }
        }

        internal static System.Drawing.Bitmap edit_replace
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("edit_replace", resourceCulture); }
        }

        internal static string Equation_ConductorResistance
        {
            get { return ResourceManager.GetString("Equation_ConductorResistance", resourceCulture); }
        }

        internal static string Equation_CoulombLaw
        {
            get { return ResourceManager.GetString("Equation_CoulombLaw", resourceCulture); }
        }

        internal static string Equation_ElectricField
        {
            get { return ResourceManager.GetString("Equation_ElectricField", resourceCulture); }
        }

        internal static string Equation_EquivalentsPiRadians
        {
            get { return ResourceManager.GetString("Equation_EquivalentsPiRadians", resourceCulture); }
        }

        internal static string Equation_FlowDensity
        {
            get { return ResourceManager.GetString("Equation_FlowDensity", resourceCulture); }
        }

        internal static string Equation_FourierTransform
        {
            get { return ResourceManager.GetString("Equation_FourierTransform", resourceCulture); }
        }

        internal static string Equation_JouleLaw
        {
            get { return ResourceManager.GetString("Equation_JouleLaw", resourceCulture); }
        }

        internal static string Equation_ParabolicMovementPosition
        {
            get { return ResourceManager.GetString("Equation_ParabolicMovementPosition", resourceCulture); }
        }

        internal static string Equation_Power
        {
            get { return ResourceManager.GetString("Equation_Power", resourceCulture); }
        }

        internal static string Equation_Relativity
        {
            get { return ResourceManager.GetString("Equation_Relativity", resourceCulture); }
        }

        internal static string Equation_RotationMatrix
        {
            get { return ResourceManager.GetString("Equation_RotationMatrix", resourceCulture); }
        }

        internal static string Google
        {
            get { return ResourceManager.GetString("Google", resourceCulture); }
        }

        internal static System.Drawing.Bitmap insert_keyword
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("insert_keyword", resourceCulture); }
        }

        internal static string Mystique
        {
            get { return ResourceManager.GetString("Mystique", resourceCulture); }
        }

        internal static string Office2003
        {
            get { return ResourceManager.GetString("Office2003", resourceCulture); }
        }

        internal static string Office2007
        {
            get { return ResourceManager.GetString("Office2007", resourceCulture); }
        }

        internal static string quality_test
        {
            get { return ResourceManager.GetString("quality_test", resourceCulture); }
        }

        internal static string WelcomeDocument
        {
            get { return ResourceManager.GetString("WelcomeDocument", resourceCulture); }
        }

        internal static string Wikipedia
        {
            get { return ResourceManager.GetString("Wikipedia", resourceCulture); }
        }

        internal static string Xuletas
        {
            get { return ResourceManager.GetString("Xuletas", resourceCulture); }
        }
    }
}
