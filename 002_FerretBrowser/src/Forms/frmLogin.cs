/*
 * Runs a phone-number login window in which the user enters a phone number, a picture captcha and
 * a six-digit code requested by SMS, and a successful server reply stores the login and notifies
 * listeners. The constructor reads the stored IsLogin flag and wires the login button either to
 * the login path or to the logout path. Both server calls AES-encrypt a JSON parameter built from
 * the phone and code boxes, post it as a query value and parse a JSON result. One timer limits SMS
 * requests to one per 60 seconds, and another types a tip into the banner one character at a time.
 */
using System;
using Helper;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading.Tasks;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FerretBrowser.entity;
using FerretBrowser.MyHelper;
using HelperBean;
using FerretBrowser.Common;


namespace FerretBrowser.Forms
{
    public class frmLogin : TabParentForm
    {
        /// <summary>
        /// Set only by CreateActiveCode to six random digits; the login parameter takes the code
        /// from txtActiveCode instead.
        /// </summary>
        private string mActiveCode = "";
        public delegate void LoginDelegate(string strUserName);
        /// <summary>
        /// Filled by GetLoginParam from the trimmed phone box, so it holds the number sent with the
        /// latest request; LoginAndWait stores it and passes it to OnLogin.
        /// </summary>
        private string mUserName;
        public LoginDelegate OnLogin;
        public LoginDelegate OnLogOut;
        /// <summary>
        /// Replaced on every InitYzm call; its Text is the captcha answer and its Image is shown on
        /// the captcha box's button.
        /// </summary>
        private YZMHelper yzmHelper = new YZMHelper();

        private IContainer components;
        private ButtonX btnClose;
        private PictureBox pictureBox;
        private BalloonTip balloonTip;
        private LabelX lblTips;
        private System.Windows.Forms.Timer timer;
        private PictureBox pictureBox1;
        private TextBoxX txtPhone;
        private TextBoxX txtActiveCode;
        private ButtonX btnLogin;
        private TextBoxX textYzm;
        private System.Windows.Forms.Timer timerSixty;

        public frmLogin()
        {
            InitializeComponent();
            InitByLoginState();
            btnClose.MoveToRightTop();
            btnClose.BringToFront();
        }


        /// <summary>
        /// A missing IsLogin key reads as "", so any value other than "1" counts as logged out.
        /// Removing the handler before adding it keeps exactly one attached if this runs again,
        /// because removing an unattached handler does nothing.
        /// </summary>
        private void InitByLoginState()
        {

            bool IsLogin = GlobalConfig.ReadKey("IsLogin", "") == "1";
            var strUser = GlobalConfig.ReadKey("UserName");
            if (!IsLogin)
            {
                InitYzm();
                txtPhone.Text = GlobalConfig.ReadKey("UserName");
                // InitializeComponent attaches no Click handler to btnLogin, so this method is the
                // only place the button gets one.
                btnLogin.Click-=btnLogin_Click;
           
                btnLogin.Click += btnLogin_Click;
                return;
            }
            txtPhone.Text = strUser;
            textYzm.Enabled = false;
            txtActiveCode.Enabled = false;
            txtPhone.Enabled = false;
            btnLogin.Text = "退出登录(&O)";
            btnLogin.Click-=btnLogin_Click;

            btnLogin.Click += BtnLogout_Click;
        }

        /// <summary>
        /// IsLogin is cleared only when the user presses OK, but the form is disposed either way,
        /// so Cancel also closes it.
        /// </summary>
        private void BtnLogout_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("登出后，书签无法云同步。您确定要登出吗？", "退出登录", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
            {
                GlobalConfig.WriteKey("IsLogin", "0");

            }
            this.Dispose(true);
        }
        private void SaveLogout()
        {

        }
        private void InitYzm()
        {
            // A new helper gives a new image and answer, so any earlier captcha answer stops
            // matching.
            yzmHelper = new YZMHelper();
            textYzm.Text = "";
            // Detaching first stops handlers from stacking when this runs from the refresh
            // button's own click.
            textYzm.ButtonCustomClick-=TextYzm_ButtonCustomClick;

            textYzm.ButtonCustomClick += TextYzm_ButtonCustomClick;
            textYzm.ButtonCustom.Image = yzmHelper.Image;
            textYzm.ButtonCustom.Text = "";
        }

        private void TextYzm_ButtonCustomClick(object sender, EventArgs e)
        {
            InitYzm();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {

            this.Close();
            this.Dispose();

        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            // Reparenting onto the banner picture makes the Transparent backgrounds show the
            // banner image instead of the form.
            btnClose.Parent = pictureBox;
            btnClose.BackColor = System.Drawing.Color.Transparent;
            lblTips.Parent = pictureBox;
            lblTips.BackColor = System.Drawing.Color.Transparent;
            lblTips.ForeColor = System.Drawing.Color.White;
            lblTips.Text = "";
            lblTips.BringToFront();
        }

        int tipLen = 0;
        private string tips = $"告诉你一个秘密啊\r\n登录里讯有惊喜…\r\n书签同步 永不丢失… ";
        /// <summary>
        /// With tip length L, the tick that shows L-1 characters leaves tipLen at L and sets 1200
        /// ms, so the whole text appears after a longer pause. That tick raises tipLen to L+1,
        /// which wraps to 1, and 300 ms later the text restarts from one character.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            lblTips.Text = tips.Substring(0, tipLen++);
            tipLen = tipLen > tips.Length ? 1 : tipLen;
            timer.Interval = tipLen == tips.Length ? 1200 : 300;
        }
        /// <summary>
        /// On success it sets the global login state, raises OnLogin with the phone number and
        /// disposes the form. On failure the form stays open for another try.
        /// </summary>
        private async void LoginAndWait()
        {
            bool status = await SendLoginCmd();

            CreateBalloon(status ? "登录成功！" : "登录失败，请检查动态密码。", null, 3, eBallonStyle.BalloonAlignCenter);
            if (status)
            {
                GlobalConfig.IsLogin = true;
                GlobalConfig.UserName = mUserName;
                OnLogin?.Invoke(mUserName);
                this.Dispose(true);
            }
        }

        /// <summary>
        /// Checks run in order: phone, captcha, code length. The first failure shows a balloon at
        /// that field and stops. A captcha mismatch also clears the box and draws a new image.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (!txtPhone.Text.IsPhoneNumber())
            {
                CreateBalloon("手机号不正确，请重新输入", txtPhone);
                txtPhone.Focus();
                return;
            }

            // An exact, case-sensitive string comparison.
            if (yzmHelper.Text != textYzm.Text)
            {
                CreateBalloon("验证码不正确，请重新输入", textYzm);
                textYzm.Focus();
                textYzm.Text = "";
                InitYzm();
                return;
            }

            // Only the trimmed length is checked here, not whether the characters are digits.
            if (txtActiveCode.Text.Trim().Length != 6)
            {
                CreateBalloon("动态不正确，请重新输入", txtActiveCode);
                txtActiveCode.Focus();
                return;
            }

            LoginAndWait();


        }

        /// <summary>
        /// Reports its outcome only through a centered balloon. An exception from encryption, the
        /// request or parsing ends the method with no message.
        /// </summary>
        private async Task<bool> SendSms()
        {
            bool status = false;
            try
            {
                var paramStr = AesUtils.Encrypt(GetLoginParam());
                // The encrypted parameter travels in the query string, so it is percent-escaped.
                // The request body is empty.
                var r = HttpRequestHelper.HttpPostRequestAsync(GlobalConfig.RemoteConfig.getApiUrl() + "SendSms?Params=" + Uri.EscapeDataString(paramStr), "");
                var content = await r;
                var rs = content;
                var cmd = JsJsonHelper.JSONToObject<ResultBean>(rs);
                if (cmd?.resultCode == 200)
                {
                    CreateBalloon("动态密码已经下发，请在手机上查看", null, 3, eBallonStyle.BalloonAlignCenter);
                }
                else
                {
                    CreateBalloon("动态密码发送失败，请检查手机号码", null, 3, eBallonStyle.BalloonAlignCenter);
                }



            }
            catch (Exception)
            {

            }
            return status;

        }

        /// <summary>
        /// Returns true only when resultCode is 200 and resultType is 20. It then decrypts the user
        /// field and saves it under LoginUser. Any exception returns false, which LoginAndWait
        /// shows as a failed login.
        /// </summary>
        private async Task<bool> SendLoginCmd()
        {
            bool status =false;
            try
            {
                var paramStr = AesUtils.Encrypt(this.GetLoginParam());
                var r = HttpRequestHelper.HttpPostRequestAsync(GlobalConfig.RemoteConfig.getApiUrl() + "Login?Params=" + Uri.EscapeDataString(paramStr), "");
                var content = await r;
                var rs = content;
                var cmd = JsonHelper.JsonStringToObj<ResultBean>(rs);
                if (cmd?.resultCode == 200 && cmd != null && cmd.resultType == 20)
                {
                    //cmd.user 是加密的，解开后是loginUser。
                    var loginUser = AesUtils.Decrypt(cmd.user, null);
                    GlobalConfig.WriteKey("LoginUser", loginUser);
                    status = true;
                }
            }
            catch (Exception)
            {

            }
            return status;

        }
        private string CreateActiveCode()
        {
            mActiveCode = Rand.Number(6);
            return mActiveCode;
        }
        /// <summary>
        /// As a side effect it sets mUserName. If building or serializing the bean throws, it
        /// returns an empty string.
        /// </summary>
        private string GetLoginParam()
        {
            string param = "";
            var p = ParamBean.CreateBean();
            try
            {
                p.phoneNum = txtPhone.Text.Trim();
                mUserName = p.phoneNum;
                p.VerifyCode = txtActiveCode.Text.Trim();
                param = JsonHelper.ObjToJsonString(p);
            }
            catch (Exception)
            {
            }
            return param;
        }

        private void txtPhone_TextChanged(object sender, EventArgs e)
        {
            var s = txtPhone.Text;
            // The check symbol is visible only while the text is a valid phone number.
            txtPhone.ButtonCustom.Visible = s.IsPhoneNumber();
            if (txtPhone.ButtonCustom.Visible)
            {
                txtPhone.ButtonCustom.Symbol = "\xF00C";
            }

        }

        private void txtPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Every key except digits and backspace (character code 8) is swallowed.
            if (!char.IsNumber(e.KeyChar) && e.KeyChar != 08)
                e.Handled = true;
        }

        private int Seconds = 60;
        /// <summary>
        /// Repeats the phone and captcha checks used by login. It then starts the countdown and
        /// disables the button. SendSms is not awaited, so the handler returns while the request
        /// runs.
        /// </summary>
        private void txtActiveCode_ButtonCustomClick(object sender, EventArgs e)
        {
            if (!txtPhone.Text.IsPhoneNumber())
            {
                CreateBalloon("手机号不正确，请重新输入", txtPhone);
                txtPhone.Focus();
                return;
            }

            if (yzmHelper.Text != textYzm.Text)
            {
                CreateBalloon("验证码不正确，请重新输入", textYzm);
                textYzm.Focus();
                textYzm.Text = "";
                InitYzm();
                return;
            }

            Seconds = 60;
            timerSixty.Enabled = true;
            txtActiveCode.ButtonCustom.Enabled = false;
            SendSms();


        }

        /// <summary>
        /// With a control, the balloon is anchored to it. With null, it is shown on the banner. A
        /// close button appears only for a non-default style, so field-error balloons rely on
        /// auto-close.
        /// </summary>
        private LxBalloon CreateBalloon(string text, Control control, int AutoCloseTimeOut = 3, eBallonStyle style = 0)
        {
            LxBalloon balloon = new LxBalloon();

            balloon.AutoClose = true;
            balloon.AutoCloseTimeOut = AutoCloseTimeOut;
            balloon.Text = text;
            balloon.Style = style;
            balloon.ShowCloseButton = style != 0;
            if (control != null)
            {
                balloon.Show(control);
            }
            else
            {
                balloon.StartPosition = FormStartPosition.CenterParent;
                balloon.Show(pictureBox);

            }
            balloon.Closed += Balloon_Closed;
            return balloon;
        }

        private void Balloon_Closed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starting at 60, the first tick shows "60秒" and leaves 59. The tick that shows "1秒"
        /// leaves 0, which stops the timer and re-enables the button under the retry label. That
        /// makes 60 ticks at 1000 ms each.
        /// </summary>
        private void timerSixty_Tick(object sender, EventArgs e)
        {
            var wcb = textYzm.ButtonCustom.ItemReference;

            txtActiveCode.ButtonCustom.Text = $"{Seconds--}秒";
            timerSixty.Enabled = Seconds > 0;

            txtActiveCode.ButtonCustom.Enabled = Seconds <= 0;
            if (txtActiveCode.ButtonCustom.Enabled)
            {
                txtActiveCode.ButtonCustom.Text = $"重新获取(&S)";

            }

        }

        /// <summary>
        /// The components container owns both timers, so disposing the form also disposes them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tip timer starts enabled at 300 ms, so the banner animation runs from construction.
        /// timerSixty stays disabled until a code is requested.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnClose = new ButtonX();
            this.pictureBox = new PictureBox();
            this.lblTips = new LabelX();
            this.balloonTip = new BalloonTip();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new PictureBox();
            this.txtActiveCode = new TextBoxX();
            this.textYzm = new TextBoxX();
            this.txtPhone = new TextBoxX();
            this.btnLogin = new ButtonX();
            this.timerSixty = new System.Windows.Forms.Timer(this.components);
            ((ISupportInitialize)(this.pictureBox)).BeginInit();
            this.pictureBox.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pictureBox1.SuspendLayout();
            this.SuspendLayout();

            this.btnClose.AccessibleRole = AccessibleRole.PushButton;
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.ColorTable = eButtonColor.Flat;
            this.btnClose.FadeEffect = false;
            this.btnClose.FocusCuesEnabled = false;
            this.btnClose.HoverImage = Properties.Resources.close_red;
            this.btnClose.Image = Properties.Resources.close_white;
            this.btnClose.Location = new Point(256, 1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(30, 30);
            this.btnClose.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 0;
            this.btnClose.Tooltip = "关闭";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);

            this.pictureBox.BackColor = Color.White;
            this.pictureBox.Controls.Add(this.lblTips);
            this.pictureBox.Dock = DockStyle.Top;
            this.pictureBox.ForeColor = Color.Black;
            this.pictureBox.Image = Properties.Resources.login_bg;
            this.pictureBox.Location = new Point(1, 1);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(285, 185);
            this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 1;
            this.pictureBox.TabStop = false;

            this.lblTips.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblTips.BackColor = Color.Transparent;
            this.lblTips.BackgroundStyle.CornerType = eCornerType.Square;
            this.lblTips.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.lblTips.ForeColor = Color.Black;
            this.lblTips.Location = new Point(124, 114);
            this.lblTips.Name = "lblTips";
            this.lblTips.Size = new Size(143, 54);
            this.lblTips.TabIndex = 2;

            this.balloonTip.AlertAnimation = eAlertAnimation.TopToBottom;
            this.balloonTip.AlertAnimationDuration = 500;
            this.balloonTip.DefaultBalloonWidth = 108;
            this.balloonTip.ShowCloseButton = false;

            this.timer.Enabled = true;
            this.timer.Interval = 300;
            this.timer.Tick += new EventHandler(this.timer_Tick);

            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Controls.Add(this.txtActiveCode);
            this.pictureBox1.Controls.Add(this.textYzm);
            this.pictureBox1.Controls.Add(this.txtPhone);
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.ForeColor = Color.Black;
            this.pictureBox1.Image = Properties.Resources.login_bg_down;
            this.pictureBox1.Location = new Point(1, 186);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(285, 303);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;

            this.txtActiveCode.AcceptsReturn = true;
            this.txtActiveCode.AcceptsTab = true;
            this.txtActiveCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtActiveCode.BackColor = Color.White;
            this.txtActiveCode.Border.Class = "TextBoxBorder";
            this.txtActiveCode.Border.CornerType = eCornerType.Rounded;
            this.txtActiveCode.ButtonCustom.Text = "获取动态密码(&S)";
            this.txtActiveCode.ButtonCustom.Tooltip = "服务器将验证码发送给您";
            this.txtActiveCode.ButtonCustom.Visible = true;
            this.txtActiveCode.ButtonCustom2.Image = Properties.Resources.bing;
            this.txtActiveCode.DisabledBackColor = Color.White;
            this.txtActiveCode.ForeColor = Color.Black;
            this.txtActiveCode.Location = new Point(26, 136);
            this.txtActiveCode.Name = "txtActiveCode";
            this.txtActiveCode.PreventEnterBeep = true;
            this.txtActiveCode.Size = new Size(236, 29);
            this.txtActiveCode.TabIndex = 7;
            this.txtActiveCode.WatermarkImage = Properties.Resources.login_pwd;
            this.txtActiveCode.WatermarkText = "输入动态密码";
            this.txtActiveCode.ButtonCustomClick += new EventHandler(this.txtActiveCode_ButtonCustomClick);

            this.textYzm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textYzm.BackColor = Color.White;
            this.textYzm.Border.BackgroundImage = Properties.Resources.transparent_bg;
            this.textYzm.Border.Class = "TextBoxBorder";
            this.textYzm.Border.CornerType = eCornerType.Rounded;
            this.textYzm.ButtonCustom.Text = "刷新";
            this.textYzm.ButtonCustom.Tooltip = "点击刷新";
            this.textYzm.ButtonCustom.Visible = true;
            this.textYzm.DisabledBackColor = Color.White;
            this.textYzm.ForeColor = Color.Black;
            this.textYzm.Location = new Point(26, 86);
            this.textYzm.MaxLength = 11;
            this.textYzm.Name = "textYzm";
            this.textYzm.PreventEnterBeep = true;
            this.textYzm.Size = new Size(236, 29);
            this.textYzm.TabIndex = 5;
            this.textYzm.WatermarkImage = Properties.Resources.login_pwd;
            this.textYzm.WatermarkText = "输入验证码";

            this.txtPhone.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPhone.BackColor = Color.White;
            this.txtPhone.Border.BackgroundImage = Properties.Resources.transparent_bg;
            this.txtPhone.Border.Class = "TextBoxBorder";
            this.txtPhone.Border.CornerType = eCornerType.Rounded;
            this.txtPhone.ButtonCustom.Symbol = "\uF00C";
            this.txtPhone.ButtonCustom.SymbolColor = Color.FromArgb(0, 192, 0);
            this.txtPhone.DisabledBackColor = Color.White;
            this.txtPhone.ForeColor = Color.Black;
            this.txtPhone.Location = new Point(26, 36);
            this.txtPhone.MaxLength = 11;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.PreventEnterBeep = true;
            this.txtPhone.Size = new Size(236, 29);
            this.txtPhone.TabIndex = 6;
            this.txtPhone.WatermarkImage = Properties.Resources.login_phone;
            this.txtPhone.WatermarkText = "输入手机号";
            this.txtPhone.TextChanged += new EventHandler(this.txtPhone_TextChanged);
            this.txtPhone.KeyPress += new KeyPressEventHandler(this.txtPhone_KeyPress);

            this.btnLogin.AccessibleRole = AccessibleRole.PushButton;
            this.btnLogin.ColorTable = eButtonColor.BlueOrb;
            this.btnLogin.Location = new Point(17, 393);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Shape = new RoundRectangleShapeDescriptor(6);
            this.btnLogin.Size = new Size(251, 33);
            this.btnLogin.Style = eDotNetBarStyle.StyleManagerControlled;
            this.btnLogin.TabIndex = 9;
            this.btnLogin.Text = "登录(&L)";

            this.timerSixty.Interval = 1000;
            this.timerSixty.Tick += new EventHandler(this.timerSixty_Tick);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new Size(287, 490);
            this.ControlBox = true;
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pictureBox);
            this.ForeColor = Color.Black;
            this.Name = "frmLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "DotNetBar Tabbed App Form";
            this.Load += new EventHandler(this.frmLogin_Load);
            ((ISupportInitialize)(this.pictureBox)).EndInit();
            this.pictureBox.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pictureBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
