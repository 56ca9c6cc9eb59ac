/*
 * Part of the main browser form: it plays the download "fly" animation, toggles the save-images
 * feature, stops pulsing hint controls and disposes the form's components. The download animation
 * positions lblDownAnimation on the UI thread first, then moves and shrinks it each frame toward
 * the download-list button. The photo toggle persists "off" directly but lets frmPhotoOption
 * decide "on". StopPulse works through listStopPulse and empties it afterwards.
 */
using CefSharp;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Ferret.HttpLib;
using Ferret.HttpLib.UpgradeFileHttp;
using HtmlAgilityPack;
using FerretBrowser.Common;
using FerretBrowser.Forms;
using FerretBrowser.Forms.Addin;
using FerretBrowser.Handlers;
using FerretBrowser.Properties;
using FerretBrowser.Services;
using FerretBrowser.UserControls;
using Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Net.Http;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using FerretBrowser.Model.Pages;
using FerretBrowser.Model;
using FerretBrowser.Persistence;
using FerretBrowser.Extensions;
using FerretBrowser.Common.Models;

namespace FerretBrowser
{
    /// <summary>
    /// 浏览器主体框架
    /// </summary>
    internal partial class MainForm : TabParentForm, IHostCallBack
    {
        /// <summary>
        /// 下载飞入动画
        /// 兼容Win7 Win8
        /// </summary>
        /// <param name="fileName"></param>
        private void DownloadFlyAnimationWin7( string fileName = null )
        {
            // Start (pt) and target (pt2) points are captured by both lambdas below, so the setup
            // lambda fills them before the per-frame lambda reads them.
            Point pt = default( Point ), pt2 = default( Point );
            ReactiveAnimation.Animation animation = new ReactiveAnimation.Animation()
            {
                DurationInFrames = ReactiveAnimation.Animation.FromTimeSpanToDurationInFrames( 1.0 )
            };
            animation.EasingFunction = new Func<double, float>( Easing.InOutCubic );
            this.InvokeEx( new Action( () =>
            {
                pt = tsMain.Location;
                // Converts the toolbar location from tco's coordinates to screen and then to this
                // form's client coordinates.
                pt = tco.PointToScreen( pt );
                pt = PointToClient( pt );
                lblDownAnimation.Location = pt;
                lblDownAnimation.BackgroundImageLayout = ImageLayout.Stretch;
                lblDownAnimation.BackgroundImage = Resources.ic32_down;
                lblDownAnimation.Text = string.IsNullOrWhiteSpace( fileName ) ? "" : fileName;
                // The target sits 4 pixels left of and 2 pixels above the download-list button.
                pt2 = PointToClient( new Point( btiDownList.Left - 4, btiDownList.Top - 2 ) );
                // The label first stretches from the start point to the form's right edge.
                lblDownAnimation.Width = Width - pt.X;
                lblDownAnimation.SendToBack();
            } ) );

            animation.AnimateOnControlThread( lblDownAnimation, ReactiveAnimation.ObservableHelper.FixedValue( (float)1 ), ReactiveAnimation.ObservableHelper.FixedValue( (float)0 ), animationProgress =>
            {
                float currentValueAt = animationProgress.GetCurrentValueAt<float>( 0 );
                // The shrink compounds because it multiplies the current width, not the starting
                // width: 400 at value 0.25 becomes 300.
                lblDownAnimation.Width = (int)Math.Round( lblDownAnimation.Width * ( 1 - currentValueAt ) );
                // Linear interpolation between the two points: with pt.X 100, pt2.X 500 and value
                // 0.5, Left is 300.
                lblDownAnimation.Left = (int)Math.Round( ( pt2.X - pt.X ) * currentValueAt + pt.X );
                lblDownAnimation.Top = (int)Math.Round( ( pt2.Y - pt.Y ) * currentValueAt + pt.Y );
            }, () => { lblDownAnimation.BackgroundImage = null; lblDownAnimation.Text = ""; } );

            animation.Start();
        }

        /// <summary>
        /// 切换选项处理连击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btiPhotos_Click( object sender, EventArgs e )
        {
            // Checked means saving is on, so a click turns it off and stores "0" under
            // DefaultOpenPhotoSave.
            if( btiPhotos.Checked )
            {
                GlobalConfig.OpenPhotoSave = false;
                GlobalConfig.WriteKey( "DefaultOpenPhotoSave", "0", false );
                SetBtiPhotos( false );
                return;
            }
            else
            {
                // When saving is off, the options dialog opens modally and its callback sets the
                // button to the chosen state.
                frmPhotoOption frm = new frmPhotoOption(new Action<bool>((bool open)=> {
                    SetBtiPhotos(open);
                }));
                frm.ShowDialog();
                return;
            }
        }

        /// <summary>
        /// Keeps the check state, icon and tooltip consistent with one flag.
        /// </summary>
        private void SetBtiPhotos(bool bOpen)
        {
            btiPhotos.Checked = bOpen;
            btiPhotos.Image = bOpen ? Resources.PhotosAppOpen : Resources.PhotosApp;
            btiPhotos.Tooltip = bOpen ? "已打开保存图片功能" : "已经关闭保存图片功能。此功能打开后，将保存浏览网页中的所有图片到指定的文件夹";
        }

        /// <summary>
        /// 提示功能停闪
        /// </summary>
        private void StopPulse()
        {
            // Blocks the calling thread for 1.5 seconds before the hints stop.
            System.Threading.Thread.Sleep( 1500 );
            this.InvokeEx( new Action( () =>
            {
                // ButtonItem hints lose their key tips, while ButtonX hints are hidden entirely.
                foreach( object obj in listStopPulse )
                {
                    if( obj is ButtonItem )
                    {
                        ( obj as ButtonItem )?.StopPulse();
                        ( obj as ButtonItem ).KeyTips = "";
                    }
                    if( obj is ButtonX )
                    {
                        ( obj as ButtonX )?.StopPulse();
                        ( obj as ButtonX ).Visible = false;
                    }
                }
                // Emptying the list means a later call only affects controls added after this one.
                listStopPulse.Clear();
            } ) );
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit dispose, before the base class
            // cleans up.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
