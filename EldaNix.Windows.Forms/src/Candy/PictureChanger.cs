using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using EldaNix.Windows.Forms.Interfaces;

namespace EldaNix.Windows.Forms.Candy
{
    /// <summary>
    /// Control that changes picture every **X** seconds.
    /// Reads from a given directory
    /// </summary>
    public class PictureChanger : Control, IPage
    {
        #region Constructor Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="PictureChanger"/> class.
        /// </summary>
        public PictureChanger() : this(null){}

        /// <summary>
        /// Initializes a new instance of the <see cref="PictureChanger"/> class.
        /// </summary>
        /// <param name="imageDir">The image dir.</param>
        public PictureChanger(DirectoryInfo imageDir)
        {
            // Double buffering plus user and all-in-WM_PAINT painting avoids flicker while blend
            // frames repaint every few milliseconds. ResizeRedraw repaints on resize because the
            // scaled image is stretched to the client rectangle.
            DoubleBuffered = true;
            SetStyle(
              ControlStyles.UserPaint | 
              ControlStyles.ResizeRedraw | 
              ControlStyles.AllPaintingInWmPaint | 
              ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Black;
            title = "Picture Changer";
            currentImageIndex = 0;
            imageDirectory = imageDir;
            toolTip = new ToolTip();
            toolTip.UseAnimation = true;
            toolTip.UseFading = true;
            // The hint appears after one second of hovering and hides after two.
            toolTip.AutoPopDelay = 2000;
            toolTip.InitialDelay = 1000;
            ToolTip = "Double click to toggle between Fullscreen / Docked mode";
        }

        #endregion Constructor Methods

        #region Private Members
        /// <summary>
        /// Page title
        /// </summary>
        private string title = "";

        /// <summary>
        /// Whether this control is the active control or not
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// Directory where Images are located
        /// </summary>
        private DirectoryInfo imageDirectory = null;

        /// <summary>
        /// Current index into images
        /// </summary>
        private int currentImageIndex = 0;

        /// <summary>
        /// Current image being drawn
        /// </summary>
        private Image currentImage = null;

        /// <summary>
        /// Next image to draw to
        /// </summary>
        private Image nextImage = null;

        /// <summary>
        /// Interval at which to change picture
        /// </summary>
        private int imageChangeInterval = 10000; // 10 seconds default

        /// <summary>
        /// Interval between blend steps
        /// </summary>
        private int imageBlendInterval = 5; // 5ms default

        /// <summary>
        /// Whether to scale image to fit (as opposed to draw it centered)
        /// </summary>
        private bool scaleImageToFit = true;

        /// <summary>
        /// Active image state
        /// </summary>
        private Image activeImage = null;

        /// <summary>
        /// Max image size to load (default 1Mb)
        /// </summary>
        private long maxImageSize = 1024; //1 MB 

        /// <summary>
        /// Whether transition from one image to the next is enabled or not
        /// </summary>
        private bool enableTransitions = true;

        /// <summary>
        /// Change picture timer
        /// </summary>
        private System.Timers.Timer changeTimer = null;

        /// <summary>
        /// Procent of current blend progress
        /// </summary>
        private float currentBlendProcent = 1.0F;

        /// <summary>
        /// Blend steps (25% = 4 blend steps)
        /// </summary>
        private float blendStepSize = .25F;

        /// <summary>
        /// Worker bee for blending
        /// </summary>
        private BackgroundWorker blender = null;

        /// <summary>
        /// For toggling fullscreen and back
        /// </summary>
        private Control regularParent = null;

        /// <summary>
        /// Whether fullscreen or not
        /// </summary>
        private bool isFullscreen = false;

        /// <summary>
        /// Tool tip text
        /// </summary>
        private ToolTip toolTip = null;

        /// <summary>
        /// Page Container
        /// </summary>
        private IPageContainer pageContainer = null;

        #endregion Private Members

        #region Public Methods

        #region Picture Functions

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // The next index from this load is discarded, so currentImageIndex keeps its value and
            // the first change below scans again from that position.
            int index = 0;
            currentImage = LoadImage(0, out index);
            // SetupBlendWorker needs a non-null currentImage before any fade can start.
            activeImage = currentImage;
            SetupTimer();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            // Timer and worker are disposed and nulled so the next Start or blend creates fresh
            // ones.
            if (changeTimer != null)
            {
                changeTimer.Stop();
                changeTimer.Dispose();
                changeTimer = null;
            }
            if (blender != null)
            {
                blender.CancelAsync();
                blender.Dispose();
                blender = null;
            }
        }

        #endregion Picture Functions
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Perform painting
        /// </summary>
        /// <param name="e">Paint Event Arguments</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (activeImage != null)
            {
                Bitmap bitmap = activeImage as Bitmap;
                if (bitmap != null && bitmap.Width > 0 && bitmap.Height > 0)
                {
                    // Clearing with the top-left pixel colour fills the margins around a centred
                    // image, and any transparent areas, with a colour matching the picture's edge.
                    g.Clear(bitmap.GetPixel(0, 0));
                }
                GraphicsUnit gu = GraphicsUnit.Pixel;
               // Scaling stretches the whole image to the client rectangle, so the aspect ratio is
               // not preserved.
               if (scaleImageToFit)
                    g.DrawImage(activeImage, ClientRectangle, activeImage.GetBounds(ref gu), gu);
                else
                {
                    // For example, a 1000-pixel-wide image in an 800-pixel control gives x = 400 -
                    // 500 = -100, cropping 100 pixels on each side.
                    int x = Width / 2 - activeImage.Width / 2;
                    int y = Height / 2 - activeImage.Height / 2;
                    g.DrawImage(activeImage, x, y);
                }
            }
            else
            {
                // With no image, the control's Text is shown if it is set, otherwise a fixed
                // placeholder.
                TextRenderer.DrawText(g, Text.Length > 0 ? Text : 
                  "No Images found", Font, ClientRectangle, ForeColor, 
                  TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Stop runs first so neither the timer nor the worker can touch the images disposed
            // below.
            Stop();
            if (currentImage != null)
            {
                currentImage.Dispose();
                currentImage = null;
            }
            if (nextImage != null)
            {
                nextImage.Dispose();
                nextImage = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// On mouse double clock
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Going fullscreen moves this control from its parent onto the containing form and
            // fills it; the previous parent is remembered for the return.
            if (isFullscreen)
            {
                isFullscreen = false;
                // Returning always docks Fill, whatever Dock was set before going fullscreen.
                Parent = regularParent;
                Dock = DockStyle.Fill;
                BringToFront();
            }
            else
            {
                Form f = FindForm();
                // When the control is not hosted on a form, double-click does nothing.
                if (f == null)
                    return;
                isFullscreen = true;
                regularParent = Parent;
                Parent = f;
                Dock = DockStyle.Fill;
                // BringToFront keeps sibling controls on the form from covering it.
                BringToFront();
            }
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Loads the image.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="nextIndex">Index of the next.</param>
        /// <returns></returns>
        private Image LoadImage(int index, out int nextIndex)
        {
            // Returns null with nextIndex 0 when the directory is missing or no accepted file is
            // found from index onward, so the next call restarts at the first file.
            nextIndex = 0;
            if (imageDirectory == null || !imageDirectory.Exists)
                return null;
            Image image = null;
            FileInfo[] fileInfos = imageDirectory.GetFiles();
            // Out-of-range indexes wrap to 0. With files a.txt, b.jpg and c.png, index 0 loads
            // b.jpg and yields 2, index 2 loads c.png and yields 3, and index 3 wraps and loads
            // b.jpg again.
            if(index > fileInfos.Length - 1 || index < 0)
                index = 0;
            for(int i = index; i < fileInfos.Length; ++i)
            {
                FileInfo fileInfo = fileInfos[i];
                // Extensions are compared exactly, so only these lowercase spellings are accepted.
                if (fileInfo.Extension == ".jpg" ||
                    fileInfo.Extension == ".bmp" ||
                    fileInfo.Extension == ".png" ||
                    fileInfo.Extension == ".jpeg" ||
                    fileInfo.Extension == ".gif" ||
                    fileInfo.Extension == ".tiff")
                {
                    // maxImageSize is in kilobytes and the division truncates. A 1,572,864-byte
                    // file gives 1536 and is skipped at the default 1024, while 1,049,599 bytes
                    // gives 1024 and is loaded.
                    if (fileInfo.Length/1024 > maxImageSize)
                        continue;//too big
                    // Image.FromFile keeps the file open until the image is disposed.
                    image = Image.FromFile(fileInfo.FullName);
                    nextIndex = i + 1;
                    break;
                }
            }
            return image;
        }

        /// <summary>
        /// Setups the timer.
        /// </summary>
        private void SetupTimer()
        {
            // Any existing timer is stopped and disposed first, so repeated starts do not leave
            // two timers firing.
            if (changeTimer != null)
            {
                changeTimer.Stop();
                changeTimer.Dispose();
                changeTimer = null;
            }
            // A non-positive interval creates no timer, but the single immediate change below
            // still runs.
            if (imageChangeInterval > 0)
            {
                changeTimer = new System.Timers.Timer(imageChangeInterval);
                // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the
                // handler marshals to the UI thread.
                changeTimer.Elapsed += OnChangePictureEvent;
                changeTimer.Start();
            }
            // The first change runs at once on the calling thread rather than waiting a full
            // interval.
            OnChangePictureEvent(null, null);
        }

        /// <summary>
        /// Invoked by Change Timer Event
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
        private void OnChangePictureEvent(object sender, ElapsedEventArgs e)
        {
          // currentImageIndex is both the start position and the out target, so it advances past
          // the file just loaded.
          Image image = LoadImage(currentImageIndex, out currentImageIndex);
          //since we are called within a thread we need to synchronize back to main
          //thread to safely update WinForms state
          if (InvokeRequired)
            Invoke(new Action<Image>(InvokeChangePicture), image);
          else InvokeChangePicture(image);

          //force GC to clean up "old" free memory, this will stop the application eating up the memory
          GC.Collect(3, GCCollectionMode.Forced);
        }

        /// <summary>
        /// Invokes the change image.
        /// </summary>
        /// <param name="newImage">The new image.</param>
        private void InvokeChangePicture(Image newImage)
        {
            // Every change restarts the blend from zero; the worker counts this field up to 1.
            currentBlendProcent = 0.0f;
            // The previous target is disposed before being replaced.
            if(nextImage != null && nextImage != activeImage && nextImage != currentImage)
                nextImage.Dispose();
            nextImage = newImage;
            // When no image was loaded, the active image becomes the target, so the displayed
            // picture stays the same.
            if (nextImage == null)
              nextImage = activeImage;

            if(!enableTransitions)
            {
                //simply change image out
                Image previous = activeImage;
                activeImage = nextImage;
                if (previous != null && previous != activeImage && previous != currentImage)
                    previous.Dispose();
              Refresh();
            }
            else
            {
                //blend start
                SetupBlendWorker();
            }
        }

        /// <summary>
        /// Setups the blend worker.
        /// </summary>
        private void SetupBlendWorker()
        {
            // The worker and its handlers are created once and reused, so handlers are not
            // attached twice.
            if (blender == null)
            {
                blender = new BackgroundWorker();
                blender.WorkerReportsProgress = true;
                blender.WorkerSupportsCancellation = true;
                blender.DoWork += OnBlendImages;
                blender.ProgressChanged += OnBlendImagesProgressReport;
                blender.RunWorkerCompleted += OnBlendImagesCompleted;
            }
            // A change that arrives mid-fade starts no new fade.
            if(blender.IsBusy)
                return;
            // The worker receives clones so it draws on its own copies, not on images the UI
            // thread may paint or dispose. Both images must exist for a fade to start.
            if(currentImage != null && nextImage != null)
                blender.RunWorkerAsync(new[] {(Image)currentImage.Clone(), (Image)nextImage.Clone()});
        }

        /// <summary>
        /// Called when [blend images].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        private void OnBlendImages(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; any argument other than two images cancels the run.
            Image[] images = e.Argument as Image[];
            if (images == null || images.Length != 2)
            {
                e.Cancel = true;
                return;
            }
            BackgroundWorker worker = (BackgroundWorker)sender;
            Bitmap currentBmp = null;
            // At the default step of .25 this gives four frames at 25, 50, 75 and 100 percent. A
            // step of .3 gives .3, .6, .9 and a clamped 1.0.
            while (currentBlendProcent < 1.0F && !worker.CancellationPending)
            {
                currentBlendProcent += blendStepSize;
                if (currentBlendProcent > 1.0F || blendStepSize <= 0)
                    currentBlendProcent = 1.0F;
                if (images[0] != null && images[1] != null)
                {
                    ColorMatrix clrMatrix = new ColorMatrix();
                    ColorMatrix clrBlend = new ColorMatrix();
                    // Frames take the next image's size, and the current image is sampled from its
                    // centre. An 800 by 600 current image under a 400 by 300 next image is read
                    // from (200, 150).
                    int width = images[1].Width;
                    int height = images[1].Height;
                    currentBmp = new Bitmap(width, height);
                    using (Graphics gd = Graphics.FromImage(currentBmp))
                    {
                        // Both matrices start as identity. The first keeps the current image
                        // opaque; the second scales the next image's alpha by the blend percent,
                        // so it is laid over the current image at that opacity.
                        clrMatrix[3, 3] = 1.0f;
                        clrBlend[3, 3] = currentBlendProcent;
                        ImageAttributes imgAttr = new ImageAttributes();
                        ImageAttributes imgAttrBlend = new ImageAttributes();
                        imgAttr.SetColorMatrix(clrMatrix);
                        imgAttrBlend.SetColorMatrix(clrBlend);
                        Rectangle rect = new Rectangle(0, 0, width, height);
                        //not scaled
                        gd.DrawImage(
                            images[0], rect,
                            images[0].Width / 2 - width / 2,
                            images[0].Height / 2 - height / 2,
                            width, height,
                            GraphicsUnit.Pixel,
                            imgAttr);
                        gd.DrawImage(
                            images[1], rect,
                            0, 0, width, height,
                            GraphicsUnit.Pixel,
                            imgAttrBlend);
                    }
                }
                // ProgressChanged is raised through the context captured by RunWorkerAsync, so
                // when the fade is started from the UI thread the handler runs there. currentBmp
                // stays null when either image is missing.
                worker.ReportProgress((int)(currentBlendProcent * 100.0F), currentBmp);
                // Sleeps half the blend interval, at least 1 ms: the default 5 gives 2 ms, and 1
                // or less gives 1 ms.
                int sleepTime = imageBlendInterval <= 0 ? 1 : imageBlendInterval / 2;
                Thread.Sleep(sleepTime > 0 ? sleepTime : 1);
            }
            foreach (Image image in images)
                if (image != null)
                    image.Dispose();
            currentBlendProcent = 0.0f;
        }

        /// <summary>
        /// Called when [blend images progress report].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void OnBlendImagesProgressReport(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                // Each frame becomes both the shown image and currentImage, so the next fade
                // starts from whatever was last on screen.
                Image previous = activeImage;
                currentImage = activeImage = (Image)e.UserState;
                if (previous != null && previous != nextImage)
                    previous.Dispose();
                Refresh();
            }
        }

        /// <summary>
        /// Called when [blend images completed].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void OnBlendImagesCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                currentImage = activeImage = (Image)e.Result;
                Refresh();
            }
        }
        #endregion Private Methods

        #region Public Properties

        #region IPage

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public Image Icon
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// Page Container
        /// </summary>
        public IPageContainer PageContainer
        {
            get
            {
                return pageContainer;
            }
            set
            {
                pageContainer = value;
            }
        }

        /// <summary>
        /// Whether Control is the active control (or presenting their control)
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }
        }

        /// <summary>
        /// Invoked when this [page] is activated.
        /// </summary>
        public void Activated()
        {
            isActive = true;
            // This pairs with the SuspendLayout in BeginActivate; passing true performs pending
            // layout at once.
            ResumeLayout(true);
            Refresh();
            // Each activation restarts the timer and reloads the first accepted file; DeActivated
            // stops them again.
            Start();
        }

        /// <summary>
        /// Begins the activate.
        /// </summary>
        public void BeginActivate()
        {
            isActive = true;
            SuspendLayout();
        }

        /// <summary>
        /// Ends the activate.
        /// </summary>
        public void EndActivate()
        {
            isActive = false;
            ResumeLayout();
        }

        /// <summary>
        /// Begins the de activate.
        /// </summary>
        public void BeginDeActivate()
        {
            SuspendLayout();
            isActive = false;
        }

        /// <summary>
        /// Ends the de activate.
        /// </summary>
        public void EndDeActivate()
        {
            isActive = false;
            ResumeLayout();
        }

        /// <summary>
        /// Invoked when this [page] is de activated.
        /// </summary>
        public void DeActivated()
        {
            ResumeLayout();
            // Stopping on deactivation keeps a hidden page from loading and blending images.
            Stop();
        }

        #endregion IPage

        /// <summary>
        /// Gets a value indicating whether [random image switch enables].
        /// </summary>
        /// <value><c>true</c> if [random image switch enables]; otherwise, <c>false</c>.</value>
        public bool RandomImageSwitchEnables
        {
            // True only while changes are timed, that is, while the interval is positive.
            get { return imageChangeInterval > 0; }
        }

        /// <summary>
        /// Gets or sets the max size of the image.
        /// </summary>
        /// <value>The max size of the image.</value>
        public long MaxImageSize
        {
            get { return maxImageSize; }
            set
            {
                // The value is in kilobytes; LoadImage compares it against file length divided by
                // 1024.
                maxImageSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the size of the blend step.
        /// </summary>
        /// <value>The size of the blend step.</value>
        public float BlendStepSize
        {
          get { return blendStepSize; }
          set 
          {
              // The step is clamped to 0..1. A step of 1 fades in a single frame, while .1 takes
              // ten.
              if (value > 1)
                  value = 1;
              else if (value < 0)
                  value = 0;
              blendStepSize = value;
          }
        }

        /// <summary>
        /// Gets or sets the image change interval.
        /// 10 seconds is the default
        /// </summary>
        /// <value>The image change interval.</value>
        public int ImageChangeInterval
        {
          get
          {
            return imageChangeInterval;
          }
          set
          {
            // The value is in milliseconds. While a timer exists it must be positive, since
            // System.Timers.Timer rejects zero or less; with no timer it applies at the next
            // Start.
            imageChangeInterval = value;
            if (changeTimer != null)
              changeTimer.Interval = value;
          }
        }

        /// <summary>
        /// Gets or sets the tool tip text.
        /// </summary>
        /// <value>The tool tip text.</value>
        public string ToolTip
        {
            get { return toolTip.ToolTipTitle; }
            set
            {
                toolTip.SetToolTip(this, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable transitions].
        /// </summary>
        /// <value><c>true</c> if [enable transitions]; otherwise, <c>false</c>.</value>
        public bool EnableTransitions
        { 
            get { return enableTransitions; }
            set
            {
                // Turning transitions on restarts from the first image; turning them off stops the
                // change timer as well as the fades.
                enableTransitions = value;
                if(enableTransitions)
                    Start();
                else
                    Stop();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [scale to fit].
        /// </summary>
        /// <value><c>true</c> if [scale to fit]; otherwise, <c>false</c>.</value>
        public bool ScaleImageToFit
        { 
            get { return scaleImageToFit; }
            set
            {
                scaleImageToFit = value;
                // Repaints immediately so the new drawing mode shows without waiting for the next
                // change.
                Refresh();
            }
        }

        #endregion Public Properties
    }
}
