using System.IO;
using System.Linq;
using System.Xml.Linq;
using log4net;
using MusicManager.Utilities;
using Xunit;

namespace WpfParts.Tests
{
    public class Log4NetTests
    {
        /// <summary>
        /// Log4Net is internal. Called through reflection: under Mono an InternalsVisibleTo check
        /// reads all of MusicManager's assembly attributes, and its ThemeInfo needs
        /// PresentationFramework, which Mono lacks.
        /// </summary>
        private static void PrepareLog4Net(bool debug)
        {
            typeof(Database).Assembly.GetType("MusicManager.Utilities.Log4Net")
                            .GetMethod("PrepareLog4Net").Invoke(null, new object[] { debug });
        }

        [Fact]
        public void LogXmlKeepsWarningsOfBothRunsUnderOneRoot()
        {
            // Removing earlier output means the first-run assertions see only this run.
            File.Delete("Log.xml");
            ILog log = LogManager.GetLogger(typeof(Log4NetTests));

            PrepareLog4Net(false);
            log.Warn("Log4NetTests first warning");
            log.Info("Log4NetTests first info");
            // Shutdown flushes and closes the file so that it can be read, and the next
            // PrepareLog4Net starts a fresh run.
            LogManager.Shutdown();
            string firstRun = File.ReadAllText("Log.xml");
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"Windows-1252\" standalone=\"yes\"?><Logs>", firstRun);
            Assert.Contains("Log4NetTests first warning", firstRun);
            // With debug false, messages at Info level are not written.
            Assert.DoesNotContain("Log4NetTests first info", firstRun);

            PrepareLog4Net(false);
            log.Warn("Log4NetTests second warning");
            LogManager.Shutdown();
            // Parsing succeeds only if the second run appended inside the single Logs root rather
            // than starting a new document.
            XElement root = XDocument.Parse(File.ReadAllText("Log.xml")).Root;
            Assert.Equal("Logs", root.Name.LocalName);
            Assert.Equal(new[] { "Log4NetTests first warning", "Log4NetTests second warning" },
                         root.Elements("WARN").Select(e => e.Value).Where(v => v.StartsWith("Log4NetTests")));
        }
    }
}
