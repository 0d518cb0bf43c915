/*
 * Parses the assigned XML text asset in Start and stores in Text the inner text of the last child
 * of a Text element whose id attribute equals MessageID. With several matches the last one wins,
 * and with none Text is left unchanged.
 */
using UnityEngine;
using System.Xml;

public class XMLcontroller : MonoBehaviour
{
    public TextAsset XMLDocument;
    public string XmlDocumentName;
    public string MessageID;
    public string Text;
    public XmlNodeList MessagesList;
    public XmlDocument xmlDoc;
    public XmlNode root;

    // Start is called before the first frame update
    void Start()
    {
        xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(XMLDocument.text);
        root = xmlDoc.DocumentElement;
        string parseString = "//Text[@id='" + MessageID + "']";
        MessagesList = root.SelectNodes(parseString);
        foreach(XmlNode node in MessagesList)
        {
            Text = node.LastChild.InnerText;
        }
    }
}
