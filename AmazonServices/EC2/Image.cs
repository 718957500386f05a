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
    /// A serializable object representing an EC2 image that instances are launched from
    /// </summary>
    [Serializable]
    [XmlRoot("item", Namespace = "http://ec2.amazonaws.com/doc/2009-04-04/")]
    public class Image : IXmlSerializable {

        /// <summary>
        /// Gets the images.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="owned">true for the account's own images; false for every image it may launch.</param>
        /// <returns></returns>
        public static Image[] GetImages(AmazonAccount account, bool owned) {
            List<Image> images = new List<Image>();

            var arguments = new Dictionary<string, string>();
            if (owned)
                arguments.Add("Owner.1", "self");
            arguments.Add("Action", "DescribeImages");

            EC2QueryService client = new EC2QueryService(account);
            Response response = client.Invoke(arguments, null);
            if (response.Status != HttpStatusCode.OK)
                throw new AmazonException("Unable to get listing of images", response.Status);

            XmlReaderSettings xws = new XmlReaderSettings();
            xws.IgnoreComments = true;
            xws.IgnoreWhitespace = true;

            using (XmlReader reader = XmlReader.Create(new StringReader(response.Body), xws)) {
                while (reader.ReadToFollowing("imagesSet")) {
                    // An empty <imagesSet/> has no end tag to read.
                    if (reader.IsEmptyElement)
                        continue;
                    reader.ReadStartElement("imagesSet");
                    while (reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase) && reader.NodeType != XmlNodeType.EndElement) {
                        Image image = new Image();
                        ((IXmlSerializable)image).ReadXml(reader);
                        images.Add(image);
                    }
                    reader.ReadEndElement();
                }
            }

            return images.ToArray();
        }

        string id;
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id {
            get { return id; }
            private set { id = value; }
        }

        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            if (!reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase))
                reader.ReadToFollowing("item");
            reader.ReadStartElement();

            // Reads children until the closing item tag; every branch consumes its whole element.
            while (!(reader.Name.Equals("item", StringComparison.OrdinalIgnoreCase) && reader.NodeType == XmlNodeType.EndElement)) {
                switch (reader.Name.ToLower()) {
                    case ("imageid"):
                        this.Id = reader.ReadElementString();
                        break;
                    default:
                        reader.ReadOuterXml();
                        break;
                }
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writing is a no-op, as for Instance.
        /// </summary>
        void IXmlSerializable.WriteXml(XmlWriter writer) {
        }
    }
}
