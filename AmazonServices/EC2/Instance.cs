using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Xml.Schema;
using Amazon.Services;
using System.Net;

namespace Amazon.Services.EC2 {
    /// <summary>
    /// A serializable object representing an Instance of an EC2 image
    /// </summary>
    [Serializable]
    [XmlRoot("item", Namespace = "http://ec2.amazonaws.com/doc/2009-04-04/")]
    public class Instance : IXmlSerializable {

        static Instance CurrentInstance;

        /// <summary>
        /// Gets the current instance.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns></returns>
        public static Instance GetCurrentInstance(AmazonAccount account) {
            // The first result that is found is cached for the process. If no match is found,
            // nothing is cached and the next call lists instances again.
            if (CurrentInstance == null) {
                System.Net.IPHostEntry ips = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                // Uses only the first address of the local host. On a machine with several
                // addresses, this one must equal the first address its public DNS name resolves
                // to.
                string ip = ips.AddressList[0].ToString();

                Instance[] instances = GetInstances(account);
                for (int i = 0; i < instances.Length; i++) {
                    // Instances without a public DNS name cannot be resolved and are skipped.
                    if (String.IsNullOrEmpty(instances[i].PublicDnsName))
                        continue;

                    // Only running instances are compared. The first one whose resolved address
                    // equals the local address wins.
                    if (instances[i].State == InstanceStates.Running) {
                        System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(instances[i].PublicDnsName);
                        if (ipEntry.AddressList[0].ToString().Equals(ip, StringComparison.OrdinalIgnoreCase)) {
                            CurrentInstance = instances[i];
                            break;
                        }
                    }
                }
            }
            return CurrentInstance;
        }

        /// <summary>
        /// Creates an instance of the specified image.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public static Instance Create(AmazonAccount account, Image image) {
            // Asks for exactly one instance. An empty reply is treated as failure.
            Instance[] instances = Create(account, image.Id, 1);
            if (instances == null || instances.Length == 0)
                throw new Exception("");
            return instances[0];
        }

        /// <summary>
        /// Create an EC2 Instance
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="image">The image.</param>
        /// <param name="count">The number of instances.</param>
        /// <returns></returns>
        public static Instance[] Create(AmazonAccount account, Image image, int count) {
            return Create(account, image.Id, count);
        }

        /// <summary>
        /// Create an EC2 Instance
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="imageId">The image id.</param>
        /// <returns></returns>
        public static Instance Create(AmazonAccount account, string imageId) {
            Instance[] instances = Create(account, imageId, 1);
            if (instances == null || instances.Length == 0)
                throw new Exception("");
            return instances[0];
        }

        /// <summary>
        /// Creates instances of the specified image.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="imageId">The image id.</param>
        /// <param name="count">The number of instances.</param>
        /// <returns></returns>
        public static Instance[] Create(AmazonAccount account, string imageId, int count) {
            List<Instance> instances = new List<Instance>();

            var arguments = new Dictionary<string, string>();
            arguments.Add("ImageId", imageId);
            // MinCount and MaxCount are equal, so the service is asked to launch all of count or
            // none; for count 3 both are "3".
            arguments.Add("MinCount", count.ToString());
            arguments.Add("MaxCount", count.ToString());
            arguments.Add("Action", "RunInstances");

            EC2QueryService client = new EC2QueryService(account);
            Response response = client.Invoke(arguments, null);
            // Any status other than 200 is reported as an exception carrying that status.
            if (response.Status != HttpStatusCode.OK)
                throw new AmazonException("Unable to create instance", response.Status);

            XmlReaderSettings xws = new XmlReaderSettings();
            xws.IgnoreComments = true;
            xws.IgnoreWhitespace = true;

            using (XmlReader reader = XmlReader.Create(new StringReader(response.Body), xws)) {
                // Every instancesSet element in the reply is collected, not only the first.
                while (reader.ReadToFollowing("instancesSet")) {
                    reader.ReadStartElement("instancesSet");
                    // Each ReadXml call consumes one whole item and leaves the reader on the next
                    // sibling. The loop stops at the closing instancesSet tag.
                    while (reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase) && reader.NodeType != XmlNodeType.EndElement) {
                        // Each instance keeps the client, so Duplicate and Destroy can reuse its
                        // account.
                        Instance instance = new Instance(client);
                        ((IXmlSerializable)instance).ReadXml(reader);
                        instances.Add(instance);
                    }
                    reader.ReadEndElement();
                }
            }

            return instances.ToArray();
        }

        /// <summary>
        /// Duplicates this instance.
        /// </summary>
        /// <returns></returns>
        public Instance Duplicate() {
            // Launches one new instance from the same image. No other settings of this instance
            // are copied.
            return Instance.Create(this._client.Account, this.ImageId);
        }

        /// <summary>
        /// Destroys the specified instance.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="instanceId">The instance id.</param>
        public static void Destroy(AmazonAccount account, string instanceId) {
            var arguments = new Dictionary<string, string>();
            // The query format numbers list parameters from 1.
            arguments.Add("InstanceId.1", instanceId);
            arguments.Add("Action", "TerminateInstances");

            EC2QueryService client = new EC2QueryService(account);
            Response response = client.Invoke(arguments, null);

            if (response.Status != HttpStatusCode.OK)
                throw new AmazonException("Unable to destroy instance", response.Status);
        }

        /// <summary>
        /// Destroys this instance.
        /// </summary>
        public void Destroy() {
            Destroy(_client.Account, this.Id);
        }

        /// <summary>
        /// Gets the instances.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns></returns>
        public static Instance[] GetInstances(AmazonAccount account) {
            // With no ids, DescribeInstances covers every instance visible to the account.
            return GetInstances(account, new string[0]);
        }

        /// <summary>
        /// Gets the instances of the given ids.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="instanceIds">Ids of instances to get</param>
        /// <returns></returns>
        public static Instance[] GetInstances(AmazonAccount account, params string[] instanceIds) {
            List<Instance> instances = new List<Instance>();

            var arguments = new Dictionary<string, string>();
            for (int i = 0; i < instanceIds.Length; i++)
                arguments.Add("InstanceId." + (i + 1), instanceIds[i]);
            arguments.Add("Action", "DescribeInstances");

            EC2QueryService client = new EC2QueryService(account);
            Response response = client.Invoke(arguments, null);
            if (response.Status != HttpStatusCode.OK)
                throw new AmazonException("Unable to get listing of instances", response.Status);

            XmlReaderSettings xws = new XmlReaderSettings();
            xws.IgnoreComments = true;
            xws.IgnoreWhitespace = true;

            using (XmlReader reader = XmlReader.Create(new StringReader(response.Body), xws)) {
                while (reader.ReadToFollowing("instancesSet")) {
                    reader.ReadStartElement("instancesSet");
                    while (reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase) && reader.NodeType != XmlNodeType.EndElement) {
                        Instance instance = new Instance(client);
                        ((IXmlSerializable)instance).ReadXml(reader);
                        instances.Add(instance);
                    }
                    reader.ReadEndElement();
                }
            }

            return instances.ToArray();
        }

        /// <summary>
        /// Gets the instances in the given state.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="state">The state of instances to get.</param>
        /// <param name="instanceIds">Ids of instances to get</param>
        /// <returns></returns>
        public static Instance[] GetInstances(AmazonAccount account, InstanceStates state, params string[] instanceIds) {
            List<Instance> instances = new List<Instance>();

            var arguments = new Dictionary<string, string>();
            for (int i = 0; i < instanceIds.Length; i++)
                arguments.Add("InstanceId." + (i + 1), instanceIds[i]);
            arguments.Add("Action", "DescribeInstances");

            EC2QueryService client = new EC2QueryService(account);
            Response response = client.Invoke(arguments, null);
            if (response.Status != HttpStatusCode.OK)
                throw new AmazonException("Unable to get listing of instances", response.Status);

            XmlReaderSettings xws = new XmlReaderSettings();
            xws.IgnoreComments = true;
            xws.IgnoreWhitespace = true;

            using (XmlReader reader = XmlReader.Create(new StringReader(response.Body), xws)) {
                while (reader.ReadToFollowing("instancesSet")) {
                    reader.ReadStartElement("instancesSet");
                    while (reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase) && reader.NodeType != XmlNodeType.EndElement) {
                        Instance instance = new Instance(client);
                        ((IXmlSerializable)instance).ReadXml(reader);
                        // Filtering by state happens here after the full listing is fetched, not
                        // in the request.
                        if (instance.State == state)
                            instances.Add(instance);
                    }
                    reader.ReadEndElement();
                }
            }

            return instances.ToArray();
        }

        ServiceClient _client;

        string id;
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id {
            get { return id; }
            private set { id = value; }
        }

        string type;
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type {
            get { return type; }
            private set { type = value; }
        }

        string imageId;
        /// <summary>
        /// Gets the image id.
        /// </summary>
        /// <value>The image id.</value>
        public string ImageId {
            get { return imageId; }
            private set { imageId = value; }
        }

        string keyName;
        /// <summary>
        /// Gets the name of the key.
        /// </summary>
        /// <value>The name of the key.</value>
        public string KeyName {
            get { return keyName; }
            private set { keyName = value; }
        }

        DateTime launchTime;
        /// <summary>
        /// Gets the launch time.
        /// </summary>
        /// <value>The launch time.</value>
        public DateTime LauchTime {
            get { return launchTime; }
            private set { launchTime = value; }
        }

        string platform;
        /// <summary>
        /// Gets the platform.
        /// </summary>
        /// <value>The platform.</value>
        public string Platform {
            get { return platform; }
            private set { platform = value; }
        }

        string privateDnsName;
        /// <summary>
        /// Gets the name of the private DNS.
        /// </summary>
        /// <value>The name of the private DNS.</value>
        public string PrivateDnsName {
            get { return privateDnsName; }
            private set { privateDnsName = value; }
        }

        string publicDnsName;
        /// <summary>
        /// Gets the name of the public DNS.
        /// </summary>
        /// <value>The name of the public DNS.</value>
        public string PublicDnsName {
            get { return publicDnsName; }
            private set { publicDnsName = value; }
        }

        InstanceStates state;
        /// <summary>
        /// Gets the state.
        /// </summary>
        /// <value>The state.</value>
        public InstanceStates State {
            get { return state; }
            private set { state = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Instance"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        internal Instance(ServiceClient client) {
            this._client = client;
        }

        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            // Works whether the reader is on the item or before it, as with the first item after
            // instancesSet.
            if (!reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase))
                reader.ReadToFollowing("item");
            reader.ReadStartElement();

            // Reads children until the closing item tag. Every branch must consume its whole
            // element.
            while (!(reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase) && reader.NodeType == XmlNodeType.EndElement)) {
                switch (reader.Name.ToLower()) {
                    case ("instanceid"):
                        this.Id = reader.ReadElementString();
                        break;
                    case ("imageid"):
                        this.ImageId = reader.ReadElementString();
                        break;
                    case ("privatednsname"):
                        this.PrivateDnsName = reader.ReadElementString();
                        break;
                    // The reply's dnsName element holds the public DNS name.
                    case ("dnsname"):
                        this.PublicDnsName = reader.ReadElementString();
                        break;
                    case ("instancestate"):
                        // The instance state holds a numeric code followed by a name. The code is
                        // cast directly to InstanceStates, so the enum values must match the
                        // service's codes.
                        reader.ReadStartElement();
                        this.State = (InstanceStates)Convert.ToInt32(reader.ReadElementString());
                        // Discards the state's name element, so the reader reaches the closing
                        // instanceState tag.
                        reader.ReadElementString(); // Skip a bit!
                        reader.ReadEndElement();
                        break;
                    case ("launchtime"):
                        // Parsed with the current culture's rules. A malformed time throws and
                        // aborts the whole listing.
                        this.LauchTime = DateTime.Parse(reader.ReadElementString());
                        break;
                    case ("keyname"):
                        this.KeyName = reader.ReadElementString();
                        break;
                    case ("instancetype"):
                        this.Type = reader.ReadElementString();
                        break;
                    case ("platform"):
                        this.Platform = reader.ReadElementString();
                        break;
                    default:
                        // Skips unhandled children with their whole subtree, such as nested sets.
                        reader.ReadOuterXml();
                        break;
                }
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writing is a no-op, so an Instance cannot be round-tripped through XML.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer) {
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj) {
            Instance instance = obj as Instance;
            // Equality uses only the id and ignores case. GetHashCode is not overridden to match,
            // so hashed collections may not treat equal instances as duplicates. An instance whose
            // id was never read throws here.
            return instance != null && instance.Id.Equals(this.Id, StringComparison.OrdinalIgnoreCase);
        }
    }
}
