/*
 * A DotNetBar balloon alert that reports a saved file, shows its name cut to a short form,
 * previews it when it is an image, and offers links to open the file or its folder. SetInfo stores
 * the path and image flag in fields that both click handlers read later. Opening the file first
 * goes to the OnOpenFile subscriber and only falls back to FileHelper.OpenOrExecute when nobody
 * handles it.
 */
using DevComponents.DotNetBar;
using Helper;
using System;

namespace FerretBrowser
{
    public class FileAlertCustom : Balloon
    {
        private string mFileName;
        private bool mIsImage;
        private DevComponents.DotNetBar.Controls.ReflectionImage reflectionImage1;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.ButtonItem btiDelete;
        private DevComponents.DotNetBar.ButtonItem btiOption;
        private DevComponents.DotNetBar.LabelX lblTitle;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// A handler returns true to mark the file as opened, which stops the built-in fallback.
        /// </summary>
        public delegate bool OpenFileDelegate(string fileName, bool isImage = false);
        private DevComponents.DotNetBar.LabelX lblFileName;
        private DevComponents.DotNetBar.LabelX lblOpenFile;
        private DevComponents.DotNetBar.LabelX lblOpenFolder;
        private System.Windows.Forms.PictureBox picPreView;
        public FileAlertCustom(string fileName = null, bool isImage = false)
        {
            InitializeComponent();
            SetInfo(fileName, isImage);
        }

        public void SetInfo(string fileName, bool isImage)
        {
            mFileName = fileName;
            mIsImage = isImage;
            if(mIsImage)
            {
                LoadImage();
            }
            else
            {
                this.picPreView.Visible = false;
            }
            // The name is cut only when CheckIfValid passes and it is longer than 12 characters,
            // e.g. a 20-character path shows its first 12 characters followed by "...". Otherwise
            // it is shown unchanged.
            lblFileName.Text = mFileName.CheckIfValid() && mFileName.Length > 12 ? mFileName.Substring(0, 12) + "..." : mFileName;
        }

        private void LoadImage()
        {
            this.picPreView.Visible = true;
            // ImageLocation is given the file path, so the PictureBox loads the preview from disk
            // itself.
            this.picPreView.ImageLocation = mFileName;
        }

        public event OpenFileDelegate OnOpenFile;

        private void lblOpenFile_Click(object sender, EventArgs e)
        {
            try
            {
                // With no subscriber, ?. yields null and ?? true runs the fallback. A handler
                // returning false also runs it, and one returning true skips it. Any exception
                // from the handler or from opening is discarded.
                if (!OnOpenFile?.Invoke(mFileName, mIsImage) ?? true)
                {
                    FileHelper.OpenOrExecute(mFileName, null);
                }
            }
            catch(Exception) { }
        }

        private void lblOpenFolder_Click(object sender, EventArgs e)
        {
            FileHelper.ShowInExplorer(mFileName);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileAlertCustom));
			this.reflectionImage1 = new DevComponents.DotNetBar.Controls.ReflectionImage();
			this.bar1 = new DevComponents.DotNetBar.Bar();
			this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
			this.btiDelete = new DevComponents.DotNetBar.ButtonItem();
			this.btiOption = new DevComponents.DotNetBar.ButtonItem();
			this.lblTitle = new DevComponents.DotNetBar.LabelX();
			this.lblFileName = new DevComponents.DotNetBar.LabelX();
			this.lblOpenFile = new DevComponents.DotNetBar.LabelX();
			this.lblOpenFolder = new DevComponents.DotNetBar.LabelX();
			this.picPreView = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picPreView)).BeginInit();
			this.SuspendLayout();
			// 
			// reflectionImage1
			// 
			this.reflectionImage1.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.reflectionImage1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.reflectionImage1.Image = ((System.Drawing.Image)(resources.GetObject("reflectionImage1.Image")));
			this.reflectionImage1.Location = new System.Drawing.Point(10, 9);
			this.reflectionImage1.Name = "reflectionImage1";
			this.reflectionImage1.Size = new System.Drawing.Size(76, 107);
			this.reflectionImage1.TabIndex = 0;
			// 
			// bar1
			// 
			this.bar1.BackColor = System.Drawing.Color.Transparent;
			this.bar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bar1.Font = new System.Drawing.Font("Microsoft YaHei UI", 9F);
			this.bar1.IsMaximized = false;
			this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem1,
            this.btiDelete,
            this.btiOption});
			this.bar1.Location = new System.Drawing.Point(0, 158);
			this.bar1.Name = "bar1";
			this.bar1.Size = new System.Drawing.Size(357, 26);
			this.bar1.Stretch = true;
			this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.bar1.TabIndex = 1;
			this.bar1.TabStop = false;
			this.bar1.Text = "bar1";
			// 
			// buttonItem1
			// 
			this.buttonItem1.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem1.Image")));
			this.buttonItem1.Name = "buttonItem1";
			this.buttonItem1.Text = "buttonItem1";
			// 
			// btiDelete
			// 
			this.btiDelete.Image = ((System.Drawing.Image)(resources.GetObject("btiDelete.Image")));
			this.btiDelete.Name = "btiDelete";
			this.btiDelete.Text = "删除(&D)";
			this.btiDelete.Tooltip = "删除(&D)";
			// 
			// btiOption
			// 
			this.btiOption.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.btiOption.Name = "btiOption";
			this.btiOption.Text = "选项(&O)";
			this.btiOption.Tooltip = "选项(&O)";
			// 
			// lblTitle
			// 
			this.lblTitle.AutoSize = true;
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblTitle.Location = new System.Drawing.Point(106, 25);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(61, 16);
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "<b>文件已保存</b>";
			// 
			// lblFileName
			// 
			this.lblFileName.AutoSize = true;
			// 
			// 
			// 
			this.lblFileName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblFileName.Location = new System.Drawing.Point(178, 25);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new System.Drawing.Size(68, 16);
			this.lblFileName.TabIndex = 3;
			this.lblFileName.Text = "C:\\123.txt";
			// 
			// lblOpenFile
			// 
			this.lblOpenFile.AutoSize = true;
			this.lblOpenFile.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblOpenFile.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblOpenFile.Location = new System.Drawing.Point(106, 59);
			this.lblOpenFile.Name = "lblOpenFile";
			this.lblOpenFile.Size = new System.Drawing.Size(48, 16);
			this.lblOpenFile.TabIndex = 4;
			this.lblOpenFile.Text = "<a>打开文件</a>";
			this.lblOpenFile.Click += new System.EventHandler(this.lblOpenFile_Click);
			// 
			// lblOpenFolder
			// 
			this.lblOpenFolder.AutoSize = true;
			this.lblOpenFolder.BackColor = System.Drawing.Color.Transparent;
			// 
			// 
			// 
			this.lblOpenFolder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblOpenFolder.Location = new System.Drawing.Point(178, 59);
			this.lblOpenFolder.Name = "lblOpenFolder";
			this.lblOpenFolder.Size = new System.Drawing.Size(60, 16);
			this.lblOpenFolder.TabIndex = 5;
			this.lblOpenFolder.Text = "<a>打开文件夹</a>";
			this.lblOpenFolder.Click += new System.EventHandler(this.lblOpenFolder_Click);
			// 
			// picPreView
			// 
			this.picPreView.BackColor = System.Drawing.Color.Transparent;
			this.picPreView.Location = new System.Drawing.Point(106, 90);
			this.picPreView.Name = "picPreView";
			this.picPreView.Size = new System.Drawing.Size(159, 82);
			this.picPreView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picPreView.TabIndex = 6;
			this.picPreView.TabStop = false;
			// 
			// FileAlertCustom
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
			this.CaptionFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.ClientSize = new System.Drawing.Size(357, 184);
			this.Controls.Add(this.picPreView);
			this.Controls.Add(this.lblOpenFolder);
			this.Controls.Add(this.lblOpenFile);
			this.Controls.Add(this.lblFileName);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.bar1);
			this.Controls.Add(this.reflectionImage1);
			this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FileAlertCustom";
			this.Style = DevComponents.DotNetBar.eBallonStyle.Office2007Alert;
			((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picPreView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
