/*
 * Reads an error element from a service response into read-only values by streaming through its
 * children with an XmlReader. ReadXml stores the code, message, key, request id and host id
 * children by case-insensitive name and skips any other child with its whole subtree. It then
 * consumes the closing tag. The setters are private, so ReadXml is the only way these values get
 * set, and WriteXml refuses to write.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Amazon.Services {
    /// <summary>
    /// A serializable object describing an error returned by EC2
    /// </summary>
    [Serializable]
    [XmlRootAttribute("Error")]
    public class ErrorResponse : IXmlSerializable {

        /// <summary>
        /// Each value stays null when its child element is absent from the response.
        /// </summary>
        string code;
        public string Code {
            get { return code; }
            private set { code = value; }
        }

        string message;
        public string Message {
            get { return message; }
            private set { message = value; }
        }

        string resource;
        public string Resource {
            get { return resource; }
            private set { resource = value; }
        }

        string requestId;
        public string RequestId {
            get { return requestId; }
            private set { requestId = value; }
        }

        string hostId;
        public string HostId {
            get { return hostId; }
            private set { hostId = value; }
        }

        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            // Positions the reader on the error element whether it is called on that element or on
            // an enclosing one such as a response wrapper; on that element the name match ignores
            // case, and the services name it "Error".
            if (!reader.Name.Equals("error", StringComparison.OrdinalIgnoreCase))
                reader.ReadToFollowing("Error");
            reader.ReadStartElement();
            // The loop ends only at the closing error tag, so every branch must move the reader
            // past one whole child. ReadElementString consumes a text-only element, and
            // ReadOuterXml skips an unknown element with its subtree.
            while (!(reader.Name.Equals("error", StringComparison.OrdinalIgnoreCase) && reader.NodeType == XmlNodeType.EndElement)) {
                string name = reader.Name.ToLower();
                switch (name) {
                    case ("code"):
                        this.Code = reader.ReadElementString();
                        break;
                    case ("message"):
                        this.Message = reader.ReadElementString();
                        break;
                    // The child named key is stored as Resource.
                    case ("key"):
                        this.Resource = reader.ReadElementString();
                        break;
                    case ("requestid"):
                        this.RequestId = reader.ReadElementString();
                        break;
                    case ("hostid"):
                        this.HostId = reader.ReadElementString();
                        break;
                    default:
                        reader.ReadOuterXml();
                        break;
                }
            }
            // Consuming the end tag leaves the reader after the error element, so a caller can
            // keep reading what follows.
            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) {
            // Only reading is supported, so serializing an ErrorResponse throws.
            throw new NotSupportedException();
        }
    }
}
