/*
 * Calls the services through ServiceClient and through the S3 configuration's request builder. It
 * covers a SimpleDB create-then-list, error replies from S3 and EC2 turned into AmazonException
 * with status and message, S3 header signing, and retries after server errors. The retry test runs
 * a local HttpListener on its own thread that answers every request with 503 and counts the
 * requests in a field. The listener is closed in a finally block, which ends that thread.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Amazon.Services;
using Amazon.Services.EC2;
using Amazon.SimpleDB;
using S3 = Amazon.Services.S3;

namespace Amazon.WebServices.UnitTest
{
    /// <summary>
    /// Signed calls through ServiceClient, and the way failed calls come back.
    /// </summary>
    [TestClass]
    public class ServiceClientTest
    {
        private AmazonAccount account = new AmazonAccount(Properties.Settings.Default.AccessID, Properties.Settings.Default.SecretAccessID);
        /// <summary>
        /// Shared with the thread running AnswerUnavailable, which counts each request it receives
        /// in requests.
        /// </summary>
        private HttpListener listener;
        private int requests;

        [TestMethod]
        public void SimpleDBCreatesThenListsDomain()
        {
            ServiceClient client = new ServiceClient(this.account, SimpleDBConfiguration.Default);
            IDictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("Action", "CreateDomain");
            parameters.Add("DomainName", "test_domain");
            // Invoke returns the reply's status and body; the first call only needs an OK status.
            Assert.AreEqual(HttpStatusCode.OK, client.Invoke(parameters, null).Status);

            parameters = new Dictionary<string, string>();
            parameters.Add("Action", "ListDomains");
            // The listing's XML body must name the domain just created.
            StringAssert.Contains(client.Invoke(parameters, null).Body, "<DomainName>test_domain</DomainName>");
        }

        /// <summary>
        /// S3 sends its error document bare, EC2 wraps it in Response/Errors.
        /// </summary>
        [TestMethod]
        public void ErrorReplyThrowsItsStatusAndMessage()
        {
            try
            {
                // A drive that does not exist gives a 404, and the message comes from the error
                // document.
                S3.File.ReadAllText(this.account, "no-such-drive:\\file.txt");
                Assert.Fail("No exception");
            }
            catch (AmazonException exc)
            {
                Assert.AreEqual(HttpStatusCode.NotFound, exc.StatusCode);
                Assert.AreEqual("The specified bucket does not exist", exc.Message);
            }

            try
            {
                // An unknown instance id gives a 400, and the message is read from inside EC2's
                // Response/Errors wrapper.
                Instance.Destroy(this.account, "i-0000000000000000");
                Assert.Fail("No exception");
            }
            catch (AmazonException exc)
            {
                Assert.AreEqual(HttpStatusCode.BadRequest, exc.StatusCode);
                Assert.AreEqual("The instance ID 'i-0000000000000000' does not exist", exc.Message);
            }
        }

        /// <summary>
        /// x-amz- headers are signed in the order of their lower-case names, as the service
        /// rebuilds them, and content-md5 is sent as well as signed.
        /// </summary>
        [TestMethod]
        public void S3RequestSignsHeadersAsTheServiceReadsThem()
        {
            // The two requests differ only in the case of one header name, so equal Authorization
            // values show that the case is ignored when signing.
            WebRequest mixed = S3.S3Configuration.Default.CreateRequest(this.account, S3Parameters("X-Amz-Meta-B"), null);
            WebRequest lower = S3.S3Configuration.Default.CreateRequest(this.account, S3Parameters("x-amz-meta-b"), null);
            Assert.AreEqual(lower.Headers["Authorization"], mixed.Headers["Authorization"]);
            // The content-md5 parameter must also appear as the Content-MD5 header.
            Assert.AreEqual("1B2M2Y8AsgTpgAmY7PhCfg==", mixed.Headers["Content-MD5"]);
        }

        private static IDictionary<string, string> S3Parameters(string header)
        {
            IDictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add("bucket", "drive");
            // A fixed date keeps the two signatures' input identical apart from the header being
            // tested.
            parameters.Add("date", "Mon, 14 Dec 2026 07:00:00 GMT");
            parameters.Add("content-md5", "1B2M2Y8AsgTpgAmY7PhCfg==");
            parameters.Add(header, "1");
            // Sorted ordinally, "X-Amz-Meta-B" comes before "x-amz-meta-a" because 'X' is below
            // 'x', but lower-cased it comes after, so mixed-case ordering would change the
            // signature.
            parameters.Add("x-amz-meta-a", "2");
            return parameters;
        }

        /// <summary>
        /// A server that always answers 503: with MaxErrorRetry 2 it is asked three times.
        /// </summary>
        [TestMethod]
        public void ServerErrorIsTriedAgainUpToMaxErrorRetry()
        {
            SimpleDBConfiguration configuration = new SimpleDBConfiguration();
            configuration.ServiceUrl = "http://127.0.0.1:5019/";
            configuration.ServiceVersion = "2009-04-15";
            configuration.SignatureVersion = "2";
            configuration.SignatureMethod = "HmacSHA256";
            // One first try plus two retries: three requests in all.
            configuration.MaxErrorRetry = 2;
            this.listener = new HttpListener();
            this.listener.Prefixes.Add(configuration.ServiceUrl);
            this.listener.Start();
            // GetContext blocks, so the listener answers on its own thread while Invoke waits.
            new Thread(new ThreadStart(this.AnswerUnavailable)).Start();
            try
            {
                IDictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("Action", "ListDomains");
                new ServiceClient(this.account, configuration).Invoke(parameters, null);
                Assert.Fail("No exception");
            }
            catch (AmazonException exc)
            {
                Assert.AreEqual(HttpStatusCode.ServiceUnavailable, exc.StatusCode);
            }
            finally
            {
                // Closing the listener makes the blocked GetContext throw HttpListenerException,
                // which ends the answering thread.
                this.listener.Close();
            }
            Assert.AreEqual(3, this.requests);
        }

        private void AnswerUnavailable()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = this.listener.GetContext();
                    this.requests++;
                    // The 503 reply reaches the test as HttpStatusCode.ServiceUnavailable.
                    context.Response.StatusCode = 503;
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
            }
        }
    }
}
