using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace MelneBex
{
    /// <summary>
    /// 多语言: the texts of the current language (App.config "DefaultLanguage", "English" or
    /// "ChineseSimplified"), read from Language\NAME.xml beside the exe:
    ///   &lt;Language&gt;
    ///     &lt;Controls&gt;&lt;Item name="btn_x"&gt;Text&lt;/Item&gt;&lt;/Controls&gt;
    ///     &lt;Messages&gt;&lt;Item key="result_sucess"&gt;Success&lt;/Item&gt;&lt;/Messages&gt;
    ///     &lt;Dicts&gt;&lt;Dict name="BatteryState"&gt;&lt;Item key="bit_0"&gt;Idle&lt;/Item&gt;&lt;/Dict&gt;&lt;/Dicts&gt;
    ///   &lt;/Language&gt;
    /// The file is read once and kept until the language changes. Whatever the file lacks (or a
    /// language without a file) gives "", and the callers then use their Chinese text.
    /// Names and keys are matched exactly.
    /// </summary>
    public static class MultiLanguage
    {
        private static readonly object sync = new object();
        private static string loadedLanguage;
        private static Dictionary<string, string> controlTexts = new Dictionary<string, string>();
        private static Dictionary<string, string> messageTexts = new Dictionary<string, string>();
        private static Dictionary<string, Dictionary<string, string>> dictTexts = new Dictionary<string, Dictionary<string, string>>();

        public static string GetDefaultLanguage()
        {
            return Helper.GetAppConfig("DefaultLanguage");
        }

        /// <summary>
        /// The message text of key; its ToString() is "" when the language has none.
        /// </summary>
        public static object GetTextMsg(string key)
        {
            lock (sync)
            {
                Load();
                return Find(messageTexts, key);
            }
        }

        /// <summary>
        /// The text of item key in the table named table, "" when there is none.
        /// </summary>
        public static string GetDictItemText(string table, string key)
        {
            lock (sync)
            {
                Load();
                Dictionary<string, string> items;
                if (table != null && dictTexts.TryGetValue(table, out items))
                {
                    return Find(items, key);
                }
                return "";
            }
        }

        /// <summary>
        /// The text of the control named controlName, "" when there is none.
        /// </summary>
        public static string GetControlText(string controlName)
        {
            lock (sync)
            {
                Load();
                return Find(controlTexts, controlName);
            }
        }

        /// <summary>
        /// Sets the text of the form, of each control in it (recursively, tab pages included) and
        /// of each item of its tool strips and status strips, by Name, from the current language.
        /// What the language file does not name keeps its text.
        /// </summary>
        public static void LoadLanguage(Form form)
        {
            Dictionary<string, string> texts;
            lock (sync)
            {
                Load();
                texts = controlTexts;
            }
            SetControlTexts(form, texts);
        }

        private static void SetControlTexts(Control control, Dictionary<string, string> texts)
        {
            string text;
            if (texts.TryGetValue(control.Name, out text))
            {
                control.Text = text;
            }
            ToolStrip strip = control as ToolStrip;
            if (strip != null)
            {
                SetItemTexts(strip.Items, texts);
            }
            foreach (Control child in control.Controls)
            {
                SetControlTexts(child, texts);
            }
        }

        private static void SetItemTexts(ToolStripItemCollection items, Dictionary<string, string> texts)
        {
            foreach (ToolStripItem item in items)
            {
                string text;
                if (item.Name != null && texts.TryGetValue(item.Name, out text))
                {
                    item.Text = text;
                }
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null && dropDown.HasDropDownItems)
                {
                    SetItemTexts(dropDown.DropDownItems, texts);
                }
            }
        }

        private static string Find(Dictionary<string, string> texts, string key)
        {
            string text;
            if (key != null && texts.TryGetValue(key, out text))
            {
                return text;
            }
            return "";
        }

        /// <summary>
        /// Reads the file of the current language when it is not the one read last. Called under
        /// the lock; the dictionaries are replaced whole, never changed after they are read.
        /// </summary>
        private static void Load()
        {
            string language = GetDefaultLanguage();
            if (language == loadedLanguage)
            {
                return;
            }
            Dictionary<string, string> controls = new Dictionary<string, string>();
            Dictionary<string, string> messages = new Dictionary<string, string>();
            Dictionary<string, Dictionary<string, string>> dicts = new Dictionary<string, Dictionary<string, string>>();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language", language + ".xml");
            if (language != "" && File.Exists(path))
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                ReadItems(document.SelectNodes("/Language/Controls/Item"), "name", controls);
                ReadItems(document.SelectNodes("/Language/Messages/Item"), "key", messages);
                foreach (XmlElement dict in document.SelectNodes("/Language/Dicts/Dict"))
                {
                    Dictionary<string, string> items = new Dictionary<string, string>();
                    ReadItems(dict.SelectNodes("Item"), "key", items);
                    dicts[dict.GetAttribute("name")] = items;
                }
            }
            controlTexts = controls;
            messageTexts = messages;
            dictTexts = dicts;
            loadedLanguage = language;
        }

        private static void ReadItems(XmlNodeList nodes, string attribute, Dictionary<string, string> texts)
        {
            foreach (XmlElement item in nodes)
            {
                texts[item.GetAttribute(attribute)] = item.InnerText;
            }
        }
    }
}
