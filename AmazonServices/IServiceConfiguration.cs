/*
 * Defines the settings a service client needs, covering the service version, signing, user agent,
 * endpoint, proxy and error retry limit, and builds the web request for an account, its parameters
 * and a body.
 */
namespace Amazon.Services
{
	using System.Collections.Generic;
	using System.Net;

	public interface IServiceConfiguration
	{
		string ServiceVersion { get; set; }
		string SignatureMethod { get; set; }
		string SignatureVersion { get; set; }
		string UserAgent { get; set; }
		string ServiceUrl { get; set; }
		string ProxyHost { get; set; }
		int ProxyPort { get; set; }
		int MaxErrorRetry { get; set; }

		WebRequest CreateRequest(AmazonAccount account, IDictionary<string, string> parameters, byte[] contents);
	}
}
