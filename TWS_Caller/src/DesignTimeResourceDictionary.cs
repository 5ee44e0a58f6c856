/*
 * ResourceDictionary that loads its source only inside a designer. At runtime, setting
 * DesignTimeSource just stores the string.
 */
using System;
using System.Windows;
using System.ComponentModel;

namespace TWS_Caller
{
    public class DesignTimeResourceDictionary : ResourceDictionary
    {
        private String designTimeSource;

        public String DesignTimeSource
        {
            get { return designTimeSource; }
            set
            {
                designTimeSource = value;
                // The default metadata value of IsInDesignModeProperty is true only when running
                // under a designer.
                bool isInDesignMode = (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
                if (isInDesignMode)
                    base.Source = new Uri(designTimeSource, UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Source is hidden, so reading or setting it through this type throws. XAML must use
        /// DesignTimeSource instead.
        /// </summary>
        new public Uri Source { get { throw new Exception("Use DesignTimeSource instead Source!"); } set { throw new Exception("Use DesignTimeSource instead Source!"); } }
    }
}
