using System;
using System.IO;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("AlteVio.Tests.DataFolder", "AlteVio.Tests")]

namespace AlteVio.Tests
{
    /// <summary>
    /// Before any test runs, points the settings' data folder (Mono's XDG_DATA_HOME) at a new
    /// temporary folder, so that no test reads or writes the user's config.hw.
    /// </summary>
    public class DataFolder : XunitTestFramework
    {
        public DataFolder(IMessageSink messageSink) : base(messageSink)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        }
    }
}
