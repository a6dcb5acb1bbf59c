/*
 * Holds the chat status messages shown to visitors and operators, as data contract strings. Init
 * derives the folder of the web service from its endpoint URL, reads CustomLang.xml from that
 * folder and copies one element's text into each of 15 fields. If anything in that path fails,
 * whether a bad URL, an unreachable file, malformed XML or a missing element, all 15 fields are
 * reset to built-in English defaults. Until Init runs, every property returns null.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.ServiceModel;

namespace FenvaLio.SightMax.Chat
{
    /// <summary>
    /// Localizable chat status messages, loaded from CustomLang.xml next to the web service
    /// or defaulting to English.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat")]
    [Serializable]
    public class InternationalOp : IExtensibleDataObject
    {
        /// <summary>
        /// One field per message, each filled by Init from the element of the same role in
        /// CustomLang.xml or from its English default.
        /// </summary>
        string m_begWelcomeMess;
        string m_endWelcomeMess;
        string m_reqtransfer;
        string m_acceptTransfer;
        string m_RejTransfer;
        string m_Visitor;
        string m_EndChat;
        string m_joinChat;
        string m_coach;
        string m_leftchat;
        string m_noopEndedChat;
        string m_withdrewTransfer;
        string m_pushURL;

        /// <summary>
        /// The typing indicators, unlike the other messages, also have public setters, so callers
        /// can change them after Init.
        /// </summary>
        string m_visitorTyping;
        string m_operatorTyping;

        /// <summary>
        /// Init returns nothing and never throws: every failure, a null url included, ends in the
        /// catch block that installs the defaults.
        /// </summary>
        public void Init(string url)
        {

            XmlDocument xd = new XmlDocument();
            try
            {
                // These throws serve only to jump to the English defaults when the URL is not an
                // HTTP(S) address of the service endpoint with its trailing slash.
                if (!url.ToLower().StartsWith("http")) { throw new NotSupportedException(); };
                if (!url.ToLower().EndsWith("sightmaxwebservice.svc/")) { throw new NotSupportedException(); };

                // The whole URL is lower-cased before the endpoint name is cut off, so the XML is
                // requested from the lower-cased base folder; a server with case-sensitive paths
                // sees a different path from the one the caller passed.
                url = url.ToLower().Replace("sightmaxwebservice.svc/", "");

                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignoring DTDs lets a file with a DOCTYPE load without DTD processing, instead of
                // failing because DTDs are prohibited by default.
                settings.DtdProcessing = DtdProcessing.Ignore;
                // The reader reads the file straight from the URL; disposing it closes the
                // underlying stream once the document is in memory.
                using (XmlReader reader = XmlReader.Create(url + "CustomLang.xml", settings))
                {
                    xd.Load(reader);
                }

                // Each lookup takes the first matching element anywhere in the document. For a
                // missing element the list index gives null, so reading InnerText throws and sends
                // control to the catch block.
                m_begWelcomeMess = xd.GetElementsByTagName("BegWelcomeMessage")[0].InnerText;
                m_acceptTransfer = xd.GetElementsByTagName("AcceptTransfer")[0].InnerText;
                m_coach = xd.GetElementsByTagName("JoinCoach")[0].InnerText;
                m_EndChat = xd.GetElementsByTagName("EndedChat")[0].InnerText;
                m_endWelcomeMess = xd.GetElementsByTagName("EndWelcomeMessage")[0].InnerText;
                m_joinChat = xd.GetElementsByTagName("JoinChat")[0].InnerText;
                m_leftchat = xd.GetElementsByTagName("LeftChat")[0].InnerText;
                m_RejTransfer = xd.GetElementsByTagName("RejectTransfer")[0].InnerText;
                m_reqtransfer = xd.GetElementsByTagName("RequestTransfer")[0].InnerText;
                m_Visitor = xd.GetElementsByTagName("Visitor")[0].InnerText;
                m_noopEndedChat = xd.GetElementsByTagName("NoopEndedChat")[0].InnerText;
                m_withdrewTransfer = xd.GetElementsByTagName("WithdrewTransfer")[0].InnerText;
                m_pushURL = xd.GetElementsByTagName("PushUrl")[0].InnerText;
                m_visitorTyping = xd.GetElementsByTagName("VisitorTyping")[0].InnerText;
                m_operatorTyping = xd.GetElementsByTagName("OperatorTyping")[0].InnerText;
                
            }
            catch
            {
                // A failure partway through also lands here and overwrites any values already
                // read, so the object never mixes custom and default text.
                m_begWelcomeMess = "Welcome to";
                m_acceptTransfer = "transferred the chat to";
                m_coach = "has joined as a coach";
                m_EndChat = "has ended the chat.";
                m_endWelcomeMess = "will be right with you.";
                m_joinChat = "has joined the chat.";
                m_leftchat = "has left the chat.";
                m_RejTransfer = "rejected the transfer request from";
                m_reqtransfer = "is requesting to transfer a chat to";
                m_Visitor = "Visitor";
                m_noopEndedChat = "The chat has ended.";
                m_withdrewTransfer = "withdrew the transfer request for";
                m_pushURL = "Sending URL Push to:";
                m_visitorTyping = "Visitor typing";
                m_operatorTyping = "Operator typing";
                return;
            }

            return;
        }                           

        /// <summary>
        /// IsRequired on each string means a message that lacks one fails to deserialize rather
        /// than leaving it null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string OperatorTyping
        {
            get { return m_operatorTyping; }
            set { m_operatorTyping = value; }
        }

        [DataMember(IsRequired = true)]
        public string VisitorTyping
        {
            get { return m_visitorTyping; }
            set { m_visitorTyping = value; }
        }

        [DataMember(IsRequired = true)]
        public string PushURL
        {
            get { return m_pushURL; }
            set { m_pushURL = value; }
        }


        /// <summary>
        /// From here on the properties have private setters, so only Init and the data contract
        /// serializer can change these messages.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string WithdrewTransfer
        {
            get { return m_withdrewTransfer; }
            private set { m_withdrewTransfer = value; }
        }

        [DataMember(IsRequired = true)]
        public string NoopEndedChat
        {
            get { return m_noopEndedChat; }
            private set { m_noopEndedChat = value; }
        }

        [DataMember(IsRequired = true)]
        public string BegWelcomeMess
        {
            get { return m_begWelcomeMess; }
            private set { m_begWelcomeMess = value; }
        }

        [DataMember(IsRequired = true)]
        public string EndWelcomeMessage
        {
            get { return m_endWelcomeMess; }
            private set { m_endWelcomeMess = value; }
        }

        [DataMember(IsRequired = true)]
        public string RequestTransfer
        {
            get { return m_reqtransfer; }
            private set { m_reqtransfer = value; }
        }

        [DataMember(IsRequired = true)]
        public string AcceptTransfer
        {
            get { return m_acceptTransfer; }
            private set { m_acceptTransfer = value; }
        }

        [DataMember(IsRequired = true)]
        public string RejectTransfer
        {
            get { return m_RejTransfer; }
            private set { m_RejTransfer = value; }
        }

        [DataMember(IsRequired = true)]
        public string Visitor
        {
            get { return m_Visitor; }
            private set { m_Visitor = value; }
        }

        [DataMember(IsRequired = true)]
        public string EndChat
        {
            get { return m_EndChat; }
            private set { m_EndChat = value; }
        }

        [DataMember(IsRequired = true)]
        public string JoinChat
        {
            get { return m_joinChat; }
            private set { m_joinChat = value; }
        }

        [DataMember(IsRequired = true)]
        public string Coach
        {
            get { return m_coach; }
            private set { m_coach = value; }
        }

        [DataMember(IsRequired = true)]
        public string LeftChat
        {
            get { return m_leftchat; }
            private set { m_leftchat = value; }
        }

        /// <summary>
        /// Holds members from newer contract versions so they survive a round trip, and is left out
        /// of binary serialization.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    };
}
