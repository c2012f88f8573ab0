using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace RenlaTo.Core.Utilities.CommonUtilities
{
    public static class DPIAdjustmentHelper
    {
        /// <summary>
        /// The scale holds the element's left, top, width and height in CSS pixels of the viewport,
        /// the viewport's left and top on the screen, and the device pixel ratio. Returns the
        /// element's box on the screen in device pixels.
        /// </summary>
        public static Rectangle GetBrowserAdjustedRectangle(Process browserProcess, string[] elementScale)
        {
            var scale = elementScale.Select(part => double.Parse(part, CultureInfo.InvariantCulture)).ToArray();
            var ratio = scale[6];

            return new Rectangle((int)Math.Round((scale[4] + scale[0]) * ratio), (int)Math.Round((scale[5] + scale[1]) * ratio),
                (int)Math.Round(scale[2] * ratio), (int)Math.Round(scale[3] * ratio));
        }

        /// <summary>
        /// The centre of the element's box on the screen.
        /// </summary>
        public static Point GetBrowserAdjustedPoint(Process browserProcess, string[] elementScale)
        {
            var rectangle = GetBrowserAdjustedRectangle(browserProcess, elementScale);
            return new Point(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
        }
    }
}
