/*
 * Builds a list of TutorialPanelData from the Tutorial XML text asset under Resources, with one
 * entry per tutorial element in document order, and can hand each entry to a callback before it is
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 教程资料管理者
/// </summary>
public class TutorialPanelDataManager
{
    #region Public Methods

    public TutorialPanelDataManager()
    {

    }

    #endregion Public Methods

    #region Public Methods

    /// <summary>
    /// 读取XML
    /// </summary>
    public List<TutorialPanelData> LoadXml(Action<TutorialPanelData> eachItem = null)
    {
        List<TutorialPanelData> handbookDataDic = new List<TutorialPanelData>();

        // If the asset is absent or is not a TextAsset, the `as` cast leaves xml null, and reading
        // xml.text then throws.
        TextAsset xml = Resources.Load("Config/Xml/Tutorial") as TextAsset;

        XmlDocument xmldoc = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities referenced by the
        // XML.
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(xml.text);
        XmlNodeList xmlNodeList = xmldoc.GetElementsByTagName("tutorial");
        foreach (XmlElement element in xmlNodeList)
        {
            var tutorialData = new TutorialPanelData();


            // A missing or non-numeric ID or people attribute makes int.Parse throw, which aborts
            // the whole load and returns no list.
            tutorialData.ID = int.Parse(element.GetAttribute("ID"));

            tutorialData.Text = (element.GetAttribute("text"));
            tutorialData.People = int.Parse(element.GetAttribute("people"));

            // The callback runs before Add, so it can change an entry before the entry enters the
            // returned list.
            if (eachItem != null) eachItem(tutorialData);

            handbookDataDic.Add(tutorialData);
        }
        return handbookDataDic;
    }

    #endregion Public Methods
}
