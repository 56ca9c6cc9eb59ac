/*
 * A single splash window for startup that shows a background picture and, unless remote config
 * turns it off, a random poem. The shared form is built lazily through the instance property. Its
 * constructor schedules an automatic SetClose after 8 seconds and loads the poem on a background
 * task, which hands its control updates to InvokeEx. SetClose acts only once per form, because
 * bClose is set before the close is scheduled. The scheduled close disposes the form and clears
 * mInstance, so the next read of instance builds a new form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Helper;

using FerretBrowser.Common;
using FerretBrowser.entity;

namespace FerretBrowser
{
    public class SplashForm : TabParentForm
    {
        private bool bClose;//关闭标识，防止重复触发关闭事件

        /// <summary>
        /// Read by the constructor's timer and by SetClose's callback. Cleared once the form is
        /// closed and disposed.
        /// </summary>
        private static SplashForm mInstance;

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.PanelEx panelTitle;
        private System.Windows.Forms.Label panelAuthor;
        private System.Windows.Forms.PictureBox pTopBox;

        private SplashForm()
        {
            InitializeComponent();
            // The lambda reads mInstance when the timer fires, so nothing happens if the form has
            // already been cleared.
            utils.RunOnceAfter(8000, () => {
                mInstance?.SetClose();
            });

            LoadSplashScreenImage();
            // A missing RemoteConfig counts as "show poetry".
            if (GlobalConfig.RemoteConfig?.ShowPoetry ?? true)
            {
                // Reading and parsing the poem file run off the constructor's thread. Only the
                // final control updates go through InvokeEx.
                Task.Factory.StartNew(() => {
                    LoadPoetry();
                });
            }
        }

        private void LoadSplashScreenImage()
        {
            var fileName = GlobalConfig.ReadKey("SplashScreenImage");
            panelTitle.Style.BackgroundImagePosition = eBackgroundImagePosition.Stretch;
            // With the top picture hidden, panelTitle's stretched background fills the form.
            pTopBox.Visible = false;
            // If no usable configured file exists, a fixed remote image is downloaded instead. A
            // failed download leaves panelTitle without a background image.
            if (!FileHelper.IsExistFile(fileName))
            {
                var url = "https://pic4.zhimg.com/80/d4c1ea7e83d6f5a1760d5112b4412d0f_720w.jpg";
                try
                {
                    var stream = System.Net.WebRequest.Create(url).GetResponse().GetResponseStream();

                    panelTitle.Style.BackgroundImage = Image.FromStream(stream);
                }
                catch (Exception) { }
            }
            else
            {
                panelTitle.Style.BackgroundImage = Image.FromFile(fileName);
            }
        }

        /// <summary>
        /// 注意，这个方法剔除内部错误
        /// 其他地方调用closeForm,全部 使用这个方法
        /// </summary>
        public void SetClose(double delay = 0)
        {
            // bClose is set before anything is scheduled, so later calls return at once, including
            // the 8-second timer's call. The delay is in seconds, e.g. 1.5 becomes 1500 ms.
            if (bClose)
            {
                return;
            }
            bClose = true;
            utils.RunOnceAfter((int)(delay * 1000), () => {
                try
                {
                    if (mInstance != null && !mInstance.IsDisposed)
                    {
                        mInstance.InvokeEx(() =>
                        {
                            try
                            {
                                mInstance.Close();
                                mInstance.Dispose();
                                // Clearing the field lets the instance getter build a new form on
                                // its next use.
                                mInstance = null;
                            }
                            catch (Exception ex)
                            {
                                LogUtil.WriteExcption(ex);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.WriteExcption(ex);
                }
            });
        }

        public static SplashForm instance
        {
            get
            {
                // The IsDisposed check also replaces a form that was disposed somewhere else.
                if (mInstance == null || mInstance.IsDisposed)
                {
                    mInstance = new SplashForm();
                }

                return mInstance;
            }
        }

        #region 事件处理
        private void FormScreen_ResizeEnd(object sender, EventArgs e)
        {
        }

        private void FormScreen_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Uses the merge file as a template and empties its Poetry list. It refills the list from
        /// 30 files in the AppData "Poetry" folder and normalizes each entry. The result is written
        /// next to the template with ".txt.json" appended to its name.
        /// </summary>
        private void MergePoetry()
        {
            try
            {
                var mergeFile = GlobalConfig.RemoteConfig.PoetryFile;
                if (!FileHelper.IsExistFile(mergeFile))
                {
                    return;
                }
                var json = FileHelper.FileToString(mergeFile);
                var poetryData = json.JsonStringToObj<PoetryEntity>();
                if (poetryData == null)
                {
                    return;
                }
                poetryData.Poetry.Clear();
                for (int i = 1; i <= 30; i++)
                {
                    //1-10.json
                    var fileName = $"{(i - 1) * 10 + 1}-{i * 10}.json";

                    // For i = 3 the name is "21-30.json". The names run from "1-10.json" to
                    // "291-300.json".
                    var tmp = FileHelper.FileToString(FileHelper.GetFullPath(FileHelper.AppDataPath, "Poetry", fileName));
                    var data = tmp.JsonStringToObj<PoetryEntity>();
                    poetryData.Poetry.AddRange(data.newslist);
                }

                // Empty dynasties get a fixed default, and the title moves into works. Intro and
                // title are then blanked.
                foreach (var item in poetryData.Poetry)
                {
                    if (string.IsNullOrEmpty(item.dynasty))
                    {
                        item.dynasty = "唐朝";
                    }
                    item.intro = "";
                    item.works = item.title;
                    item.title = "";
                }
                json = poetryData.ObjToJsonString();
                json = json.Replace("。", "\r\n");
                FileHelper.WriteText(mergeFile + ".txt.json", json);
            }
            catch { }
        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        private void LoadPoetry()
        {
            try
            {
                Font newFont = null;
                var mergeFile = GlobalConfig.RemoteConfig.PoetryFile;
                if (!FileHelper.IsExistFile(mergeFile))
                {
                    return;
                }
                var json = FileHelper.FileToString(mergeFile);
                var poetryData = json.JsonStringToObj<PoetryEntity>();
                if (poetryData == null)
                {
                    return;
                }
                // The generator is seeded from a new Guid's hash. For an empty list, Next(0)
                // returns 0, so index becomes -1 and the lookup throws into the catch.
                var index = new Random(Guid.NewGuid().GetHashCode()).Next(poetryData.Poetry.Count);
                if (index == poetryData.Poetry.Count)
                    index--;
                var item = poetryData.Poetry[index];
                var poetryStr = item.content;

                string author = "——" + item.dynasty + "，" + item.author + "《" + item.works + "》";
                // Each full stop becomes a line break, so every sentence gets its own row. The
                // author line follows after a blank row.
                poetryStr = poetryStr.Replace("。", "\r\n");
                poetryStr += "\r\n\r\n" + author;
                // Rows are counted by '\r'. For example, four sentences give 6 '\r' and so 7 rows.
                // That is over 6, so the 40 pt font shrinks by 7/6 to about 34.3 pt. Eighteen rows
                // would give 13.3 pt, which is raised to the 18 pt floor.
                var rows = poetryStr.Split('\r').Length;
                float rate = 1;
                float tmpSize = panelTitle.Font.Size;
                if (rows > 6)
                {
                    rate = ((float)rows / 6);
                    tmpSize = panelTitle.Font.Size / rate;
                    tmpSize = tmpSize <= 18 ? 18 : tmpSize;
                    newFont = new Font(panelTitle.Font.FontFamily, tmpSize);
                }
                // When newFont is null (6 rows or fewer), panelTitle keeps its designer font. The
                // author label is set to 0.7 of the chosen size, e.g. 40 becomes 28.
                this.InvokeEx(() =>
                {
                    if (newFont != null)
                    {
                        panelTitle.Font = newFont;
                    }
                    panelTitle.TextMarkupEnabled = true;
                    panelTitle.Text = poetryStr;
                    panelAuthor.Font = new Font("宋体", (float)(tmpSize * 0.7));
                    panelAuthor.Text = author;
                });

            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
            this.panelTitle = new DevComponents.DotNetBar.PanelEx();
            this.panelAuthor = new System.Windows.Forms.Label();
            this.pTopBox = new System.Windows.Forms.PictureBox();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pTopBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelTitle.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelTitle.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelTitle.Controls.Add(this.panelAuthor);
            this.panelTitle.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTitle.Font = new System.Drawing.Font("华文行楷", 40F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelTitle.Location = new System.Drawing.Point(1, 118);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.ScrollBarAppearance = DevComponents.DotNetBar.eScrollBarAppearance.ApplicationScroll;
            this.panelTitle.Size = new System.Drawing.Size(1010, 502);
            this.panelTitle.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelTitle.Style.BackColor1.Color = System.Drawing.Color.Transparent;
            this.panelTitle.Style.BackColor2.Color = System.Drawing.Color.Transparent;
            this.panelTitle.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelTitle.Style.ForeColor.Color = System.Drawing.Color.OrangeRed;
            this.panelTitle.Style.GradientAngle = 90;
            this.panelTitle.TabIndex = 2;
            // 
            // panelAuthor
            // 
            this.panelAuthor.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelAuthor.Font = new System.Drawing.Font("华文行楷", 32.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.panelAuthor.ForeColor = System.Drawing.Color.Black;
            this.panelAuthor.Location = new System.Drawing.Point(0, 412);
            this.panelAuthor.Name = "panelAuthor";
            this.panelAuthor.Size = new System.Drawing.Size(1010, 90);
            this.panelAuthor.TabIndex = 14;
            this.panelAuthor.Text = "---清朝，曹雪芹《枉凝眉》";
            this.panelAuthor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.panelAuthor.Visible = false;
            this.panelAuthor.Click += new System.EventHandler(this.label2_Click);
            // 
            // pTopBox
            // 
            this.pTopBox.BackColor = System.Drawing.Color.White;
            this.pTopBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTopBox.ForeColor = System.Drawing.Color.Black;
            this.pTopBox.Image = ((System.Drawing.Image)(resources.GetObject("pTopBox.Image")));
            this.pTopBox.Location = new System.Drawing.Point(1, 4);
            this.pTopBox.Name = "pTopBox";
            this.pTopBox.Size = new System.Drawing.Size(1010, 114);
            this.pTopBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pTopBox.TabIndex = 0;
            this.pTopBox.TabStop = false;
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1012, 621);
            this.Controls.Add(this.panelTitle);
            this.Controls.Add(this.pTopBox);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "SplashForm";
            this.Padding = new System.Windows.Forms.Padding(1, 4, 1, 1);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormScreen";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormScreen_Load);
            this.ResizeEnd += new System.EventHandler(this.FormScreen_ResizeEnd);
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pTopBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
