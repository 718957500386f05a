using Microsoft.VisualStudio.TestTools.UnitTesting;
using Amazon.Services.EC2;
using Amazon.Services.S3;
using Amazon.SimpleDB;

namespace Amazon.WebServices.UnitTest
{
    /// <summary>
    /// Points the library at the services named in the settings (the stand-ins) before any test
    /// runs.
    /// </summary>
    [TestClass]
    public class StandIns
    {
        [AssemblyInitialize]
        public static void PointAtStandIns(TestContext context)
        {
            S3Configuration.Default.ServiceUrl = Properties.Settings.Default.S3ServiceUrl;
            SimpleDBConfiguration.Default.ServiceUrl = Properties.Settings.Default.SimpleDBServiceUrl;
            EC2QueryService.Configuration.ServiceUrl = Properties.Settings.Default.EC2ServiceUrl;
        }
    }
}
