using Syncfusion.Dashboard.Core.Exceptions;

namespace Syncfusion.Dashboard.Core.Widget
{
   /// <summary>
   /// Represents the appearance of a widget
   /// </summary>
    public class WidgetAppearance
    {
        /// <summary>
        /// Creates a new instance of the <see cref="WidgetAppearance"/> instance.
        /// </summary>
        /// <param name="showBorder">A value indicating if the border must be shown around the widget.</param>
        /// <param name="cornerRadius">A value indicating the corner radius of the widget.</param>
        /// <param name="enableComment">A value indicating if comments are supported.</param>
        public WidgetAppearance(bool showBorder = false, byte cornerRadius = 0,bool enableComment = true)
        {
            this.ShowBorder = showBorder;
            this.CornerRadius = cornerRadius;
            this.EnableComment = enableComment;
        }

        /// <summary>
        /// Gets a value indicating if the border of the title panel
        /// should be shown.
        /// </summary>
        public bool ShowBorder { get; set; }

        /// <summary>
        /// Gets the corner radius of the title panel
        /// </summary>
        public byte CornerRadius { get; set; }

        /// <summary>
        /// Gets the flag that indicates if comment should be enabled.
        /// </summary>
        public bool EnableComment { get; set; }

        /// <summary>
        /// This is a template clone. BuildClone supplies the runtime type and CloneProperties fills
        /// in the values, so subclasses override both together.
        /// </summary>
        public WidgetAppearance Clone()
        {
            var clone = BuildClone();
            CloneProperties(clone);
            return clone;
        }

        protected virtual WidgetAppearance BuildClone()
        {
            // The instance carries default values until CloneProperties copies over the real ones.
            return new WidgetAppearance();
        }

        protected virtual void CloneProperties(WidgetAppearance clone)
        {
            // A subclass BuildClone that returns null is reported here rather than as a null
            // reference on the first assignment.
            if (clone == null)
            {
                throw new DashboardParameterNullException("clone");
            }

            clone.CornerRadius = this.CornerRadius;
            clone.EnableComment = this.EnableComment;
            clone.ShowBorder = this.ShowBorder;
        }
    }
}
