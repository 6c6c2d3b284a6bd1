/*
 * Loads an XML configuration file into memory, lets callers change values located by fixed XPath
 * patterns, and writes the file back on Save. The two-argument constructor picks the path and
 * loads the document at once: for XmlType.Web_Config it uses Web.config inside the given folder,
 * and otherwise the path itself. The parameterless constructor loads nothing, so XMLDocumentPath
 * and XMLDoc must be set before any other member is used. The Modify methods change only nodes
 * that already exist, and nothing reaches the file until Save.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;


namespace EVMETOR.XSK.Setup
{
    /// <summary>
    /// XML Helper
    /// </summary>
    public class SIXmlHelper
    {
        private string _xmlDocumentPath = string.Empty;
        private XmlDocument _xmlDoc;
        private XmlType _xmlType;

        public string XMLDocumentPath
        {
            get { return _xmlDocumentPath; }
            set { _xmlDocumentPath = value; }
        }

        public XmlDocument XMLDoc
        {
            get { return _xmlDoc; }
            set { _xmlDoc = value; }

        }

        public SIXmlHelper()
        {

        }
        public SIXmlHelper(XmlType xmlType, string xmlPath)
        {
            _xmlType = xmlType;
            if (xmlType == XmlType.Web_Config)
            {
                // For example, xmlPath "C:\site" gives "C:\site\Web.config".
                _xmlDocumentPath = Path.Combine(xmlPath, "Web.config");
            }
            else
            {
                _xmlDocumentPath = xmlPath;
            }

            // Load runs inside the constructor, so a missing or malformed file makes construction
            // itself throw.
            Initialize();

        }


        //取得要操作的XML文件的APPSETTING  
        private void Initialize()
        {
            //创建一个XML对象  
            _xmlDoc = new XmlDocument();
            // With no resolver, external resources such as DTDs are not fetched while the document
            // loads.
            _xmlDoc.XmlResolver = null;
            //加载XML对象  
            _xmlDoc.Load(_xmlDocumentPath);
        }

        public string GetConnectionString(string strKeyName)
        {
            // Only the first add element whose name matches is read; if no element matches, the
            // method returns an empty string.
            string xPath = String.Format("/configuration/connectionStrings/add[@name='{0}']", strKeyName);

            XmlNode node = _xmlDoc.SelectSingleNode(xPath);
            if (node != null)
            {
                return node.Attributes["connectionString"].InnerText;
            }

            return string.Empty;
        }
        public void ModifyWebConfigConnectionString(string keyName,string strValue)
        {
            string xPath = "/configuration/connectionStrings/add[@name='" + keyName + "']";
            // Only the first matching element changes; a name that is absent creates no new entry
            // and leaves the document unchanged.
            XmlNode node = _xmlDoc.SelectSingleNode(xPath);
            if (node != null)
            {
                node.Attributes["connectionString"].InnerText = strValue;
            }

        }

        public void ModifyWebConfigAuthentication(string port)
        {
            string xPath = "/configuration/system.web/authentication/forms";
            // The forms element must exist for this lookup to succeed; if it exists without a name
            // attribute, nothing is changed.
            XmlAttribute node = _xmlDoc.SelectSingleNode(xPath).Attributes["name"];
            if (node != null)
            {
                // For example, port "8080" gives ".star_food_auth_8080", so sites on different
                // ports get distinct forms authentication cookie names.
                node.Value = ".star_food_auth_" + port;
            }
        }

        /// <summary>  
        /// 修改配置文件  
        /// </summary>  
        public void ModifyWebConfigAppSettings(IDictionary<string, string> keyValues)
        {
            // Retrieve the appSettings node.  
            string xPath = "/configuration/appSettings/add[@key='{0}']";
            // Keys that have no matching add element are skipped silently, so only settings
            // already present in the file are updated.
            foreach (var item in keyValues)
            {
                XmlNode node = _xmlDoc.SelectSingleNode(String.Format(xPath, item.Key));
                if (node != null)
                {
                    node.Attributes["value"].InnerText = item.Value;
                }
            }
        }

        /// <summary>  
        /// 修改配置文件  
        /// </summary>  
        public void ModifyWebConfigAppSettings(string key, string value)
        {
            // Retrieve the appSettings node.  
            string xPath = "/configuration/appSettings/add[@key='{0}']";
            XmlNode node = _xmlDoc.SelectSingleNode(String.Format(xPath, key));
            if (node != null)
            {
                node.Attributes["value"].InnerText = value;
            }
        }

        /// <summary>
        /// Setting InnerText replaces all children of a matched element with the text; for an
        /// attribute path it sets the attribute's value.
        /// </summary>
        public void ModifyByXPath(string xpath, string value)
        {
            XmlNode node = _xmlDoc.SelectSingleNode(xpath);
            if (node != null)
            {
                node.InnerText = value;
            }
        }

        public void Save()
        {
            // This overwrites the file at the same path the document was loaded from.
            _xmlDoc.Save(_xmlDocumentPath);
        }


    }
}
