using System.Linq;
using System.Windows.Forms;
using MelneBex.Forms;
using Xunit;

namespace MelneBex.Tests
{
    /// <summary>
    /// Access levels and passwords through Form1 against the board (level 3 password 34567890).
    /// </summary>
    public class AuthTests
    {
        [Fact]
        public void LevelThreeLoginLetsTheLevelOnePasswordBeSetThatLevelOneMayNotWrite()
        {
            string encrypt = Helper.GetAppConfig("StringEncrypt");
            string saved = Helper.GetAppConfig("PwdAuthLv1");
            using (var s = new BoardSession())
            {
                var password = s.Get<TextBox>("txt_lv1Auth");
                var login = s.Get<TextBox>("txt_alltime_auth3");
                ushort[] store = s.Get<ushort[]>("UART3_BUF_PARAM");
                try
                {
                    Helper.UpdateAppConfig("StringEncrypt", "true");
                    password.Text = "11223344";
                    s.Click("btn_SetLv1Auth_Click");
                    s.Assert(() => Tip() == "权限不够", "write refused at level 1");

                    login.Text = "34567899";
                    s.Click("btn_Lv3AuthVerify_Click");
                    s.Assert(() => Tip() == "密码错误", "wrong password refused");
                    Assert.Equal("1", s.Get<Label>("lb_CurrAuthLv").Text);

                    login.Text = "34567890";
                    s.Click("btn_Lv3AuthVerify_Click");
                    s.Assert(() => s.Get<Label>("lb_CurrAuthLv").Text == "3", "level 3 shown");
                    Assert.Equal("3", s.Get<ToolStripItem>("tss_authlv").Text);

                    s.Click("btn_SetLv1Auth_Click");
                    s.Assert(() => store[165] == 0x3131 && Tip() == "正常", "board stored the new password");
                    Assert.Equal(DESEncrypt.Encrypt("11223344"), Helper.GetAppConfig("PwdAuthLv1"));
                }
                finally
                {
                    password.Text = "12345678";
                    s.Click("btn_SetLv1Auth_Click");
                    s.Assert(() => store[165] == 0x3231, "board password restored");
                    Helper.UpdateAppConfig("StringEncrypt", encrypt);
                    Helper.UpdateAppConfig("PwdAuthLv1", saved);
                }
            }
        }

        private static string Tip()
        {
            var tip = Application.OpenForms.OfType<FrmTips>().LastOrDefault();
            return tip == null ? null : tip.Controls["lblMsg"].Text;
        }
    }
}
