/*
 * Sets up a single log4net file appender that writes log events as XML elements into Log.xml in
 * the working directory, and gives the data context its connection. A new file gets an XML
 * declaration and an opening Logs element; an existing file has its closing Logs tag stripped so
 * new entries append inside the same root, and the layout's footer writes the closing tag again.
 * The debug flag picks the lowest level that is written.
 */
using System;
using System.Windows;
using System.IO;
using System.Xml;
using log4net;
using log4net.Core;
using log4net.Appender;
using log4net.Layout;
using log4net.Config;
using System.ComponentModel.Composition;

namespace MusicManager.Utilities
{
    internal static class Log4Net
    {
        public static void PrepareLog4Net(bool debug)
        {
            FileAppender fileAppender = new FileAppender();
            // The header is set only for a new file, so an existing file does not get a second
            // declaration and root element.
            XmlLayout layout = new XmlLayout(File.Exists("Log.xml"));
            if (!File.Exists("Log.xml"))
                layout.Header = @"<?xml version=""1.0"" encoding=""Windows-1252"" standalone=""yes""?><Logs>";
            else
            {
                // Read and written in the encoding that the appender writes the file in.
                string text = File.ReadAllText("Log.xml", fileAppender.Encoding);
                // Removes every occurrence of the closing tag, so appended entries land before the
                // footer writes it again.
                text = text.Replace("</Logs>", "");
                File.WriteAllText("Log.xml", text, fileAppender.Encoding);
            }
            layout.Footer = "</Logs>";
            fileAppender.Layout = layout;
            // Without debug only Warn and higher levels reach the file; with debug, Debug and
            // higher.
            if (!debug)
                fileAppender.Threshold = Level.Warn;
            else
                fileAppender.Threshold = Level.Debug;
            // log4net would resolve a relative name against the program's folder, not the working
            // directory that the checks above look in.
            fileAppender.File = Path.GetFullPath("Log.xml");
            fileAppender.AppendToFile = true;
            // Options must be activated after all settings are made, before the appender is handed
            // to the configurator.
            fileAppender.ActivateOptions();
            BasicConfigurator.Configure(fileAppender);
        }

        private class XmlLayout : XmlLayoutBase
        {
            public XmlLayout(bool FileExists) 
            { }

            public override void ActivateOptions()
            {
                base.ActivateOptions();
            }

            /// <summary>
            /// Writes one element named after the level, such as WARN, with a Time attribute and
            /// the rendered message as text.
            /// </summary>
            protected override void FormatXml(System.Xml.XmlWriter writer, LoggingEvent loggingEvent)
            {
                writer.WriteStartElement(loggingEvent.Level.ToString());
                writer.WriteAttributeString("Time", loggingEvent.TimeStamp.ToString());
                var comparedToError = Level.Compare(loggingEvent.Level, Level.Error);
                writer.WriteString(loggingEvent.RenderedMessage);
                // Compare returns zero or more for Error and every higher level, so only those
                // events get an Exception child with the call location and exception text.
                if (comparedToError >= 0)
                {
                    writer.WriteStartElement("Exception");
                    writer.WriteAttributeString("location", loggingEvent.LocationInformation.FullInfo);
                    writer.WriteString(loggingEvent.GetExceptionString());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

    }

    /// <summary>
    /// Exported so composition can supply this context wherever a MusicDBDataContext is imported.
    /// </summary>
    [Export(typeof(MusicDBDataContext))]
    public class Database : MusicDBDataContext
    {
        /// <summary>
        /// Attaches MusicDB.mdf from the program's base folder to the local SQLEXPRESS instance as
        /// a user instance with Windows authentication.
        /// </summary>
        public Database()
            : base(string.Format(@"Data Source=.\SQLEXPRESS;AttachDbFilename={0};Integrated Security=True;User Instance=True", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MusicDB.mdf")))
        {
        }
    }
}
