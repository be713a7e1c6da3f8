/*
 * A pattern layout that maps the "property" conversion keyword to XPatternLayoutConverter, so
 * %property{Name} in a pattern goes through that converter.
 */
using log4net.Core;
using log4net.Layout;
using log4net.Layout.Pattern;

namespace TELVONIA.Common.Log.Extensions
{
    public class CustomPatternLayout : PatternLayout
    {
        public CustomPatternLayout()
        {
            AddConverter("property", typeof(XPatternLayoutConverter));
        }
    }
}
