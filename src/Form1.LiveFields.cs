/*
 * Holds the form's live-reading display controls: status-bar labels, list views, a cell grid, text
 * boxes, value labels and an SOC ellipse. ClearFormShowInfo resets them all to an empty state.
 * Text controls get empty strings, the ellipse value drops to zero, and list and grid rows are
 * removed. It then calls eight further Clear helpers in a fixed order. Every control is touched
 * directly, so the method must run on the thread that created the form.
 */
using System.Windows.Forms;

namespace MelneBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// ClearFormShowInfo dereferences each of these fields without a null check, so all of them
        /// must be created and assigned before it is called.
        /// </summary>
        private ToolStripStatusLabel tss_softversion;
        private ToolStripStatusLabel tss_authlv;
        private AntUserControl.DoubleBufferListView lv_warning;
        private AntUserControl.DoubleBufferListView lv_protect;
        private AntUserControl.DoubleBufferListView wd_list;
        private AntUserControl.DoubleBufferDataGridView dgv_CellList;
        private System.Windows.Forms.TextBox txt_SocId;
        private System.Windows.Forms.Label lb_CurrAuthLv;
        private AntUserControl.TextBoxRegex txt_lv6Auth;
        private ToolStripStatusLabel tts_hdversion;
        private AntUserControl.TextBoxRegex txtBmsVersion;
        private System.Windows.Forms.Label lbl_Pack_Power;
        private System.Windows.Forms.Label lbl_yc;
        private System.Windows.Forms.Label lbl_pj;
        private System.Windows.Forms.Label lbl_zd;
        private System.Windows.Forms.Label lbl_zg;
        private System.Windows.Forms.Label lbl_zy;
        private System.Windows.Forms.Label lbl_dl;
        private System.Windows.Forms.Label lbl_fdsysj;
        private System.Windows.Forms.Label lbl_sccdjg;
        private System.Windows.Forms.Label lbl_bccdsc;
        private System.Windows.Forms.Label lbl_dccmsy;
        private System.Windows.Forms.Label lbl_ljcdrl;
        private System.Windows.Forms.Label lbl_mos;
        private System.Windows.Forms.Label lbl_fdMOS;
        private System.Windows.Forms.Label lbl_cdMOS;
        private System.Windows.Forms.Label lbl_syrl;
        private System.Windows.Forms.Label lbv_Physics_AH;
        private System.Windows.Forms.Label lbl_dczt;
        private System.Windows.Forms.Label lbl_jhzt;
        private System.Windows.Forms.Label lbVoltage_DIS_MOS_Value;
        private System.Windows.Forms.Label lbVoltage_CH_MOS_Value;
        private System.Windows.Forms.Label lbVoltage_DS_Value;
        private System.Windows.Forms.Label lbl_ljcdsj;
        private System.Windows.Forms.Label lbl_ljfdrl;
        private System.Windows.Forms.Label lbl_ljfdsj;
        private System.Windows.Forms.Label lbl_zxh;
        private ToolStripStatusLabel tss_packtype;
        /// <summary>
        /// This is the one field reset through a numeric Value rather than text, and clearing sets
        /// that value to 0.
        /// </summary>
        private MelneBex.UserControl.UCProcessEllipse SOCProcessEllipse;

        /// <summary>
        /// Blanking a display here does not alter whatever data produced it, so the next update
        /// simply writes over the empty controls.
        /// </summary>
        public void ClearFormShowInfo()
        {
            txt_SocId.Text = "";
            txt_lv6Auth.Text = "";
            lb_CurrAuthLv.Text = "";
            tss_authlv.Text = "";
            tss_softversion.Text = "";
            tts_hdversion.Text = "";
            tss_packtype.Text = "";
            txtBmsVersion.Text = "";
            SOCProcessEllipse.Value = 0;
            lbl_zy.Text = "";
            lbl_dl.Text = "";
            lbl_Pack_Power.Text = "";
            lbl_zg.Text = "";
            lbl_zd.Text = "";
            lbl_pj.Text = "";
            lbl_yc.Text = "";
            lbl_mos.Text = "";
            lbl_zxh.Text = "";
            lbVoltage_DS_Value.Text = "";
            lbVoltage_DIS_MOS_Value.Text = "";
            lbVoltage_CH_MOS_Value.Text = "";
            lbl_cdMOS.Text = "";
            lbl_fdMOS.Text = "";
            lbl_jhzt.Text = "";
            lbl_dczt.Text = "";
            lbl_syrl.Text = "";
            lbv_Physics_AH.Text = "";
            lbl_ljfdsj.Text = "";
            lbl_ljcdsj.Text = "";
            lbl_ljfdrl.Text = "";
            lbl_ljcdrl.Text = "";
            lbl_dccmsy.Text = "";
            lbl_fdsysj.Text = "";
            lbl_bccdsc.Text = "";
            lbl_sccdjg.Text = "";
            // ListView Items.Clear removes rows but keeps the column headers, so these lists can
            // be refilled directly without rebuilding their columns.
            lv_protect.Items.Clear();
            lv_warning.Items.Clear();
            // DataGridView Rows.Clear works only while the grid has no DataSource, because a bound
            // grid throws on this call.
            dgv_CellList.Rows.Clear();
            wd_list.Items.Clear();
            // The remaining reset is handed to these helpers, which run only after every control
            // listed above has been blanked.
            ClearDycsText();
            ClearWdText();
            ClearDlText();
            ClearJhcsText();
            ClearDcbcsText();
            ClearXtcsText();
            ClearOtherParm();
            ClearCscs();
        }
    }
}
