/*
 * Loads localized strings into the shared GlobalData.langDictionary and looks them up by key. The
 * strings come either from an XML asset named "Languages" in Resources or from a per-language text
 * asset. changeLanguage passes the name of the static language value to getXmlLanguageData as an
 * XML tag. That method clears the dictionary and refills it from the tag's child elements. Missing
 * keys return an empty string. Integers can also be rewritten digit by digit into a font-specific
 * character form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LanguageManager
{
    /// <summary>
    /// Holds the same dictionary object as GlobalData, so Clear and Add here change what the static
    /// getLanguageValues reads.
    /// </summary>
    Dictionary<string, string> langDictionary = GlobalData.langDictionary;
    public List<string> languagesList = new List<string>();
    string currentLanguage = "English";
    /// <summary>
    /// Read once during construction, so the "Languages" text asset must exist when the manager is
    /// created.
    /// </summary>
    string strXmlData = (Resources.Load("Languages") as TextAsset).text;

    public static Languages language;

    public void changeLanguage()
    {
        getXmlLanguageData(language.ToString());
    }

    /// <summary>
    /// Load Language reference from Text files in Resources.
    /// </summary>
    void loadLangFromTxtFiles(string strLanguage)
    {

        langDictionary.Clear();

        // Each line splits on '-': the key is the text before the first dash and the value is the
        // next segment, so "play-Play-Now" yields key "play", value "Play".
        string strFileData = (Resources.Load("Languages/" + strLanguage) as TextAsset).text;
        string[] lines = Regex.Split(strFileData, System.Environment.NewLine);
        foreach (string line in lines)
        {

            string[] splitData = line.Split('-');

            // Add throws if two lines share a key.
            langDictionary.Add(splitData[0], splitData[1]);
        }
    }
    public string getLangVal(string keyLang)
    {
        if (langDictionary.ContainsKey(keyLang))
        {
            return langDictionary[keyLang];
        }
        else
        {
            return "";
        }
    }

    void loadLangList()
    {
        XmlReader xmlReader = XmlReader.Create(new StringReader(strXmlData));
        XmlDocument doc = new XmlDocument();
        doc.Load(xmlReader);
        XmlNodeList allNodeLIstParent = doc.GetElementsByTagName("LangList");
        // Only the first LangList element is read.
        XmlNodeList nodesParent = allNodeLIstParent[0].ChildNodes;

        for (int i = 0; i < nodesParent.Count; i++)
        {
            if (nodesParent[i].NodeType == XmlNodeType.Element)
            {
                // languagesList is never cleared, so calling this again appends the names a second
                // time.
                languagesList.Add(nodesParent[i].ChildNodes[0].InnerText);
            }
        }
    }


    void getXmlLanguageData(string strLang)
    {
        // With empty XML data the dictionary keeps its previous contents.
        if (strXmlData != "")
        {
            langDictionary.Clear();
            XmlReader xmlReader = XmlReader.Create(new StringReader(strXmlData));
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlReader);
            XmlNodeList allNodeLIstParent = doc.GetElementsByTagName(strLang);
            XmlNodeList nodesParent = allNodeLIstParent[0].ChildNodes;

            for (int i = 0; i < nodesParent.Count; i++)
            {
                if (nodesParent[i].NodeType == XmlNodeType.Element)
                {
                    // Each element's tag name becomes the key and its first child's text the
                    // value, so a repeated tag throws on Add.
                    langDictionary.Add(nodesParent[i].Name, nodesParent[i].ChildNodes[0].InnerText);
                }
            }
        }

    }

    public void showLanguageDorpDownList()
    {
    }

    public void ChangeToSelectedLanguage(Text selectedListItemTxt)
    {
    }



    /// <summary>
    /// return values from GlobalData.langDictionary, holds current slected language tag values
    /// </summary>
    public static string getLanguageValues(string keyLang)
    {
        if (GlobalData.langDictionary.ContainsKey(keyLang))
        {
            return GlobalData.langDictionary[keyLang];

        }
        else
        {
            return "";
        }
    }
    public static string getNumbersInGujaratiFont(int value)
    {
        string finalValue = "";
        string v = value.ToString();
        for (int i = 0; i < v.Length; i++)
        {
            // Only digits map to characters, so a minus sign is dropped: -12 yields just the
            // characters for 1 and 2.
            finalValue += getGujaratiUnicodeValue(v[i]);
        }
        return finalValue;
    }


    static string getGujaratiUnicodeValue(char value)
    {
        string v = "";
        switch (value)
        {
            #region For Gujarati Font

            case '0': v = "Ò"; break;
            case '1': v = "Ó"; break;
            case '2': v = "Ô"; break;
            case '3': v = "Õ"; break;
            case '4': v = "Ö"; break;
            case '5': v = "×"; break;
            case '6': v = "Ø"; break;
            case '7': v = "Ù"; break;
            case '8': v = "Ú"; break;
            case '9': v = "Û"; break;
                #endregion


        }
        // Any character without a case returns the empty string.
        return v;

    }

}
