/*
 * Localises the UI and item texts through the LanguageManager singleton. On first launch it picks
 * a language from the system language and saves it; later launches reapply the saved choice, and
 * the menu can switch it at runtime. Each switch rewrites every registered Text from its key. Item
 * name and description keys are built in Start from the item catalogue, and SetItemText resolves
 * them for a given item id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

[System.Serializable]
public class LocalText
{
    public string key;
    public Text text;
}
[System.Serializable]
public class LocalItemText
{
    public string key;
    public string description;
}
public class MyLanguageManager : MonoBehaviour 
{
    public ItemDatabase database;

    /// <summary>
    /// Every entry's text must be assigned, since each language switch writes to it.
    /// </summary>
    public List<LocalText> textContainer = new List<LocalText>();
    /// <summary>
    /// Must already contain at least one entry per catalogue item, because Start fills existing
    /// entries by index and adds none.
    /// </summary>
    public List<LocalItemText> textItemContainer = new List<LocalItemText>();

    void Awake()
    {
        // When the stored language is empty, only the Russian, German, Spanish, Portuguese,
        // Japanese and Turkish system languages change anything. Any other system language keeps
        // the texts as authored and saves no choice, so this check runs again on the next launch.
        if (ZPlayerPrefs.GetString("Lang") == string.Empty)
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                LanguageManager.Instance.ChangeLanguage("ru");
                for (int i = 0; i < textContainer.Count; i++)
                {
                    textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                }
                ZPlayerPrefs.SetString("Lang", "ru");
            }else
                if (Application.systemLanguage == SystemLanguage.German)
                {
                    LanguageManager.Instance.ChangeLanguage("de");
                    for (int i = 0; i < textContainer.Count; i++)
                    {
                        textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                    }
                    ZPlayerPrefs.SetString("Lang", "de");
                }
                else
                    if (Application.systemLanguage == SystemLanguage.Spanish)
                    {
                        LanguageManager.Instance.ChangeLanguage("es");
                        for (int i = 0; i < textContainer.Count; i++)
                        {
                            textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                        }
                        ZPlayerPrefs.SetString("Lang", "es");
                    }
                    else
                        if (Application.systemLanguage == SystemLanguage.Portuguese)
                        {
                            LanguageManager.Instance.ChangeLanguage("pt");
                            for (int i = 0; i < textContainer.Count; i++)
                            {
                                textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                            }
                            ZPlayerPrefs.SetString("Lang", "pt");
                        }
                        else
                            if (Application.systemLanguage == SystemLanguage.Japanese)
                            {
                                LanguageManager.Instance.ChangeLanguage("ja");
                                for (int i = 0; i < textContainer.Count; i++)
                                {
                                    textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                                }
                                ZPlayerPrefs.SetString("Lang", "ja");
                            }
                            else
                                if (Application.systemLanguage == SystemLanguage.Turkish)
                                {
                                    LanguageManager.Instance.ChangeLanguage("tr");
                                    for (int i = 0; i < textContainer.Count; i++)
                                    {
                                        textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                                    }
                                    ZPlayerPrefs.SetString("Lang", "tr");
                                }
        }else
            if(ZPlayerPrefs.GetString("Lang") != "en")
            {
                LanguageManager.Instance.ChangeLanguage(ZPlayerPrefs.GetString("Lang"));
                for (int i = 0; i < textContainer.Count; i++)
                {
                    textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                }
            }
    }

    /// <summary>
    /// Maps the menu index to a language: 0 ru, 1 en, 2 es, 3 de, 4 pt, 5 tr, 6 ja, 7 hi; any other
    /// index does nothing. The menu order differs from the system-language order in Awake, and hi
    /// can only be chosen here.
    /// </summary>
    public void OnChangeLanguage(int lId)
    {
        if(lId == 0)
        {
            LanguageManager.Instance.ChangeLanguage("ru");
            for (int i = 0; i < textContainer.Count; i++)
            {
                textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
            }
            ZPlayerPrefs.SetString("Lang", "ru");
        }
        else
            if(lId == 1)
            {
                // English is applied by saving en and reloading the current scene, so Awake leaves
                // the authored texts untranslated.
                ZPlayerPrefs.SetString("Lang", "en");
                Application.LoadLevel(Application.loadedLevel);
            }
            else
                if(lId == 2)
                {
                    LanguageManager.Instance.ChangeLanguage("es");
                    for (int i = 0; i < textContainer.Count; i++)
                    {
                        textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                    }
                    ZPlayerPrefs.SetString("Lang", "es");
                }else
                    if(lId == 3)
                    {
                        LanguageManager.Instance.ChangeLanguage("de");
                        for (int i = 0; i < textContainer.Count; i++)
                        {
                            textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                        }
                        ZPlayerPrefs.SetString("Lang", "de");
                    }
                    else
                        if(lId == 4)
                        {
                            LanguageManager.Instance.ChangeLanguage("pt");
                            for (int i = 0; i < textContainer.Count; i++)
                            {
                                textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                            }
                            ZPlayerPrefs.SetString("Lang", "pt");
                        }else
                            if(lId == 5)
                            {
                                LanguageManager.Instance.ChangeLanguage("tr");
                                for (int i = 0; i < textContainer.Count; i++)
                                {
                                    textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                                }
                                ZPlayerPrefs.SetString("Lang", "tr");
                            }
                            else
                                if(lId == 6)
                                {
                                    LanguageManager.Instance.ChangeLanguage("ja");
                                    for (int i = 0; i < textContainer.Count; i++)
                                    {
                                        textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                                    }
                                    ZPlayerPrefs.SetString("Lang", "ja");
                                }
                                else
                                    if(lId == 7)
                                    {
                                        LanguageManager.Instance.ChangeLanguage("hi");
                                        for (int i = 0; i < textContainer.Count; i++)
                                        {
                                            textContainer[i].text.text = LanguageManager.Instance.GetTextValue(textContainer[i].key);
                                        }
                                        ZPlayerPrefs.SetString("Lang", "hi");
                                    }
    }

    /// <summary>
    /// Runs after every Awake, so the catalogue is already filled. For example, item 14 gets the
    /// key arrows and the description key arrows desc.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < database.items.Count; i++)
        {
            textItemContainer[i].key = database.items[i].itemName;
            textItemContainer[i].description = database.items[i].itemName + " desc";
        }
    }

    public void SetItemText(int itemId, Text name, Text desc)
    {
        // itemId is used as a list index, which works because catalogue ids equal their positions.
        // Translations come from whichever language was set last.
        name.text = LanguageManager.Instance.GetTextValue(textItemContainer[itemId].key);
        desc.text = LanguageManager.Instance.GetTextValue(textItemContainer[itemId].description);
    }
}
