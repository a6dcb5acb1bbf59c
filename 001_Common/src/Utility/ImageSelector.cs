/*
 * User control that shows an image's type label, an editable description and a scaled thumbnail,
 * with buttons to view the image at full size or pick a replacement file. The chosen image lives
 * in m_Image: the Image property sets it without redrawing, so callers set Image and then call
 * Init to paint the thumbnail, while picking a file through Select New updates both at once. The
 * static helpers convert images to and from byte arrays.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace FenvaLio.SightMax.Utility {
    /// <summary>
    /// User control for choosing an image and showing its thumbnail.
    /// </summary>
    public class ImageSelector : UserControl
    {
        private TextBox m_txtImageDescription;
        private Button m_btnView;
        private Button m_btnSelect;
        private PictureBox m_picThumb;
        private Label label1;
        private Label m_lblImageType;
        private Label label2;
        private System.ComponentModel.Container components = null;
        
        private Image m_Image;
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ImageSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Displays the thumbnail of the current image.
        /// </summary>
        public void Init() {
            // Requires Image to be set first, since the thumbnail code reads its width and height.
            DisplayThumb(m_Image);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
    
        private void InitializeComponent() {
            this.m_txtImageDescription = new System.Windows.Forms.TextBox();
            this.m_btnView = new System.Windows.Forms.Button();
            this.m_btnSelect = new System.Windows.Forms.Button();
            this.m_picThumb = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_lblImageType = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_txtImageDescription
            // 
            this.m_txtImageDescription.Location = new System.Drawing.Point(80, 32);
            this.m_txtImageDescription.Name = "m_txtImageDescription";
            this.m_txtImageDescription.Size = new System.Drawing.Size(152, 20);
            this.m_txtImageDescription.TabIndex = 1;
            this.m_txtImageDescription.Text = "";
            this.m_txtImageDescription.TextChanged += new System.EventHandler(this.m_txtImageDescription_TextChanged);
            // 
            // m_btnView
            // 
            this.m_btnView.Location = new System.Drawing.Point(320, 0);
            this.m_btnView.Name = "m_btnView";
            this.m_btnView.TabIndex = 2;
            this.m_btnView.Text = "View &Full";
            this.m_btnView.Click += new System.EventHandler(this.m_btnView_Click);
            // 
            // m_btnSelect
            // 
            this.m_btnSelect.Location = new System.Drawing.Point(320, 32);
            this.m_btnSelect.Name = "m_btnSelect";
            this.m_btnSelect.TabIndex = 3;
            this.m_btnSelect.Text = "Select &New";
            this.m_btnSelect.Click += new System.EventHandler(this.m_btnSelect_Click);
            // 
            // m_picThumb
            // 
            this.m_picThumb.Location = new System.Drawing.Point(240, 0);
            this.m_picThumb.Name = "m_picThumb";
            this.m_picThumb.Size = new System.Drawing.Size(72, 56);
            this.m_picThumb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_picThumb.TabIndex = 3;
            this.m_picThumb.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Image Type:";
            // 
            // m_lblImageType
            // 
            this.m_lblImageType.Location = new System.Drawing.Point(88, 8);
            this.m_lblImageType.Name = "m_lblImageType";
            this.m_lblImageType.Size = new System.Drawing.Size(144, 16);
            this.m_lblImageType.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Description:";
            // 
            // ImageSelector
            // 
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_lblImageType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_picThumb);
            this.Controls.Add(this.m_btnSelect);
            this.Controls.Add(this.m_btnView);
            this.Controls.Add(this.m_txtImageDescription);
            this.Name = "ImageSelector";
            this.Size = new System.Drawing.Size(400, 56);
            this.Load += new System.EventHandler(this.ImageSelector_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Returns or sets the image type being managed.
        /// </summary>
        public string ImageType
        {
            get {return m_lblImageType.Text;}
            set {m_lblImageType.Text = value;}
        }

        /// <summary>
        /// Returns or sets the description field of the image type being managed.
        /// </summary>
        public string ImageDescription
        {
            get {return m_txtImageDescription.Text;}
            set {m_txtImageDescription.Text = value;}
        }

        /// <summary>
        /// Returns or sets the image being managed by the control.
        /// </summary>
        public Image Image
        {
            get {return m_Image;}
            set {m_Image = value;}
        }

        #region event handlers
        /// <summary>
        /// Attaches hover help to the two buttons each time the control loads.
        /// </summary>
        private void ImageSelector_Load(object sender, System.EventArgs e) {
            ToolTip tipHelp = new ToolTip();
            tipHelp.SetToolTip(m_btnView, "View image full size");
            tipHelp.SetToolTip(m_btnSelect, "Find another image to use");
        }

        private void m_btnView_Click(object sender, System.EventArgs e)
        {
            DisplayFullImage();
        }

        private void m_btnSelect_Click(object sender, System.EventArgs e)
        {
            SelectNewImage();
        }

        private void m_txtImageDescription_TextChanged(object sender, System.EventArgs e) {
        }
        #endregion

        /// <summary>
        /// Converts an image into an array of bytes.
        /// </summary>
        /// <param name="image">The image to convert</param>
        /// <returns>The converted image</returns>
        public static byte[] ImageToBytes(Image image) {
            byte[] bytRet = null;

            MemoryStream outImage = new MemoryStream();
            // Saving in the image's RawFormat keeps its original encoding, so a PNG yields PNG
            // bytes rather than a re-encoded bitmap.
            image.Save(outImage, image.RawFormat);
            bytRet = outImage.ToArray();

            return bytRet;
        }
        
        /// <summary>
        /// Converts a byte [] to an image.
        /// </summary>
        /// <param name="image">The byte [] to convert.</param>
        /// <returns>The converted image.</returns>
        public static Image BytesToImage(byte[] image) {
            Image imgRet = null;

            // A null array returns null instead of throwing. The stream is left open because GDI+
            // reads from it for the life of the returned image.
            if(image != null) {
                Stream inStream = new MemoryStream(image);
                imgRet = Image.FromStream(inStream);
            }

            return imgRet;
        }
        
        private void DisplayFullImage() {
            Form frmView = new Form();
            PictureBox picView = new PictureBox();
            
            picView.Image = m_Image;
            // AutoSize makes the picture box take the image's own size, and the form adds 8 and 24
            // pixels around it for its border and title bar.
            picView.SizeMode = PictureBoxSizeMode.AutoSize;
            frmView.Size = new Size(picView.Size.Width + 8, 
                picView.Size.Height + 24);
            frmView.Controls.Add(picView);
            frmView.MaximizeBox = false;
            frmView.MinimizeBox = false;
            frmView.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            frmView.StartPosition = FormStartPosition.CenterParent;
            
            // Modal: the call returns only after the viewer window is closed.
            frmView.ShowDialog();
        }

        private void SelectNewImage() {
            OpenFileDialog ofdSelect = new OpenFileDialog();
            ofdSelect.Filter = "Image files (*.gif; *.jpg; *.png)|*.gif;*.jpg;*.png";

            DialogResult result = ofdSelect.ShowDialog();
            if(DialogResult.OK == result) {
                
                FileStream fsNewFile = null;
                
                try {

                    fsNewFile = (FileStream) ofdSelect.OpenFile();

                    Image imgNewFile = Image.FromStream(fsNewFile);
                    
                    // The format is judged from the decoded content through RawFormat, not from
                    // the file extension, so a renamed file of another type is still rejected.
                    if((ImageFormat.Gif.Guid != imgNewFile.RawFormat.Guid)
                        && (ImageFormat.Jpeg.Guid != imgNewFile.RawFormat.Guid)
                        && (ImageFormat.Png.Guid != imgNewFile.RawFormat.Guid)) {
                        MessageBox.Show("Selected image must be a JPEG, GIF, or PNG. Please select another file.", "Invalid image type", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    else {
                        DisplayThumb(imgNewFile);
                        // Only an accepted image replaces m_Image; after a rejection or an error
                        // the previous image and thumbnail stay.
                        m_Image = imgNewFile;
                    }
                }
                catch(ArgumentException) {
                    // Reached when Image.FromStream cannot decode the file as an image.
                    MessageBox.Show("Invalid image file must be a JPEG, GIF, or PNG.", "Invalid image type", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        private void DisplayThumb(Image image) {
            // Assume non-square images and scale to frame
            double ratioW = (double) m_picThumb.Width / (double) image.Width;
            double ratioH = (double) m_picThumb.Height / (double) image.Height;
            // Takes the smaller of the width and height ratios so the whole image fits the 72 by
            // 56 frame: a 144 by 56 image gives ratios 0.5 and 1, so it is drawn 72 by 28. Images
            // smaller than the frame get a ratio above 1 and are enlarged.
            double ratioDisp = ratioW < ratioH ? ratioW : ratioH;
            
            // GetThumbnailImage requires an abort callback and a callback-data pointer; an empty
            // IntPtr is passed for the latter.
            Image.GetThumbnailImageAbort myCallback = 
                new Image.GetThumbnailImageAbort(FakeThumbnailCallback);
            
            m_picThumb.Image = image.GetThumbnailImage(
                (int) (image.Width * ratioDisp), 
                (int) (image.Height * ratioDisp), 
                myCallback, 
                new IntPtr());
        }

        /// <summary>
        /// Returning false tells GetThumbnailImage never to abort.
        /// </summary>
        public bool FakeThumbnailCallback() {
            return false;
        }
    }
}
