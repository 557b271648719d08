namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// None of these sub-settings objects has a default, so each stays null until assigned and
    /// readers must check each one. The X and Y axes use the same AxisSettings type but separate
    /// instances.
    /// </summary>
    public class HeatMapItemSettings
    {
        private CellSettings cellSettings;
        private LegendSettings heatMapLegendSettings;
        private AxisSettings heatMapXAxisSettings;
        private AxisSettings heatMapYAxisSettings;
        private ColorSettings colorSettings;

        /// <summary>
        /// Gets or sets the value of the cell settings
        /// </summary>
        public CellSettings CellSettings
        {
            get { return cellSettings; }
            set { cellSettings = value; }
        }

        /// <summary>
        /// Gets or sets the value of the x axis setting
        /// </summary>
        public AxisSettings XAxisSettings
        {
            get { return heatMapXAxisSettings; }
            set { heatMapXAxisSettings = value; }
        }

        /// <summary>
        /// Gets or sets the value of the y axis setting
        /// </summary>
        public AxisSettings YAxisSettings
        {
            get { return heatMapYAxisSettings; }
            set { heatMapYAxisSettings = value; }
        }


        /// <summary>
        /// Gets or sets the value of the legend setting
        /// </summary>
        public LegendSettings LegendSettings
        {
            get { return heatMapLegendSettings; }
            set { heatMapLegendSettings = value; }
        }

        /// <summary>
        /// Gets or sets the color settings
        /// </summary>
        public ColorSettings ColorSettings
        {
            get { return colorSettings; }
            set { colorSettings = value; }
        }
    }
}
