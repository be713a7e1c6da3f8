/*
 * Extends log4net pattern conversion. With an option, %property{Name} reads that public property
 * from the logged message object by reflection, not from the event's property dictionary. Without
 * an option, it writes every event property as a dictionary. Used together with
 * CustomPatternLayout, this lets a logged object's properties appear as named pattern fields.
 */
using log4net.Core;
using log4net.Layout.Pattern;
using log4net.Repository.Hierarchy;
using log4net.Util;
using System;
using System.IO;
using System.Reflection;

namespace TELVONIA.Common.Log.Extensions
{
    public class XPatternLayoutConverter : PatternLayoutConverter
    {
        protected override void Convert(TextWriter writer, LoggingEvent loggingEvent)
        {
            if (Option != null)
            {
                WriteObject(writer, loggingEvent.Repository, LookupProperty(Option, loggingEvent));
            }
            else
            {
                WriteDictionary(writer, loggingEvent.Repository, loggingEvent.GetProperties());
            }
        }

        private object LookupProperty(string property, LoggingEvent loggingEvent)
        {
            // Starts as an empty string, so a property the message type lacks is written as empty
            // text rather than null.
            object propertyValue = string.Empty;
            PropertyInfo propertyInfo = loggingEvent.MessageObject.GetType().GetProperty(property);
            if (propertyInfo != null)
            {
                propertyValue = propertyInfo.GetValue(loggingEvent.MessageObject, null);
            }
            return propertyValue;
        }
    }
}
