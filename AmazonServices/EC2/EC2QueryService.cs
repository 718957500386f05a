using System;
using Amazon.Services;
using Amazon.SimpleDB;

namespace Amazon.Services.EC2 {
    /// <summary>
    /// A client for the EC2 query interface. Its calls are signed and sent the way the SimpleDB
    /// calls are, so it reuses that configuration with the EC2 endpoint and version.
    /// </summary>
    public class EC2QueryService : ServiceClient {

        /// <summary>
        /// The settings every EC2 call is sent with; ServiceUrl may point elsewhere.
        /// </summary>
        public static readonly SimpleDBConfiguration Configuration;

        static EC2QueryService() {
            Configuration = new SimpleDBConfiguration();
            Configuration.ServiceVersion = "2009-04-04";
            Configuration.ServiceUrl = "https://ec2.amazonaws.com";
            Configuration.UserAgent = "Amazon EC2 CSharp Library";
            Configuration.SignatureVersion = "2";
            Configuration.SignatureMethod = "HmacSHA256";
            Configuration.ProxyHost = null;
            Configuration.ProxyPort = -1;
            Configuration.MaxErrorRetry = 3;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EC2QueryService"/> class.
        /// </summary>
        /// <param name="account">The account.</param>
        public EC2QueryService(AmazonAccount account)
            : base(account, Configuration) {
        }
    }
}
