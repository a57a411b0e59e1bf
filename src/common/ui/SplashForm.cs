/*
 * Shows a borderless splash window whose image is loaded from an embedded resource named at
 * construction; on load, the form resizes to the auto-sized picture box.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.IO;

namespace solrilin.locators.common.ui
{
    public partial class SplashForm : Form
    {
        private string _splashResourceName;

        public SplashForm(string splashImageResourceName)
        {
            _splashResourceName = splashImageResourceName;
            InitializeComponent();
        }

        private void SplashForm_Load(object sender, EventArgs e)
        {
            Stream str;

            Assembly assembly = Assembly.GetExecutingAssembly();
            // If no resource has this name the stream is null, the image is left unset, and the
            // designer's picture box size is used.
            str = assembly.GetManifestResourceStream(_splashResourceName);

            if (str != null)
                _pictureBox.Image = new Bitmap(str);

            Width = _pictureBox.Width;
            Height = _pictureBox.Height;
        }
    }
}
