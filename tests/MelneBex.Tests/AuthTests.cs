using System.Windows.Forms;
using Xunit;

namespace MelneBex.Tests
{
    /// <summary>
    /// Access levels through Form1 against the board (level 2 password 23456789, level 4 45678901).
    /// </summary>
    public class AuthTests
    {
        [Fact]
        public void AuthorizeLogsInWithTheRightPasswordAndStoresItAndAWrongOneChangesNothing()
        {
            // The config values are kept so the finally block can put them back, because a
            // successful login overwrites PwdAuthLv2.
            string saved2 = Helper.GetAppConfig("PwdAuthLv2");
            string saved4 = Helper.GetAppConfig("PwdAuthLv4");
            using (var s = new BoardSession())
            {
                try
                {
                    s.Get<TextBox>("txt_lv4Auth").Text = "99999999";
                    s.Click("btn_SetLv4Auth_Click");
                    s.Assert(() => BoardSession.Tip() == "密码错误", "wrong password refused");
                    Assert.Equal("1", s.Get<Label>("lb_CurrAuthLv").Text);

                    s.Get<TextBox>("txt_lv2Auth").Text = "23456789";
                    s.Click("btn_SetLv2Auth_Click");
                    s.Assert(() => s.Get<Label>("lb_CurrAuthLv").Text == "2", "level 2 shown");
                    Assert.Equal("2", s.Get<ToolStripItem>("tss_authlv").Text);
                    Assert.Equal("23456789", Helper.GetAppConfig("PwdAuthLv2"));

                    s.Get<TextBox>("txt_alltime_auth4").Text = "45678901";
                    s.Click("btn_Lv4AuthVerify_Click");
                    s.Assert(() => s.Get<Label>("lb_CurrAuthLv").Text == "4", "board's level-4 password unchanged");
                }
                finally
                {
                    Helper.UpdateAppConfig("PwdAuthLv2", saved2);
                    Helper.UpdateAppConfig("PwdAuthLv4", saved4);
                }
            }
        }
    }
}
