using System.Linq;
using System.Windows.Forms;
using AntUserControl;
using MelneBex.Forms;
using Xunit;

namespace MelneBex.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void SavedEnglishRelabelsAtStartWithEnglishMessagesAndChineseRestoresThem()
        {
            string saved = Helper.GetAppConfig("DefaultLanguage");
            // Form1_Load shows a modal box when the map finds no network; close it.
            var closer = new Timer { Interval = 100 };
            closer.Tick += (o, e) => Application.OpenForms.Cast<Form>().Where(f => f.Text == "GMap.NET Demo").ToList().ForEach(f => f.Close());
            try
            {
                Helper.UpdateAppConfig("DefaultLanguage", "English");
                using (var s = new BoardSession(connect: false))
                {
                    closer.Start();
                    s.Form.Show();
                    Assert.True(s.Get<RadioButton>("rbEnglish").Checked);
                    Assert.Equal("Voltage", s.Get<TabPage>("tabPage2").Text);
                    Assert.Equal("Cell OV protection (V)", s.Form.Controls.Find("cap_txt_CELL_OV_Protect", true)[0].Text);
                    s.Get<TextBoxRegex>("txt_SPBaudRate1").Text = "x";
                    s.Click("btn_cjcs_All_write_Click");
                    FrmTips tip = null;
                    s.Assert(() => (tip = Application.OpenForms.OfType<FrmTips>().FirstOrDefault()) != null, "input error shown");
                    Assert.Equal("The value entered is not valid", tip.Controls["lblMsg"].Text);
                    tip.Close();

                    s.Get<RadioButton>("rbChineseSimplified").Checked = true;
                    Assert.Equal("ChineseSimplified", MultiLanguage.GetDefaultLanguage());
                    Assert.Equal("电压参数", s.Get<TabPage>("tabPage2").Text);
                }
            }
            finally
            {
                closer.Dispose();
                Helper.UpdateAppConfig("DefaultLanguage", saved);
            }
        }
    }
}
