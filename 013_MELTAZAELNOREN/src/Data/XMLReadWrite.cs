using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Read and write config.xml or service.xml
	/// </summary>
	public class XMLReadWrite
	{
		/// <summary>
		/// Holds the loaded or created document; null until LoadXml succeeds or CreateXMLDocument runs, and
		/// every accessor returns a default while it is null.
		/// </summary>
		private XmlDocument xmlDoc;
		private string xmlDocFileName;
		private string currentUserConfigPath;
		public XMLReadWrite()
		{
			this.xmlDoc = null;
			this.xmlDocFileName = string.Empty;
            // Resolved once at construction; Application.UserAppDataPath also creates the folder
            // if it does not exist.
            this.currentUserConfigPath = Path.GetFullPath(Application.UserAppDataPath);
		}

		/// <summary>
		/// Load XMLDoc of specified filename.
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadXml(string fileName)
		{
			if(this.xmlDoc == null)
			{
				this.xmlDoc = new XmlDocument();
			}
			// Clears any earlier content so a reload does not append to the previous document.
			this.xmlDoc.RemoveAll();
			this.xmlDocFileName = fileName;
			XmlTextReader reader = new XmlTextReader(fileName);
			// A null resolver stops the reader from fetching external DTDs or entities named in
			// the file.
			reader.XmlResolver = null;
			reader.WhitespaceHandling = WhitespaceHandling.None;
			// Runs outside the try, so a missing or malformed file throws to the caller here
			// rather than being swallowed.
			reader.MoveToContent();
			try
			{
				this.xmlDoc.Load(reader);
			}
			catch(Exception ex)
			{
				// Load failures drop the document, so later reads return defaults and saves
				// leave the file untouched.
				string exMessage = ex.Message;
				this.xmlDoc = null;
			}
			finally 
			{
				if(reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Create XmlDocument with specified root node name.
		/// </summary>
		/// <param name="rootNodeName"></param>
		/// <param name="fileName"></param>
		public void CreateXMLDocument(string rootNodeName, string fileName)
		{
			this.xmlDoc = new XmlDocument();
			this.xmlDocFileName = fileName;
			XmlElement rootNode = this.xmlDoc.CreateElement(rootNodeName);
			this.xmlDoc.AppendChild(rootNode);
		}

		/// <summary>
		/// Retrieves specified node.
		/// </summary>
		/// <param name="nodeName"></param>
		/// <returns></returns>
		public XmlNode GetNode(string nodeName)
		{
			XmlNode tempNode = null;
			if(this.xmlDoc != null)
			{
				XmlNode rootNode = this.xmlDoc.DocumentElement;
				try
				{
					if (nodeName.Length > 0)
					{
						// nodeName is an XPath step, so the first matching element at any depth
						// under the root is returned, not only a direct child.
						tempNode = rootNode.SelectSingleNode("descendant::" + nodeName);
					}
					else
					{
						// An empty name returns the root element itself.
						tempNode = rootNode;
					}
				}
				catch(Exception ex)
				{
					// Invalid XPath or an empty document ends up here and yields null.
					string exMessage = ex.Message;
				}
			}
			return tempNode;
		}

		/// <summary>
		/// Adds new node to existing node.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="newNodeName"></param>
		/// <param name="innerText"></param>
		/// <returns></returns>
		public bool AddNode(string parentNode, string newNodeName, string innerText)
		{
			bool returnValue = false;
			if(this.xmlDoc != null)
			{
				XmlNode rootNode = this.xmlDoc.DocumentElement;
				try
				{
					// If no parent matches, AppendChild on null throws and the method returns
					// false with nothing added.
					XmlNode tempNode = rootNode.SelectSingleNode("descendant::" + parentNode);
					XmlElement childNode = this.xmlDoc.CreateElement(newNodeName);
					childNode.InnerText = innerText;
					tempNode.AppendChild(childNode);
					returnValue = true;
				}
				catch(Exception ex)
				{
					string exMessage = ex.Message;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Retrieves InnerText of specified node.
		/// </summary>
		/// <param name="nodeName"></param>
		/// <returns></returns>
		public string GetNodeInnerText(string nodeName)
		{
			string returnValue = string.Empty;
			if(this.xmlDoc != null)
			{
				XmlNode rootNode = this.xmlDoc.DocumentElement;
				try
				{
					XmlNode tempNode = rootNode.SelectSingleNode("descendant::" + nodeName);
					// A missing node throws here and the method returns string.Empty, which cannot
					// be told apart from a node with empty text.
					returnValue = tempNode.InnerText;
				}
				catch(Exception ex)
				{
					string exMessage = ex.Message;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Sets Innertext of specified node.
		/// </summary>
		/// <param name="innerText"></param>
		/// <param name="nodeName"></param>
		public void SetNodeInnerText(string innerText, string nodeName)
		{
			if(this.xmlDoc != null)
			{
				XmlNode rootNode = this.xmlDoc.DocumentElement;
				try
				{
					XmlNode tempNode = rootNode.SelectSingleNode("descendant::" + nodeName);
					// Setting text on a missing node fails silently; no node is created.
					tempNode.InnerText = innerText;
				}
				catch(Exception ex)
				{
					string exMessage = ex.Message;
				}
			}
		}

		/// <summary>
		/// Saves opened xml document.
		/// </summary>
		/// <param name="fileName"></param>
		public void SaveXmlDoc(string fileName)
		{
			if(this.xmlDoc != null)
			{
				// An empty name saves back to the file last loaded or created; a null name throws.
				if(fileName.Length == 0)
				{
					fileName = this.xmlDocFileName;
				}
        this.xmlDoc.Save(fileName);
			}
		}

		/// <summary>
		/// Full user config path, without filename.
		/// </summary>
		public string CurrentUserConfigPath
		{
			get { return currentUserConfigPath; }  
		}
	}
}
